/*
 * Fades in the sprites of spriteList one after another, one second apart, and then turns on tapGo.
 * Update advances the clock and calls showNext, which starts an iTween value tween whose per-frame
 * colours are written to the newest sprite by updateColorTo.
 */
using UnityEngine;
using System.Collections;

public class AnimationItemScript : MonoBehaviour
{
    public tk2dSprite[] spriteList;
    public AnimationScript animationScript;
    public GameObject tapGo;

    private int index = 0;
    private float allTime;
    private static float Time_INTERVAL = 1.0f;
    public float changeATime = 0.5f;


    void Start()
    {
        index = 0;

    }

    void Update()
    {
        allTime += Time.deltaTime;

        if (index < spriteList.Length)
        {
            // Sprite k starts once allTime passes k seconds, so sprite 0 starts on the first frame
            // with elapsed time and sprite 1 after one second.
            if (allTime > Time_INTERVAL * index)
            {
                showNext();
            }
        }
        else
        {
            if (null != tapGo)
            {
                tapGo.SetActive(true);
            }
        }
    }

    private void showNext()
    {
        if (index < spriteList.Length)
        {
            if (index >= 1)
            {
                // Sets the previous sprite fully opaque in case its tween has not reached its end
                // value.
                spriteList[index - 1].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }

            // Snapping the clock to this slot's start keeps later slots from drifting by each
            // frame's overshoot.
            allTime = Time_INTERVAL * index;
            index++;

            Hashtable values = new Hashtable();
            values.Add("from", new Color(1.0f, 1.0f, 1.0f, 0.0f));
            values.Add("to", new Color(1.0f, 1.0f, 1.0f, 1.0f));
            values.Add("time", changeATime);
            values.Add("onupdate", "updateColorTo");
            iTween.ValueTo(gameObject, values);
        }
        else
        {
            if (null != animationScript)
            {
                animationScript.showNext();
            }
        }
    }

    /// <summary>
    /// index was already incremented, so index - 1 is the sprite being faded.
    /// </summary>
    void updateColorTo(Color color)
    {
        spriteList[index - 1].color = color;
    }
}
