/// <summary>
/// Five-field value record: int id and level, string name, des and tu.
/// </summary>
public struct GameData_getFuben
{
    public int id;
    public string name;
    public string des;
    public int level;
    public string tu;

}
