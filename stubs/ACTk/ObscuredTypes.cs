// Stand-in for ACTk's obscured types (CodeStage.AntiCheat.ObscuredTypes): nothing is obscured here;
// only the static SetNewCryptoKey the scripts call, which keeps the key.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt { internal static int cryptoKey; public static void SetNewCryptoKey(int newKey) => cryptoKey = newKey; }
    public struct ObscuredFloat { internal static int cryptoKey; public static void SetNewCryptoKey(int newKey) => cryptoKey = newKey; }
    public struct ObscuredBool { internal static byte cryptoKey; public static void SetNewCryptoKey(byte newKey) => cryptoKey = newKey; }
    public struct ObscuredString { internal static string cryptoKey; public static void SetNewCryptoKey(string newKey) => cryptoKey = newKey; }
}
