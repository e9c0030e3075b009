/// <summary>
/// Id, embedded GameData_zbbag and success, laid out like GameData_chongzhu.
/// </summary>
public struct GameData_qianghua
{
    public int id;
    public GameData_zbbag zhuangbei;
    public int success;
}
