/*
 * Moves the camera to track a target transform, and zooms the orthographic size with the target's
 * height, redoing the background pixel fit when the size changes. It also sets a frightened
 * expression when the target drops while flying, and cancels it once the target is no longer
 * flying, comparing against lastY from the previous frame.
 */
using UnityEngine;

public class Camera_follow : MonoBehaviour {
	public MidBGScrolling midBG;
	public Camera mainCamera;
	public Transform bodyTransform;
	public tk2dSprite farBG;
	public tk2dSprite midBG1;
	public tk2dSprite midBG2;
	public bool shouldFollow = true;
	private float middleBgMoveScale = 10f;
	private float previousScale = 24f;
	private float minCameraY ;
	private float minCameraX ;
	private float cameraOffsetX=24f;
	private float lastY;
	private bool isRunTooHigh;
	void Start () {
		GameObject c1 = GameObject.Find("Main Camera");
		if(c1 != null){
			Camera c = (Camera)c1.GetComponent("Camera");
			if(c != null){
				minCameraX = c.orthographicSize*16f/9f;
			}
		}
	}

	private void rescaleBGs(Vector3 currentPosition, float currentScale){
		mainCamera.orthographicSize = currentScale;
		// The pixel-perfect passes run only on frames where the zoom actually changed.
		if(currentScale!=previousScale){
			farBG.MakePixelPerfect();
			midBG.makePixelPerfect();
		}
		previousScale = currentScale;
	}
	
	void Update () {
		if(shouldFollow){
			// Worked example: a target at y=30 gives (30+42)/2=36, and any target at y=6 or below
			// gives 24 or less, which is then clamped to 24.
			float calcScale = (bodyTransform.position.y + 24 +18)/2f; //24既相机最小y求值  18是相机的偏离y值 
			if( calcScale < 24f) {//最小值必须等于相机最小位置 
				calcScale = 24f;
			}
			Vector3 calcPosition = transform.position;
			calcPosition.x = bodyTransform.position.x + cameraOffsetX;
			// Camera y is calcScale-24, so the camera rises half as fast as the target; a target
			// at y=30 puts it at 12.
			calcPosition.y = (bodyTransform.position.y > minCameraY) ? (calcScale-24f) : minCameraY;
			if(null != JudgmentVehicleFlying.instance){
				if(JudgmentVehicleFlying.instance.isFlying()){
					// Dropping while flying triggers the frightened face once. isRunTooHigh
					// remembers to cancel it after landing.
					if(lastY > bodyTransform.position.y){
						if(!ExpressionsManager.instance.isExpressionsing){
							ExpressionsManager.instance.setExpressions(ExpressionsType.FRIGHTENED);
							isRunTooHigh = true;
						}
					}
				}
			}
			if(null != JudgmentVehicleFlying.instance){
				if(isRunTooHigh){
					if(!JudgmentVehicleFlying.instance.isFlying()){
						if(!ExpressionsManager.instance.isCancelExpressionsing){
							ExpressionsManager.instance.CancelExpressions(0);
							isRunTooHigh = false;
						}
					}

				}
			}
			transform.position = calcPosition;
			
			rescaleBGs(calcPosition, calcScale);
			
			// This is stored after the checks, so the next frame compares against this frame's
			// height.
			lastY = bodyTransform.position.y;
		}
	}
}
