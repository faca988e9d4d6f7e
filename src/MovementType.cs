public enum MovementType
{
    None,
    Radiate,
    Sine
}
