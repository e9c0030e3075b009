/// <summary>
/// Value record of eight public fields with no behavior; its strings default to null.
/// </summary>
public struct GameData_bag
{
   public int id;
    public int num;
    public string userid;
    public string name;
    public string des;
    public int price;
    public int map;
    public string tu;

}
