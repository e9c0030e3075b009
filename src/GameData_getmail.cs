/// <summary>
/// Three-field value record: int ID, string des and int leibie.
/// </summary>
public struct GameData_getmail
{
    public int ID;
    public string des;
    public int leibie;
}
