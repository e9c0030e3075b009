/// <summary>
/// Same four fields as GameData_donemission: success, pointsEarn, des and err.
/// </summary>
public struct GameData_donemail
{
    public int success;
    public int pointsEarn;
    public string des;
    public string err;
}
