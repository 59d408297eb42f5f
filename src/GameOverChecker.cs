/*
 * Detects a lost race: falling below y -40, or this trigger touching Terrain, calls
 * Engine.gameOver, hides the car body with zero scale and stops the background. A Terrain hit also
 * spawns an explosion, which Update keeps at the car body's position.
 */
using UnityEngine;

public class GameOverChecker : MonoBehaviour {
	public Engine e;
	GameObject explosion;
	
	// Use this for initialization
	void Start () {
		if (e == null) {
			// Falls back to the parent's Engine when none is assigned.
			e = (Engine) transform.parent.GetComponent(typeof(Engine));
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(null != explosion)
		{
			explosion.transform.localPosition = new Vector3(e.carBody.transform.localPosition.x, e.carBody.transform.localPosition.y, -17); 
		}
		
		if (transform.position.y < -40) {
			loseGame();
		}
	}
	
	private void loseGame() {
		e.gameOver();
		e.carBody.transform.localScale = new Vector3(0, 0, 0);
		BGManager.instance.setMoving(false);
	}
	
	void OnTriggerEnter(Collider c) {
		if (c.tag == "Terrain") {
			GameObject explode_go = ((GameObject)(Resources.Load("Objects&Prefabs/Explosions/Explosion")));
			explosion = (GameObject)(Instantiate(explode_go));
			
			explosion.transform.localPosition = new Vector3(e.carBody.transform.localPosition.x, e.carBody.transform.localPosition.y, -17); 
			
			
			if (! GameData.instance.soundOff) {
				SoundManager.getInstance("Game").playEffect(SoundManager.Effect.explo_Rock1);
			}
			loseGame(); 
		}
	}
}
