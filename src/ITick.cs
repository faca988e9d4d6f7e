/// <summary>
/// Anything advanced by its owner each frame rather than by Unity's Update.
/// </summary>
public interface ITick
{
    void Tick(float dt);
}
