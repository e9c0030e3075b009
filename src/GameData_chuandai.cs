/// <summary>
/// Same fields as GameData_chongzhu: id, an embedded GameData_zbbag, and success.
/// </summary>
public struct GameData_chuandai
{
   public int id;
    public GameData_zbbag zhuangbei;
    public int success;
}
