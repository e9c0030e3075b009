/*
 * Dungeon selection screen. It builds one row per entry of gameData_getFuben and tracks the chosen
 * dungeon in the static, 1-based currentFubenIndex. The update button stores that choice and its
 * name in shared state and sends a dungeon request for the user. RefreshElementsUI records a new
 * choice and passes it to every row. RefreshFuben takes the outcome: a refusal behaves like
 * closing the panel, and success replaces this panel with the battle view.
 */
using UnityEngine;

public class Panel_ui_6_fuBen : MonoBehaviour
{

    public UIButton btn_update;
    Panel_ui_6_fuBenElement[] elementScripts;

    int totalElmentAmount;

    public GameObject scroll_prefab;
    public GameObject scroll_prefab_parent;

    public GameObject fubenBattlePrefab;

    public static int currentFubenIndex = 0;

    public static string mapNameStr;

    public UIButton btn_close;
    // Use this for initialization
    void Start()
    {
        // Resets the choice to the first dungeon (1-based) before the rows are built.
        currentFubenIndex = 1;
        SetScrollViewElements();

        EventDelegate onEventDelegate = new EventDelegate(this, "ClickBtn_update");
        btn_update.onClick.Add(onEventDelegate);


        onEventDelegate = new EventDelegate(this, "ClickBtn_close");
        btn_close.onClick.Add(onEventDelegate);



    }

    void OnEnable()
    {
        // OnEnable may run before Start has built the rows, so the array can still be null here.
        if (elementScripts != null)
        {
            for (int i = 0; i < elementScripts.Length; i++)
            {
                elementScripts[i].SetInfo(i);
            }
        }
    }

    void SetScrollViewElements()
    {
        totalElmentAmount = GameDataManager.gameData_getFuben.Count;
        int elementOffsetY = 90;
        GameObject[] ElementPool = new GameObject[totalElmentAmount];
        ElementPool = UIRootManager.GetInstance().SetScrollViewElements(scroll_prefab, scroll_prefab_parent, this.gameObject, totalElmentAmount, elementOffsetY);

        elementScripts = new Panel_ui_6_fuBenElement[totalElmentAmount];

        for (int i = 0; i < totalElmentAmount; i++)
        {
            elementScripts[i] = ElementPool[i].GetComponent<Panel_ui_6_fuBenElement>();
            elementScripts[i].SetInfo(i);
        }
    }


    public void RefreshElementsUI(int index)
    {
        // Every row is redrawn with the new choice, not only the clicked one.
        currentFubenIndex = index;

        for (int i = 0; i < totalElmentAmount; i++)
        {
            elementScripts[i].RefreshUI(currentFubenIndex);
        }
    }




    #region 按钮响应
    void ClickBtn_update()
    {
        GameSoundManager.playBtn();

        GameDataManager.gameData_getfuben_mapIndex = currentFubenIndex;
        // The index is 1-based, so with index 1 this reads element 0.
        mapNameStr = GameDataManager.gameData_getFuben[currentFubenIndex - 1].name;
        GameWWWManager.Order_fuben(GameDataManager.GetUserId(), currentFubenIndex);

    }

    void ClickBtn_close()
    {
        Destroy(this.gameObject);
        // Cleared before GamePlay_Panel is asked to show the battle screen again.
        GamePlay_Panel.currentIndex = -1;
        //恢复首页
        GameObject.Find("GamePlay_Panel").GetComponent<GamePlay_Panel>().ClickBtn_1_battle();
    }
    #endregion

    /// <summary>
    /// Called with the server's answer: either way this panel is destroyed; a refused run goes
    /// back to the battle screen as the close button does, and on success the battle view is
    /// created in its place under the same parent.
    /// </summary>
    public void RefreshFuben(bool isShowFuben)
    {
        if (!isShowFuben)
        {
            ClickBtn_close();
        }
        else
        {
            if (isShowFuben)
            {
                // Destroy takes effect at the end of the frame, so transform.parent and
                // localPosition can still be read below for the new view.
                Destroy(this.gameObject);


                // If a battle view already exists in the scene, the news label text is cleared
                // first.
                if (GameObject.Find("Panel_ui_6_fuBen_Battle"))
                {
                    Buluo_News_Label.ClearText();
                }

                GameObject fubenBattle = UIRootManager.InstantiateUI(fubenBattlePrefab, transform.parent.gameObject, transform.localPosition);
                fubenBattle.SetActive(true);
                // Scale and position are forced after instantiation, overriding the position
                // passed in, so the view sits at (0, 10, 0) under the same parent.
                fubenBattle.transform.localScale = new Vector3(1, 1, 1);
                fubenBattle.transform.localPosition = new Vector3(0, 10, 0);

                fubenBattle.GetComponent<Panel_ui_6_fuBen_Battle>().RefreshFuben();
            }
        }

    }

    public void RefreshRoleStatus()
    {

    }
}
