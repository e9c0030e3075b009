/// <summary>
/// Value record pairing an id and name with an int port.
/// </summary>
public struct GameData_serverName
{
    public int id;
    public string name;
    public int port;
}
