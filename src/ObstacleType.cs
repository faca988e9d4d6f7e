/// <summary>
/// Each name is also the name of the obstacle's prefab in the "Objects" pool.
/// </summary>
public enum ObstacleType
{
    Block,
    Radiate,
    SineMove
}
