/*
 * Drives the player vehicle. initVehicle registers the single static instance, resets GameManager
 * and turns the engine on. After that, FixedUpdate applies front-wheel torque below a speed limit,
 * burns one fuel unit per physics step, handles mid-air rotation input and counts flips for coin
 * rewards. setUpgradedAttributes has to run before initVehicle, because initVehicle copies
 * fuelCapacity and maxXSpeed into the running fuel and speed limit. An N2O boost raises torque and
 * the speed limit until checkN2O restores them. The finish-line trigger, a two-second standstill
 * or gameOver starts finishGame, which shows the win or fail dialog after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Engine : MonoBehaviour {
	/// <summary>
	/// Set by the first initVehicle call. A later Engine calling initVehicle logs an error, is not
	/// registered and never switches its engine on.
	/// </summary>
	public static Engine instance = null;
	public GameObject hudElements;
	public HUDTouch rotateLeft;
	public HUDTouch rotateRight;
	public int vehicleLvl;
	/// <summary>
	/// Per-level upgrade tables read by setUpgradedAttributes. A level past the end of a table uses
	/// its last entry.
	/// </summary>
	public int[] enginePower;
	public int[] suspension;
	public float[] wheel;
	public float[] bumperSpeedLoss;
	public int[] fuelTank;
	public float rotateBodyTorque = 20000f;
	public GameObject[] bumpers;
	public GameObject defaultBumper;

	public GameObject carBody;
	public WheelCollider back;
	public WheelCollider fore;
	public GameObject foreAnim;
	public GameObject backAnim;
	
	public float maxEngineTorque;	// 引擎扭力
	public float vehicleArea;
	public float angularDragOffGround;
	public float jumpVelocity; 		// 跳起来的速度
	public float maxXSpeed; 		// 最大水平方向上的移动速度
	public float maxYSpeed; 		// 最大竖直方向上的移动速度
	private bool isOn;	// 是否启动
	
	private float engineTorque; // 引擎扭力
	private float currentSpeedLimit;
	
	/// <summary>
	/// Time the vehicle first dropped to speed 1 or below. A value of 0 means it is not currently
	/// stopped.
	/// </summary>
	private float vehicleStopBegin;
	private float n2oLength = 15f;
	/// <summary>
	/// Start time of the current boost. A value of 0 means no boost, and usingN2O relies on that.
	/// </summary>
	private float n2oBegin;
	private bool isN2oing;
	private float n2oSpeedMultiplier = 5.2f;
	private float n2oTorqueMultiplier = 5f;
	
	private bool brakeHit;
	/// <summary>
	/// Fraction of velocity a bumper hit removes. Bumper also uses it to scale down the knockback
	/// force.
	/// </summary>
	public float collisionSpeedLoss;

	public int fuelCapacity;
	/// <summary>
	/// Physics steps of driving left. FixedUpdate decrements it once per step.
	/// </summary>
	private int fuelRemaining;
	
	private bool jumping;
	/// <summary>
	/// Last time both wheels were off the ground. checkLanded uses it to hold the pre-landing x
	/// speed for two seconds.
	/// </summary>
	private float lastFlyingTimestamp;
	
	// Fields for flip reward counting
	private bool isDummy;
	/// <summary>
	/// Signed degrees turned since the last completed flip. It, flipCount and lastRewardedFlip
	/// reset each time the vehicle leaves the ground.
	/// </summary>
	private float accumulatedZRotation;
	private float previousZRotation;
	private int flipCount;
	private int lastRewardedFlip;
	private bool previousFlyingState;
	
	private float lastXSpeed; 		// 上一帧的水平移动速度
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Makes a static display model: the body becomes kinematic, and isDummy makes FixedUpdate skip
	/// all driving logic.
	/// </summary>
	public void initAsModel() {
		foreach (var bumper in bumpers) {
			bumper.SetActive(false);
		}
		this.rigidbody.isKinematic = true;
		isDummy = true;
	}
	
	/// <summary>
	/// A block at or below vehicleLvl costs collisionSpeedLoss of the velocity, while a
	/// higher-level block leaves only 10%. Example: with loss 0.2, velocity (30, 5, 0) becomes (24,
	/// 4, 0) against a weaker block and (3, 0.5, 0) against a stronger one.
	/// </summary>
	public void loseSpeed(int blockLvl) {
		Vector3 vel = this.rigidbody.velocity;
		if (vehicleLvl >= blockLvl) {
			vel = (1-collisionSpeedLoss) * vel;
		} else {
			vel = 0.1f * vel;
		}
		this.rigidbody.velocity = vel;
	}
	
	public void setUpgradedAttributes(int engineLvl, int suspensionLvl, int wheelLvl, int bumperLvl, int fuelLvl) {
		int tmpLvl = 0;
		
		// An empty table makes this index -1, but the Length check below then falls back to a
		// default instead of reading it.
		tmpLvl = engineLvl>=enginePower.Length ? enginePower.Length-1 : engineLvl;
		if (enginePower.Length > 0) {
			maxEngineTorque = enginePower[tmpLvl];
		} else {
			maxEngineTorque = 500;
		}
		
		tmpLvl = suspensionLvl>=suspension.Length ? suspension.Length-1 : suspensionLvl;
		if (suspension.Length > 0) {
			maxXSpeed = suspension[tmpLvl];
		} else {
			maxXSpeed = 100;
		}
		
		// The wheel factor multiplies the torque taken from the engine table, so it has to come
		// after that table is read. Example: power 800 and factor 1.25 give 1000. With no wheel
		// table, the torque stays unchanged.
		tmpLvl = wheelLvl>=wheel.Length ? wheel.Length-1 : wheelLvl;
		if (wheel.Length > 0) {
			maxEngineTorque *= wheel[tmpLvl];
		}
		
		tmpLvl = bumperLvl>=bumperSpeedLoss.Length ? bumperSpeedLoss.Length-1 : bumperLvl;
		if (bumperSpeedLoss.Length > 0) {
			collisionSpeedLoss = bumperSpeedLoss[tmpLvl];
		} else {
			collisionSpeedLoss = 0.1f;
		}
		
		tmpLvl = fuelLvl>=fuelTank.Length? fuelTank.Length-1 : fuelLvl;
		if (fuelTank.Length > 0) {
			fuelCapacity = fuelTank[tmpLvl];
		} else {
			fuelCapacity = 200;
		}
	}
	
	/// <summary>
	/// Picks both wheel sprites by name from body and wheel level, for example body 2 and wheel 3
	/// give "lv2_wheel3". It shows at most one bumper: bumpers[bumperLvl-1] for a positive level,
	/// otherwise defaultBumper.
	/// </summary>
	public void showUpgrades(int bodyLevel, int wheelLvl, int bumperLvl) {
		// Wheels
		tk2dSprite foreAnimSprite = (tk2dSprite)(foreAnim.GetComponent("tk2dSprite"));
		tk2dSprite backAnimSprite = (tk2dSprite)(backAnim.GetComponent("tk2dSprite"));
		foreAnimSprite.spriteId = foreAnimSprite.GetSpriteIdByName("lv"+bodyLevel+"_wheel" + wheelLvl);
		backAnimSprite.spriteId = backAnimSprite.GetSpriteIdByName("lv"+bodyLevel+"_wheel" + wheelLvl);
		
		// Bumpers
		foreach (var b in bumpers) {
			b.SetActive(false);
		}
		if (bumperLvl > 0) {
			if (defaultBumper != null) {
				defaultBumper.SetActive(false);
			}
			// k runs from 1 to bumpers.Length, so bumper level k maps to slot k-1. A level beyond
			// the array leaves every bumper hidden, including the default.
			for (int i = bumpers.Length, k = 1; k <= i; ++k) {
				if (k == bumperLvl) {
					bumpers[k-1].SetActive(true);
				} else {
					bumpers[k-1].SetActive(false);
				}
			}
		} else {
			if (defaultBumper != null) {
				defaultBumper.SetActive(true);
			}
		}
		
	}

	public void initVehicle() {
		if (instance != null) {
			Debug.LogError("there should only be one engine!");
		} else {
			instance = this;
			GameManager.reset(transform.position.x);
			// isOn starts false, so this first toggle sets engineTorque to maxEngineTorque.
			switchEngine();
		}
		
		
		tk2dButton rot = rotateLeft.gameObject.GetComponent<tk2dButton>();
		rot.scaleTime = 0;
		rot.targetScale = 1.1f;
		tk2dButton rot2 = rotateRight.gameObject.GetComponent<tk2dButton>();
		rot2.scaleTime = 0;
		rot2.targetScale = 1.1f;

		brakeHit = false; // reset at game start
		// Moving the body's center of mass below its origin makes it resist tipping over.
		carBody.rigidbody.centerOfMass = new Vector3(0f, -0.75f, 0f);
		this.rigidbody.drag = 0;
		// Takes whatever fuelCapacity and maxXSpeed setUpgradedAttributes or the inspector last
		// set.
		fuelRemaining = fuelCapacity;
		currentSpeedLimit = maxXSpeed;
	}
	
	private void switchEngine() {
		if (isOn) {
			engineTorque = 0;
		} else {
			engineTorque = maxEngineTorque;
		}
		isOn = !isOn;
	}
	
	private void rotateWheels() {
		// RPM is capped at 600. One rpm is 6 degrees per second, and the value is negated to spin
		// clockwise. Example: 300 rpm turns the sprite 1800 degrees per second.
		int rot = (int) fore.rpm > 600 ? 600 : (int) fore.rpm;
		foreAnim.transform.Rotate(0, 0, rot * -6 * Time.deltaTime);
		rot = (int) back.rpm > 600 ? 600 : (int) back.rpm;
		backAnim.transform.Rotate(0, 0, rot * -6 * Time.deltaTime);
	}
	
	private void applyBalanceMidAir() {
		if (!fore.isGrounded && !back.isGrounded) {
			this.rigidbody.angularDrag = angularDragOffGround;
		} else {
			this.rigidbody.angularDrag = 1;
		}
		
	}
	
	private void jumpUp() {
		if (fuelRemaining > 0 && !GameManager.isGameFinished()) {
			if (fore.isGrounded && back.isGrounded) {
				jumping = false;
			}
			if (fore.isGrounded && back.isGrounded && !jumping) {
				Vector3 vel = this.rigidbody.velocity;
				if (vel.y < 0) {
					vel.y = 0;
				}
				this.rigidbody.velocity = vel + new Vector3(0, jumpVelocity, 0);
				jumping = true;
			}
		}
	}
	
	private void OnTriggerEnter(Collider other) {
		if (other.tag == "FinishLine" && !GameManager.isGameFinished()) {
			StartCoroutine(finishGame(true));
		}
	}
	
	private bool flying() {
		return !fore.isGrounded && !back.isGrounded;
	}
	
	/// <summary>
	/// Everything up to the first yield runs at once: it stops the car audio, hides the HUD, passes
	/// the finish x to GameManager and stops the camera following. pos and scaleProportion record
	/// the camera position and size so the dialog and guide can be placed in view.
	/// </summary>
	private IEnumerator finishGame(bool won) {
		rewardCredit();
		
		string mapIndexString = ((GameData.instance.currentMapIndex+1).ToString()) + "_" + (GameData.instance.currentSmallMapIndex+1);
		Everyplay.SharedInstance.SetMetadata("level", mapIndexString);
		if (!GameData.instance.soundOff) {
			SoundManager.getInstance("Game").stopAudio("car_audio_" + (GameData.instance.getVehicleLevel()+1));
		}
		
		hudElements.SetActiveRecursively(false);
		GameManager.finishGame(transform.position.x);
		ExpressionsManager.instance.isFinish = true;
		
		
		Vector3 pos = new Vector3(1,1,1);
		float scaleProportion = 0;
		GameObject camera_go = GameObject.Find("Main Camera");
		if(camera_go)
		{
			Camera camera = camera_go.GetComponent<Camera>();
			Camera_follow cf = camera_go.GetComponent<Camera_follow>();
			
			if(camera)
			{
				pos =new Vector3(camera.transform.localPosition.x, camera.transform.localPosition.y , -7);
				
				//这里应该是一个近似的种修改
				scaleProportion = camera.orthographicSize / 100;
			}
			if(cf)
			{
				cf.shouldFollow = false;
			}
		}
		
		
		// The analytics event and the result dialog wait one second after the race ends.
		yield return new WaitForSeconds(1);
		Dictionary<string,string> parameters = new Dictionary<string, string>();
		parameters["car"] = GameData.instance.currentVehicleIndex.ToString();
		parameters["lvl"] = Application.loadedLevelName;
		
		WinFailureDlg dlg;
		if(won == true)
		{
			FlurryAgent.Instance.logEvent("lvl_win",parameters);
			
			// Map index 1 with small map index 2 pops a review request.
			if(1 == GameData.instance.currentMapIndex && 2 == GameData.instance.currentSmallMapIndex)
			{
				ReviewRequest.PopReviewRequest("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID");
			}
			
			// 保存数据
			GameData.instance.saveSmallMapData();
			
			// 如果是最后一关，保存最高分并加载结局
			if(GameData.instance.currentMapIndex == Definations.instance.mapList.Count - 1 && GameData.instance.currentSmallMapIndex == 3)
			{
				GameData.instance.saveSmallMapHighScoreData(GameManager.rewardAmount(),ProgressDisplay.instance.displayCurrentXProportion);
				Application.LoadLevel("Ending");
				yield return new WaitForSeconds(3);
			}
			
			//加载胜利界面
			dlg = ((GameObject)Instantiate(Resources.Load("Objects&Prefabs/UI/WinDlg"), new Vector3(0, 0, -17), Quaternion.identity)).GetComponent<WinFailureDlg>();
			
			// Coins earned this race are the current total minus the total at race start.
			dlg.init(GameData.instance.coin - GameManager.goldAtRaceBeginning(), GameData.instance.coin, GameData.instance.getSmallMapHighScore(), ProgressDisplay.instance.displayCurrentXProportion, true);
		} else
		{
			FlurryAgent.Instance.logEvent("lvl_fail",parameters);
			dlg = ((GameObject)Instantiate(Resources.Load("Objects&Prefabs/UI/FailUreDlg"), new Vector3(0, 0, -17), Quaternion.identity)).GetComponent<WinFailureDlg>();
			
			dlg.init(GameData.instance.coin - GameManager.goldAtRaceBeginning(), GameData.instance.coin, GameData.instance.getSmallMapHighScore(), ProgressDisplay.instance.displayCurrentXProportion, false);
			
			if (GameData.instance.isNeedGuide(13))
			{
				// The guide gets the same camera position and scale as the dialog.
				Transform guideTs = GuideManager.getInstance().guide(13);
				guideTs.localPosition = pos;
				guideTs.localScale *= scaleProportion;
			}
		}
		
		// Runs for both outcomes. On the very last level the high score has already been saved
		// once above.
		GameData.instance.saveSmallMapHighScoreData(GameManager.rewardAmount(), ProgressDisplay.instance.displayCurrentXProportion);
		flipRewards.singleton().hide();
		
		dlg.transform.localPosition = pos;
		dlg.transform.localScale *= scaleProportion;
		
		Everyplay.SharedInstance.StopRecording();
	}
	
	private void rewardCredit() {
		GameManager.addCoin(0);
	}
	
	private void checkVehicleStop() {
		if (!GameManager.isGameFinished()) {
			// A speed of 1 or less counts as stopped.
			if (this.rigidbody.velocity.magnitude <= 1f && this.rigidbody.velocity.magnitude >= -1f) {
				if (vehicleStopBegin == 0) {
					vehicleStopBegin = Time.timeSinceLevelLoad;
				}
				
				// Example: stopped from 10.0s, the race fails on the first step at or after 12.0s.
				if (Time.timeSinceLevelLoad - vehicleStopBegin >= 2f && !GameManager.isGameFinished()) {
					StartCoroutine(finishGame(false));
				}
			} else {
				// Any movement above speed 1 restarts the two-second window.
				vehicleStopBegin = 0;
			}
		} else {
			vehicleStopBegin = 0; // reset vehicleStopBegin
		}
	}
	
	/// <summary>
	/// Multiplies torque by 5 and the speed limit by 5.2, and adds 50 to x velocity at once.
	/// Example: maxXSpeed 100 gives a limit of 520. Calling it again during a boost restarts the
	/// timer.
	/// </summary>
	public void useN2OAcceleration() {
		isN2oing = true;
		n2oBegin = Time.timeSinceLevelLoad;
		engineTorque = maxEngineTorque * n2oTorqueMultiplier;
		currentSpeedLimit = maxXSpeed * n2oSpeedMultiplier;
		// A N2O boost to move forward.
		Vector3 vel = this.rigidbody.velocity;
		vel.x += 50;
		this.rigidbody.velocity = vel ;
		this.rigidbody.angularDrag = angularDragOffGround;
	}
	
	/// <summary>
	/// Clearing n2oBegin makes usingN2O return false, so checkLanded and rotateBody resume.
	/// </summary>
	private void shutN2OAcceleration() {
		n2oBegin = 0;
		engineTorque = maxEngineTorque;
		currentSpeedLimit = maxXSpeed;
		this.rigidbody.angularDrag = angularDragOffGround;
		ExpressionsManager.instance.CancelExpressions(0);
		isN2oing = false;
	}
	
	private bool usingN2O() {
		return Time.timeSinceLevelLoad-n2oBegin < n2oLength && n2oBegin > 0;
	}
	
	private void checkN2O() {
		// The strict comparison ends the boost on the first step more than n2oLength seconds after
		// it began.
		if (Time.timeSinceLevelLoad - n2oBegin > n2oLength && isN2oing) {
			shutN2OAcceleration();
		}
	}
	
	/// <summary>
	/// Dummy models skip all of this. While fuel lasts and the race runs, it drives, takes rotation
	/// input, tracks flips and burns fuel. Otherwise it cuts motor torque and brakes the rear wheel
	/// with engineTorque. The checks after that run every step, and falling speed is clamped last.
	/// </summary>
	void FixedUpdate() {

		if (!isDummy) {
			if (fuelRemaining > 0 && !GameManager.isGameFinished()) {
				// Only the front wheel gets torque, and only below currentSpeedLimit. At or above
				// the limit, both wheels lose motor torque.
				if (this.rigidbody.velocity.x < currentSpeedLimit) {
					fore.motorTorque = engineTorque;
				} else {
					fore.motorTorque = 0;
					back.motorTorque = 0;
				}
				
				// Left input wins when both directions are held.
				if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || rotateLeft.touching) {
					rotateVehicleForward(null); 
				} else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || rotateRight.touching) {
					rotateVehicleBackward(null);
				}
				
				bool flyingNow = flying();
				// Leaving the ground starts a fresh flip count from the current angle. Rotation is
				// counted only while airborne at speeds above 10.
				if (previousFlyingState == false && flyingNow == true) {
					resetRotationCount();
				} else if (flyingNow == true) {
					if(this.transform.rigidbody.velocity.magnitude > 10f ) {
						checkRotation();
					}
				}
				previousFlyingState = flyingNow;
				
				--fuelRemaining;
				// This fires once per time fuel runs out, because later steps take the else branch
				// until addFuel refills the tank.
				if (fuelRemaining <= 0) {
					GameObject outOfFuel = (GameObject)(Resources.Load("Objects&Prefabs/UI/OutOffUel"));
					
					Instantiate(outOfFuel);
				}
			} else {
				fore.motorTorque = 0;
				back.motorTorque = 0;
				back.brakeTorque = engineTorque;
			}
			
			checkN2O();
			checkVehicleStop();
			rotateWheels();
			checkLanded();
			rotateBody();
			
			// Downward speed is capped at maxYSpeed. Upward speed is not limited.
			if (this.rigidbody.velocity.y < -maxYSpeed) {
				Vector3 vel1 = this.rigidbody.velocity;
				vel1.y = -maxYSpeed;
				this.rigidbody.velocity = vel1;
			}
		}
	}
	
	/// <summary>
	/// Outside a boost, the x speed is recorded each step. For two seconds after the last airborne
	/// step, ground x velocity that drops below the previous step's is raised back. Example:
	/// landing at 40, a drop to 30 is set back to 40. After that window, the timestamp resets to 0.
	/// </summary>
	private void checkLanded() {
		if (!usingN2O()) {
			if (flying()) {
				lastFlyingTimestamp = Time.timeSinceLevelLoad;
			} else {
				if (lastFlyingTimestamp > 0 && Time.timeSinceLevelLoad - lastFlyingTimestamp < 2) {
					if (this.rigidbody.velocity.x < lastXSpeed) {
						Vector3 vel = this.rigidbody.velocity;
						vel.x = lastXSpeed;
						this.rigidbody.velocity = vel;
					}
				} else {
					lastFlyingTimestamp = 0;
				}
				
			}
			lastXSpeed = this.rigidbody.velocity.x;
		}
	}

	/// <summary>
	/// Applies +|rotateBodyTorque| about local z, only while airborne, fuelled and racing.
	/// rotateVehicleBackward applies the negative magnitude.
	/// </summary>
	void rotateVehicleForward(tk2dButton b) {
		if (fuelRemaining > 0 && !GameManager.isGameFinished()) {
			if (flying()) {
				this.rigidbody.AddRelativeTorque(0, 0,  rotateBodyTorque > 0 ? rotateBodyTorque : -rotateBodyTorque);
			} 
		}
	}
	
	void rotateVehicleBackward(tk2dButton b) {
		if (fuelRemaining > 0 && !GameManager.isGameFinished()) {
			if (flying()) {
				this.rigidbody.AddRelativeTorque(0, 0,  rotateBodyTorque < 0 ? rotateBodyTorque : -rotateBodyTorque);
			}
		}
	}
	
	/// <summary>
	/// While airborne and not boosting, a constant -rotateBodyTorque/5 is applied. With the default
	/// 20000, that is -4000, the same sign as backward rotation.
	/// </summary>
	private void rotateBody() {
		if (flying() && !usingN2O()) {
			this.rigidbody.AddRelativeTorque(0, 0, -rotateBodyTorque/5);
		} 
	}

	private void resetRotationCount() {
		lastRewardedFlip = 0;
		flipCount = 0;
		accumulatedZRotation = 0;
		previousZRotation = transform.eulerAngles.z;
	}
	
	/// <summary>
	/// eulerAngles.z wraps within 0..360, so the sign of the angular velocity decides how to unwrap
	/// the difference. Example: previous 350, now 10, positive spin: -340 + 360 = 20 degrees.
	/// </summary>
	private void checkRotation() {
		float rotationChange = transform.eulerAngles.z - previousZRotation;
		if (this.transform.rigidbody.angularVelocity.z > 0) {
			if (rotationChange < 0) {
				rotationChange += 360;
			}
		} else if (this.transform.rigidbody.angularVelocity.z < 0) {
			if (rotationChange > 0) {
				rotationChange -= 360;
			}
		}		
		accumulatedZRotation += rotationChange;
		// A turn past 360 in either direction counts one flip and resets the sum to 0, dropping
		// the excess.
		if (accumulatedZRotation > 360 || accumulatedZRotation < -360) {
			flipCount ++;
			accumulatedZRotation = 0;
		}
		
		int reward = 0;
		// Pays 5, 10, 15 or 20 coins only when flipCount is exactly 1, 3, 8 or 12.
		// lastRewardedFlip stops the same milestone from paying again on later steps while the
		// count stays there.
		switch (flipCount) {
		case 1:
			if (lastRewardedFlip < 1) {
				reward = 5;
				lastRewardedFlip = 1;
			}
			break;
			
		case 3: // 2 3
			if (lastRewardedFlip < 3) {
				reward = 10;
				lastRewardedFlip = 3;
			}
			break;
			
		case 8: // 4~8
			if (lastRewardedFlip < 8) {
				reward = 15;
				lastRewardedFlip = 8;
			}
			break;
			
		case 12: //9~12
			if (lastRewardedFlip < 12) {
				reward = 20;
				lastRewardedFlip = 12;
			}
			break;
			
			
		default:
			reward = 0;
			break;
		}
		
		if (reward > 0) {
			GameData.instance.addCoin(reward);
			flipRewards.singleton().showReward(reward, transform.position + new Vector3(0, 2, 0));
			SoundManager.getInstance("Game").playEffect(SoundManager.Effect.coin);
			Debug.Log("reward " + reward);
		}
		// Baseline for the next step's difference.
		previousZRotation = transform.eulerAngles.z;
	}
	
	/// <summary>
	/// Capped at fuelCapacity. Example: capacity 200, remaining 180, adding 50 gives 200.
	/// </summary>
	public void addFuel(int amount) {
		fuelRemaining += amount;
		if (fuelRemaining > fuelCapacity) {
			fuelRemaining = fuelCapacity;
		}
	}
	
	public float fuelPercentage() {
		// Fraction of the tank left. Example: 50 of 200 gives 0.25.
		return fuelRemaining * 1f / fuelCapacity;
	}
	
	/// <summary>
	/// Emptying the fuel keeps FixedUpdate in its braking branch. The fail sequence starts unless
	/// the race has already finished.
	/// </summary>
	public void gameOver() {
		fuelRemaining = 0;
		fore.motorTorque = 0;
		back.motorTorque = 0;
		back.brakeTorque = engineTorque ;
		if (!GameManager.isGameFinished()) {
			StartCoroutine(finishGame(false));
		}
	}
}
