/// <summary>
/// Another id, embedded GameData_zbbag and success record, like GameData_qianghua.
/// </summary>
public struct GameData_duanzao
{
    public int id;
    public GameData_zbbag zhuangbei;
    public int success;
}
