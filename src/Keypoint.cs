/*
 * One terrain segment with a width, a height and a curve shape. It is placed by its start point
 * and its end point (x, y), and start, end and center are all derived from the end x and the
 * width.
 */
using UnityEngine;

[System.Serializable]
public class Keypoint
{
	public int index;

	public float width;

	public float height;

	[HideInInspector]
	public float x;

	[HideInInspector]
	public float y;

	[HideInInspector]
	public Vector2 startPoint;

	public Shape shape;

	public float vertexSegment;

	public Keypoint()
	{
	}

	public Keypoint(float width, float height, Shape shape)
	{
		this.index = 0;
		this.width = width;
		this.height = height;
		this.shape = shape;
		this.x = 0;
		this.y = 0;
        this.startPoint = Vector2.zero;
        this.vertexSegment = 0.1f;
	}

	public Vector2 size
	{
		get
		{
			return new Vector2(width, height);
		}
		set
		{
			width = value.x;
			height = value.y;
		}
	}

	public Vector2 position
	{
		get
		{
			return new Vector2(x, y);
		}

		set
		{
			x = value.x;
			y = value.y;
		}
	}
		
	public float start
	{
		get
		{
			// Example: x = 10 and width 4 give start 6, center 8 and end 10.
			return x - width;
		}
	}

	public float end
	{
		get
		{
			return x;
		}
	}

	public float center
	{
		get
		{
			return x - width / 2f;
		}
	}

	public Vector2 endPoint
	{
		get
		{
			return new Vector2(x, y);
		}
	}

	public Vector2 centerPoint
	{
		get
		{
			return new Vector2(x - width / 2f, y - height / 2f);
		}
	}

	/// <summary>
	/// startPoint is not copied, so the copy's start stays zero until KeypointGenerator.Add assigns
	/// it.
	/// </summary>
	public Keypoint Clone()
	{
		Keypoint key = new Keypoint();
		key.width = width;
		key.height = height;
		key.x = x;
		key.y = y;
		key.shape = shape;
		key.index = index;
        key.vertexSegment = vertexSegment;
		return key;
	}
}
