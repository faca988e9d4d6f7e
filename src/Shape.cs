/// <summary>
/// Easing shapes understood by Utilities.EaseCurve.
/// </summary>
public enum Shape
{
    SineInOut,
    SineIn,
    SineOut,
    SineOutBack,
    CircInOut,
    CircIn,
    CircOut,
    ExpoInOut,
    ExpoIn,
    ExpoOut,
    InCubic,
    OutCubic,
    InOutCubic,
    InQuart,
    OutQuart,
    InOutQuart,
    InBack,
    OutBack,
    InOutBack
}
