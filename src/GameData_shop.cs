/// <summary>
/// Five-field value record: int id and price, and string name, des and tu.
/// </summary>
public struct GameData_shop
{
    public int id;
    public string name;
    public string des;
    public int price;
    public string tu;
}
