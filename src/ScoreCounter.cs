/*
 * Shows the hero's x position as a score, and once GameOver is called it stops updating and tints
 * the text green.
 */
using UnityEngine;

public class ScoreCounter : MonoBehaviour {
    public GUIText guitext;
	public GameObject hero;
    private bool isGameOver;

	void Start () {
		guitext.text = "Score: 0";
	}
	
	void Update () {
        // At x 10.3 this gives 11 and updates, but at x 9.7 it gives 10, so the text stays "Score:
        // 0".
        if (Mathf.FloorToInt(hero.transform.position.x) + 1 > 10 && !isGameOver) {
            guitext.text = "Score: " + (Mathf.FloorToInt(hero.transform.position.x) + 1);
        }
	}

    public void GameOver() {
        isGameOver = true;
        guitext.material.SetColor("_Color", new Color(0.0f, 0.75f, 0));
    }
}
