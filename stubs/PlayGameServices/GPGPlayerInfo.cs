// Stand-in for Prime31 Play Game Services' GPGPlayerInfo: the signed-in player's id and name.
public class GPGPlayerInfo
{
    public string playerId;
    public string name;
}
