/*
 * Static entry points for showing ads and granting refresh and month-end rewards; every body is
 * empty, so calls have no effect.
 */
using UnityEngine;

public class GameAdsManager : MonoBehaviour {


    public static void ShowAds_refresh()
    {
    }

    public static void GetReward_refresh()
    {
    }

    public static void ShowAds_monthEnd()
    {
    }

    public static void GetReward_monthEnd()
    {
    }
}
