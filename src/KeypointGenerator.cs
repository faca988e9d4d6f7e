/*
 * Fixed buffer of 50 keypoints laid end to end. Add places each new keypoint at the current end
 * position and then moves that position to the keypoint's end. ResetToIndex shifts the tail of the
 * buffer to the front so the array can be reused, and ClearAfterIndex rewinds the end. EndIndex is
 * the last filled slot, and it is -1 when the buffer is empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class KeypointGenerator
{
    public Keypoint[] list = new Keypoint[50];

    private int m_LastGeneratedIndex = -1;

    private Vector2 m_Position;

    private int m_Count;
    
    public KeypointGenerator(Vector2 origin)
    {
        m_Count = 0;
        m_Position = origin;
        // This origin keypoint does not count toward Length, so the first Add overwrites slot 0.
        list[0] = new Keypoint() { position = origin };
    }

    public Vector2 LastUsedPosition
    {
        get { return m_Position; }
    }

    public int Length
    {
        get { return m_LastGeneratedIndex + 1; }
    }

    public int EndIndex
    {
        get { return m_LastGeneratedIndex; }
    }

    public int MaxKeypoint
    {
        get { return this.list.Length; }
    }

    public Keypoint this[int requestedIndex]
    {
        get
        {
            // This only logs; an index of 50 or more still throws IndexOutOfRangeException on the
            // next line.
            if (requestedIndex >= list.Length)
            {
                Debug.LogError("Not enough Keypoints! Increase size!");
            }
            return list[requestedIndex];
        }
        set { list[requestedIndex] = value; }
    }

    public int Add(ref Keypoint[] pointsToAdd)
    {
        for (int i = 0; i < pointsToAdd.Length; i++)
        {
            Add(pointsToAdd[i]);
        }

        return m_LastGeneratedIndex;
    }

    public int Add(ref List<Keypoint> pointsToAdd)
    {
        for (int i = 0; i < pointsToAdd.Count; i++)
        {
            Add(pointsToAdd[i]);
        }

        return m_LastGeneratedIndex;
    }

    public int Add(Keypoint pointToAdd)
    {
        // Changes the keypoint passed in, so any other holder of that same object sees the new
        // placement. Adding past slot 49 throws IndexOutOfRangeException.
        pointToAdd.startPoint = m_Position;
        pointToAdd.x = m_Position.x + pointToAdd.width;
        pointToAdd.y = Utilities.EaseCurve(pointToAdd.shape, m_Position.y, pointToAdd.height, 1, 1);
        pointToAdd.index = m_Count++;

        m_LastGeneratedIndex++;

        this.list[m_LastGeneratedIndex] = pointToAdd;

        m_Position.x = this.list[m_LastGeneratedIndex].x;
        m_Position.y = this.list[m_LastGeneratedIndex].y;

        return m_LastGeneratedIndex;
    }

    public void ResetToIndex(int newStartIndex)
    {
        Debug.Log("ResetToIndex " + newStartIndex);

        if (newStartIndex == 0 || m_LastGeneratedIndex <= 0)
        {
            return;
        }

        m_Count = 0;

        Singleton<TerrainManager>.Instance.LastUsedKeypointIndex = 0;

        // Example: a last index of 30 with newStartIndex 20 moves slots 20 to 30 into 0 to 10,
        // leaving the last index at 10. Slots past 10 keep their old references.
        int newLastIndex = m_LastGeneratedIndex - newStartIndex;

        for (int i = 0; i <= newLastIndex; i++)
        {
            this.list[i] = this.list[newStartIndex + i];
            this.list[i].index = i;
            m_Count++;
        }

        m_LastGeneratedIndex = newLastIndex;
    }

    public void ClearAfterIndex(int index)
    {
        // Entries after index stay in the array but fall outside Length, and the next Add
        // overwrites them.
        m_LastGeneratedIndex = index;
        m_Position = list[index].endPoint;
    }

    public bool IndexInRange(int index) {
        return index <= m_LastGeneratedIndex;
    }

    public void Reset()
    {
        m_Count = 0;
        m_LastGeneratedIndex = -1;
        m_Position = Singleton<TerrainManager>.Instance.keypointOrigin;
    }
}
