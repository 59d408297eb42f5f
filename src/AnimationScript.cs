/*
 * Steps through goList on each call to showNext, hiding the current object, showing the next and
 * pointing button at it. After the last object it saves the player as not new and loads the
 * Loading scene with Garage as the target.
 */
using UnityEngine;

public class AnimationScript : MonoBehaviour
{
    public GameObject[] goList;
    public tk2dButton button;
    public GameObject tapGo;

    private int index = 0;
    private float allTime;
    private static float Time_INTERVAL = 10.0f;

    void Start()
    {
        // goList[0] counts as already shown, so the first call moves to goList[1].
        index = 1;

    }

    void Update()
    {

    }

    public void showNext()
    {
        if (index < goList.Length)
        {
            tapGo.SetActive(false);

            allTime = Time_INTERVAL * index;
            goList[index - 1].SetActive(false);
            goList[index++].SetActive(true);
            button.targetObject = goList[index - 1];
        }
        else
        {
            SaveGame.SetString("isNewPlayer", "no");

            Globe.loadName = "Garage";
            Application.LoadLevel("Loading");
        }
    }
}
