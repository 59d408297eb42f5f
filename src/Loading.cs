/*
 * Loading-screen behaviour that, on Start, frees unused assets and then asynchronously loads the
 * scene named in Globe.loadName.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour 
{
	private float time ;
	public Texture2D[] animations;
	private float fps = 10f;
	
	private int nowFram = 0;
	private AsyncOperation async = null;
	
	private int progress = 0;
	void Start ()
	{

		
        StartCoroutine(loadScene());	
	
	}
	
	IEnumerator loadScene()
	{
		
		
		Resources.UnloadUnusedAssets();
		// Globe.loadName must be set before this scene starts.
		async = Application.LoadLevelAsync(Globe.loadName);
		
		yield return async;
	}
	
	
	
	void OnGUI()
	{
		
	}	
	
	
	
	void Update ()
	{
	}
	
	
	
	
	void DrawAnimation()
	{
		
		
	}
}
