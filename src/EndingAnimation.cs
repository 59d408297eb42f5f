/*
 * Every quarter second, turns on one more sprite, and every fourth step turns them all off again.
 */
using UnityEngine;

public class EndingAnimation : MonoBehaviour
{
    public tk2dSprite[] spriteList;

    private int index = 0;
    private float allTime;
    private static float Time_INTERVAL = 0.25f;

    void Start()
    {
        index = 0;

    }

    void Update()
    {
        allTime += Time.deltaTime;
        if (allTime > Time_INTERVAL * index)
        {
            showNext();
        }
    }

    private void showNext()
    {
        allTime = Time_INTERVAL * index;
        // Indices 0, 1 and 2 show sprites 0, 1 and 2, index 3 hides all, then 4, 5 and 6 show
        // sprites 1, 2 and 0; spriteList needs at least three entries.
        if (0 != index && index % 4 == 3)
        {
            foreach (tk2dSprite item in spriteList)
            {
                item.gameObject.SetActive(false);
            }

            index++;
        }
        else 
        {
            spriteList[index++ % 3].gameObject.SetActive(true);
        }
    }
}
