/// <summary>
/// Three strings, name, creator and buff; GameData_zongmen_total adds zID and price.
/// </summary>
public struct GameData_zongmen_me
{
    public string name;
    public string creator;
    public string buff;
}
