public enum EventID
{
    OnPlusCoin
}
