// Stand-in for the game's wrapper of a remote-config service: answers the defaults the game ships.
public class FBRemoteConfigs : Singleton<FBRemoteConfigs>
{
    public int FreeCoinBonus
    {
        get { return Singleton<DataManager>.Instance.gameVariables.freeCoinBonus; }
    }

    public int TimeToShowRate
    {
        get { return AppConfigs.NUM_TO_SHOW_RATE_US; }
    }
}
