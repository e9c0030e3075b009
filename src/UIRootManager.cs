/*
 * Keeps one lazily created shared instance and a static reference to the scene object named UI
 * Root, which openLabel searches to activate child objects. InstantiateUI clones a prefab under a
 * parent in local space, and SetScrollViewElements uses it to lay out a downward column of clones
 * and stretch a scroll collider to fit. uiRoot must be set by Start or by the first GetInstance
 * call before openLabel runs.
 */
using UnityEngine;
public class UIRootManager : MonoBehaviour
{
    static GameObject uiRoot;
    string playerName = "";
    static UIRootManager Instance;
    public static UIRootManager GetInstance()
    {


        // Casting to object compares the raw reference and skips Unity's overloaded null check for
        // destroyed objects; only this method assigns Instance.
        if ((object)Instance == null)
        {

            uiRoot = GameObject.Find("UI Root");
            Instance = new UIRootManager();

            return Instance;


        }
        else
        {
            return Instance;
        }


    }

    void Start()
    {
        uiRoot = GameObject.Find("UI Root");
    }

    public void Set_playerName(string value)
    {
        playerName = value;
    }
    public string Get_playerName()
    {
        return playerName;
    }
    public GameObject openLabel(string labelName)
    {
        GameObject returnGameObject = null;

        // A null or empty name skips the lookup, logs a message and returns null.
        if (!string.IsNullOrEmpty(labelName))
        {


            returnGameObject = uiRoot.transform.Find(labelName).gameObject;
            returnGameObject.SetActive(true);
            return returnGameObject;
        }
        else
        {

            if (returnGameObject == null)
            {
                Debug.Log("We cannot find the label in function 'openLabel'");

                return returnGameObject;
            }
            else
            {
                return returnGameObject;
            }


        }
    }


    public static GameObject InstantiateUI(GameObject prefab, GameObject parent, Vector3 position)
    {
        // Spawned at the parent's world pose, then reparented; reparenting keeps the world
        // transform, so scale is reset and the position applied in local space afterward.
        GameObject returnValue = Instantiate(prefab, parent.transform.position, parent.transform.rotation) as GameObject;
        returnValue.transform.parent = parent.transform;
        returnValue.transform.localScale = new Vector3(1, 1, 1);
        returnValue.transform.localPosition = position;

        return returnValue;
    }

    public GameObject[] SetScrollViewElements(GameObject prefab, GameObject parent, GameObject thisGameObject, int totalElmentAmount, int elementInterval)
    {
        Transform tmpFirstElement = thisGameObject.transform.Find("Scroll View/FirstElementPosition");
        BoxCollider scrollCollider = thisGameObject.transform.Find("Scroll View/ScrollViewCollider_sprite").GetComponent<BoxCollider>();

        // Example: 12 elements at interval 100 with collider height 400 give 1200/400 = 3, and the
        // clones sit at y0, y0-100, down to y0-1100; 3 elements give 0.75, which is raised to 1.
        float scrollViewScaleValue = ((float)totalElmentAmount * elementInterval) / scrollCollider.size.y;
        if (scrollViewScaleValue < 1)
        {
            scrollViewScaleValue = 1;
        }


        thisGameObject.transform.Find("Scroll View/ScrollViewCollider_sprite").transform.localScale = new Vector3(1, scrollViewScaleValue, 1);
        GameObject[] tmpElement = new GameObject[totalElmentAmount];

        for (int i = 0; i < totalElmentAmount; i++)
        {
            Vector3 tmpPosition = tmpFirstElement.localPosition + new Vector3(0, elementInterval * -1 * i, 0);
            tmpElement[i] = InstantiateUI(prefab, parent, tmpPosition);
        }

        return tmpElement;

    }
}
