/// <summary>
/// Pairs an int id and success with an embedded GameData_zbbag record.
/// </summary>
public struct GameData_chongzhu
{
    public int id;
    public GameData_zbbag zhuangbei;
    public int success;
}
