/// <summary>
/// String keys shared across scripts: the pool name passed to PoolManager.Pools, names of pooled
/// objects, and tag and layer names that must match those defined in the Unity editor; TAG_OBSTACLE
/// and LAYER_OBSTACLE share a value but name different things.
/// </summary>
public class Constant
{
    public const string POOL_OBJECTS = "Objects";

    public const string OBJ_COIN = "Coin";
    public const string OBJ_SPINNER = "Spinner";
    public const string OBJ_FX_COIN_COLLECTED = "FxCoinCollected";
    public const string OBJ_TEXT_SPRITE = "TextSprite";

    public const string TAG_PLAYER = "Player";
    public const string TAG_BULLET = "Bullet";
    public const string TAG_WALL = "Wall";
    public const string TAG_END_WALL = "EndWall";
    public const string TAG_OBSTACLE = "Obstacle";
    public const string LAYER_OBSTACLE = "Obstacle";
}
