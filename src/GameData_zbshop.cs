/// <summary>
/// Shares most GameData_zbbag fields and adds price, but lacks userid, lv, fumo, lockStatus and the
/// kong fields.
/// </summary>
public struct GameData_zbshop
{
  
        public int price;
        public int type;
        public int zbtypeid;

        public string name;
        public int buwei;
        public string tu;

        public int map;

        public int rate;
        public int max;
        public int min;
        public int sellprice;
        public int needlv;
        public int zbbagid;
        public string[] skillStr;
        public string pingfen;
}
