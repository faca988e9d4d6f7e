/*
 * Tracks spawned obstacles so they can be ticked every frame. Init clears both this list and the
 * whole object pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectManager : Singleton<ObjectManager>, ITick
{
    protected List<Obstacle> _obstacles;

    void Start()
    {
        // The list is created in Start, so AddObstacle, Init or Tick must not run before Start.
        _obstacles = new List<Obstacle>();
    }

    public void Init()
    {
        ClearAll();
    }

    public void RemoveObstacle(Obstacle obstacle)
    {
        _obstacles.Remove(obstacle);
    }

    public void AddObstacle(Obstacle obstacle)
    {
        _obstacles.Add(obstacle);
    }

    public void ClearAll()
    {
        ObjectFactory.DespawnAll();
        _obstacles.Clear();
    }

    public void Tick(float dt)
    {
        for (int i=0; i<_obstacles.Count; i++)
        {
            // The null check skips entries whose Unity objects have been destroyed.
            if (_obstacles[i] != null)
            {
                _obstacles[i].Tick(dt);
            }
        }
    }
}
