/// <summary>
/// Same shape as GameData_duanzao: id, embedded GameData_zbbag, success.
/// </summary>
public struct GameData_fumo
{
   public int id;
    public GameData_zbbag zhuangbei;
    public int success;
}
