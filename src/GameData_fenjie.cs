/// <summary>
/// Three int fields, zbbagid, coinsEarn and success, with no embedded records.
/// </summary>
public struct GameData_fenjie
{
    public int zbbagid;
    public int coinsEarn;
    public int success;
}
