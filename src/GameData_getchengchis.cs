public struct GameData_getchengchis
{
    public int guaiid;//怪ID
    public string name;//怪名
    public string ziyuanname;//怪资源名
    public int num;
}
