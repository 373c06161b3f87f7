/*
 * Runs one race session for the player's vehicle. InitPlayer copies the chosen car's stats and
 * wires up the cameras, mirrors, HUD and score trigger, and StartGame then begins play once the
 * pause animation finishes. GameUpdate runs each frame: it scores speed, counts down the overtake
 * combo, keeps the shared follow point and the traffic spawner level with the car, drains or
 * refills boost fuel and runs the per-mode checks. LateUpdate eases the camera toward the selected
 * mount. Score, distance, high-speed time and off-road time build up in public fields and are
 * packed into OverArgs when a crash or the timer ends the run.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GameController
{
	public bool start = false;
	public bool over = false;
	public int time = 10;
	public bool police;
	public float score = 0;
	public float distance = 0;
	public float highSpeedAll = 0;
	public bool useFull = false;
	public bool addTime = false;
	private float timerFull;
	public int miss = 0;
	public bool overtake = false;
	public int overtakeComboCount;
	public int overtakeScoreMultiple;
	private float overtaketime;
	public bool onErrorRoad;
	public float onErrorRoadAllTime;
	public float onErrorRoadOnceTime;
	public SpawnParent spawnParent;
	public LineCarControl lineCarControl;
	public List<Transform> cameraParent;
	public Transform tran;
	float highSpeedOnce = 0;
	private float timer = 1;
	private Vector3 cameraTempPos = Vector3.zero;
	private float camerafieldOfViewTarget = 75;
	private Vector3 follow3;
	private Vector3 spawnParentTemp;
	public int currentCameraParentIndex;
	private float starTime;
	private float full;
	private float t;

	/// <summary>
	/// Resets the run state. The clock starts at 60 seconds rather than the field default, and the
	/// combo count starts at 1, so the first overtake scores 2 × 100 = 200.
	/// </summary>
	public GameController ()
	{
		start = false;
		highSpeedAll = 0;
		score = 0;
		distance = 0;
		miss = 0;
		highSpeedAll = 0;
		time = 60;
		timer = 1;
		score = 0;
		overtake = false;
		overtakeComboCount = 1;
	}

	/// <summary>
	/// Must run before the update methods, because they read lineCarControl, cameraParent and full,
	/// which are set here.
	/// </summary>
	public void InitPlayer ()
	{
		lineCarControl.MaxSpeed = CarManager.Instance.CurrentCar.CurrentMaxSpeed;  
		lineCarControl.Brake = CarManager.Instance.CurrentCar.CurrentBrake; 
		lineCarControl.Acc = CarManager.Instance.CurrentCar.CurrentAcc; 
		lineCarControl.Fuel = CarManager.Instance.CurrentCar.CurrentFuel; 
		// full keeps the starting fuel as the cap that the passive refill in GameUpdate clamps to.
		full = lineCarControl.Fuel;
		lineCarControl.acc = lineCarControl.Acc;
		SetManager.Instance.mirrorList.Clear ();
		SetManager.Instance.mirrorList.Add (lineCarControl.backCamera);
		SetManager.Instance.SetUseMirrors (SetManager.Instance.UseMirrors);
		// The list order matters: 0 and 1 are the car's own mounts, 2 is the shared follow point
		// moved in GameUpdate, and 3 is the car's third mount. currentCameraParentIndex indexes
		// this list.
		cameraParent = new List<Transform> ();  
		cameraParent.Add (lineCarControl.cameraFollow1);
		cameraParent.Add (lineCarControl.cameraFollow2);
		cameraParent.Add (GamePlay.Instance.CameraFollow3);
		cameraParent.Add (lineCarControl.cameraFollow3);
		// Motorcycles always begin on view 0 and ignore the saved camera setting.
		if (lineCarControl.isMoto) {

			currentCameraParentIndex = 0;
		} else {
			currentCameraParentIndex = SetManager.Instance.CameraType;
		}
		tran = cameraParent [currentCameraParentIndex];
		lineCarControl.SetCarConfig (currentCameraParentIndex);
		follow3 = GamePlay.Instance.follow;
		PanelBase<GameViewPresenter>.Instance.UpdateImgFull (lineCarControl.Fuel);
		PanelBase<PauseViewPresenter>.Instance.SetDefController ();
		// In non-timer modes the timer image is hidden. The camera button moves up to the image's
		// height, and the pause button takes the camera button's old position.
		if (MapManager.Instance.currentMap.type == ModeType.Timer) {
			PanelBase<GameInfoViewPresenter>.Instance.imgTime.gameObject.SetActive (true);  
			PanelBase<GameInfoViewPresenter>.Instance.uiMoveAni.enabled = false;
		} else {
			PanelBase<GameInfoViewPresenter>.Instance.imgTime.gameObject.SetActive (false);  
			Vector3 vectorTemp = PanelBase<GameViewPresenter>.Instance.btnCamera.transform.position;
			PanelBase<GameViewPresenter>.Instance.btnCamera.transform.position = new Vector3 (PanelBase<GameViewPresenter>.Instance.btnCamera.transform.position.x, PanelBase<GameInfoViewPresenter>.Instance.imgTime.transform.position.y, PanelBase<GameViewPresenter>.Instance.btnCamera.transform.position.z);
			PanelBase<GameViewPresenter>.Instance.btnPause.transform.position = vectorTemp;
		}

		lineCarControl.rigi.isKinematic = false;
		lineCarControl.collider.isTrigger = false;
		lineCarControl.useFull = false;
		lineCarControl.startCameraAni.StartAni (currentCameraParentIndex);
		InputSystem.Instance.lineCarControl = lineCarControl;
		// Only z of spawnParentTemp is refreshed later, so the spawner keeps the car's starting x
		// and y for the whole run.
		spawnParentTemp.x = lineCarControl.transform.position.x;
		spawnParentTemp.y = lineCarControl.transform.position.y;
		spawnParentTemp.z = lineCarControl.transform.position.z;
		// The score trigger sits one unit above the car. On motorcycles it is narrowed to 0.6 in
		// x.
		GamePlay.Instance.TirggerScoreCar.transform.SetParent (lineCarControl.transform);
		GamePlay.Instance.TirggerScoreCar.transform.localPosition = Vector3.up;
		if (lineCarControl.isMoto) {
			GamePlay.Instance.TirggerScoreCar.transform.localScale = new Vector3 (0.6f, 1, 1);
		}
	}

	/// <summary>
	/// start and spawning switch on only inside the pause animation's callback, so nothing scores
	/// or spawns until that animation ends. starTime marks the start used by the duration checks in
	/// CarCollisionOver.
	/// </summary>
	public void StartGame ()
	{
		PanelBase<PauseViewPresenter>.Instance.Pause ();  
		PanelBase<PauseViewPresenter>.Instance.pauseAni.Show (delegate {
			start = true;
			starTime = Time.time;
			spawnParent.enabled = true;
			PanelBase<PauseViewPresenter>.Instance.Resume ();
		});
	}

	public void GameUpdate ()
	{
		CheckSpeed ();
		if (overtake) {
			OvertakeTime ();
		}
		// follow3 keeps its x and y and trails the car in z by GamePlay.follow.z. For example, a
		// car at z 500 with a follow z of 6 puts the point at 494.
		follow3.z = lineCarControl.transform.position.z - GamePlay.Instance.follow.z;
		GamePlay.Instance.CameraFollow3.position = follow3;
		spawnParentTemp.z = lineCarControl.transform.position.z;
		spawnParent.transform.position = spawnParentTemp;
		// While useFull is set, fuel drains one unit per second and the view is pulled back with a
		// field of view of 80. Otherwise fuel refills at 0.1 per second, so one unit of boost
		// takes 10 seconds to regain, capped at full.
		if (useFull) {
			if (lineCarControl.Fuel > 0) {
				lineCarControl.Fuel -= Time.deltaTime;
				PanelBase<GameViewPresenter>.Instance.UpdateImgFull (lineCarControl.Fuel);
				cameraTempPos.z = -2;
				camerafieldOfViewTarget = 80;
			} else {
				cameraTempPos.z = 0;
				camerafieldOfViewTarget = 60;
			}
		} else {
			cameraTempPos.z = 0;
			camerafieldOfViewTarget = 60;
			lineCarControl.Fuel += Time.deltaTime * 0.1f;
			if (lineCarControl.Fuel > full) {
				lineCarControl.Fuel = full;
			}
			PanelBase<GameViewPresenter>.Instance.UpdateImgFull (lineCarControl.Fuel);
		}
		UpdateDistanceAndSomeThing ();
		PanelBase<GameInfoViewPresenter>.Instance.UpdateCurrentSpeed (lineCarControl.CurrentSpeed);
	}

	public void LateUpdate ()
	{
		ChangeCameraPosition ();
	}

	/// <summary>
	/// Turning boost on needs fuel above zero, otherwise the car's flag is cleared again; when it
	/// succeeds, 20 is added to MaxSpeed. Turning boost off subtracts 20 only when fuel is still
	/// above zero.
	/// </summary>
	public void CarFull (bool b)
	{
		lineCarControl.useFull = b;
		if (b) {
			if (lineCarControl.Fuel > 0) {
				lineCarControl.fullAudioSource.Play ();
				lineCarControl.MaxSpeed += 20;
				lineCarControl.flame.SetActive (true);
			} else {
				lineCarControl.useFull = false;
			}
		} else {
			lineCarControl.fullAudioSource.Stop ();
			lineCarControl.flame.SetActive (false);
			if (lineCarControl.Fuel > 0) {
				lineCarControl.MaxSpeed -= 20;
			}
		}

	}

	public void CarHorn ()
	{
		lineCarControl.OpenOrCloseFontLight (1);
		SoundManager.Instance.PlayAudio ("Car_Horn2");
	}

	private void ChangeCameraPosition ()
	{
		// Reparenting happens in one frame and easing starts on the next. Each frame closes a
		// deltaTime × 10 share of the remaining offset and rotation, about 17% per frame at 60
		// fps.
		if (lineCarControl.cameraContnier.parent != tran) {
			lineCarControl.cameraContnier.parent = tran;
		} else {
			lineCarControl.cameraContnier.localPosition = Vector3.Lerp (lineCarControl.cameraContnier.transform.localPosition, Vector3.zero, Time.deltaTime * 10);
			lineCarControl.cameraContnier.rotation = Quaternion.Lerp (lineCarControl.cameraContnier.rotation, tran.rotation, Time.deltaTime * 10);
			// Only view 1 applies the boost pull-back and field of view set in GameUpdate. It
			// eases at deltaTime × 3, slower than the mount easing.
			if (currentCameraParentIndex == 1) {
				t = Time.deltaTime * 3;
				lineCarControl.simpleColorCorrection.transform.localPosition = Vector3.Lerp (lineCarControl.simpleColorCorrection.transform.localPosition, cameraTempPos, t);
				lineCarControl.carCamera.fieldOfView = Mathf.Lerp (lineCarControl.carCamera.fieldOfView, camerafieldOfViewTarget, t);
			}
		}

	}

	public void SetCameraParent ()
	{
		// Cycling wraps after index 1, so views 2 and 3 are reached only through InitPlayer or the
		// indexed overload; from view 2 it goes on to 3, and wraps after the last.
		currentCameraParentIndex++;
		if (currentCameraParentIndex == 2 || currentCameraParentIndex == cameraParent.Count) {
			currentCameraParentIndex = 0;
		}
		tran = cameraParent [currentCameraParentIndex];
		lineCarControl.SetCarConfig (currentCameraParentIndex);
	}

	/// <summary>
	/// Switches the view without changing currentCameraParentIndex, so a later cycle continues from
	/// the old index. index must lie within cameraParent, which holds four entries after
	/// InitPlayer.
	/// </summary>
	public void SetCameraParent (int index)
	{
		tran = cameraParent [index];
		lineCarControl.SetCarConfig (index);
	}

	/// <summary>
	/// Ends the run after a crash. It stops the skid and loop audio, stores the truncated score in
	/// the slot for the current mode, hides the AI car that was hit when one is passed, and shows
	/// the over panel.
	/// </summary>
	public void CarCollisionOver (GameObject obj)
	{
		lineCarControl.leftSkid.StopAuido ();
		lineCarControl.leftSkid.enabled = false;
		lineCarControl.rightSkid.enabled = false;
		SoundManager.Instance.StopLoopAudio ();
		lineCarControl.fontLight.SetActive (false);
		switch (MapManager.Instance.currentMap.type) {
		case ModeType.One:
			PlayerManager.Instance.Score0 = (int)score;
			break;
		case ModeType.Two:
			PlayerManager.Instance.Score1 = (int)score;
			break;
		case ModeType.Timer:
			PlayerManager.Instance.Score2 = (int)score;
			break;
		}
		// obj may be null, and Unity's bool conversion also treats a destroyed object as false.
		if (obj) {
			PoolW.Instance.HideAICar (obj);
		}
		lineCarControl.CollisionOver (true);
		OverArgs overArgs = new OverArgs (MapManager.Instance.currentMap.type, (int)score, distance, miss, highSpeedAll, onErrorRoadAllTime);
		// A run counts toward showOverRateNum if it lasted over 45 seconds or, when shorter,
		// scored at least 2000. Once the count reaches 3 and the rating has not been shown, the
		// panel is asked to show it.
		if (Time.time - starTime > 45)
        {
            GameMgr.Instance.showOverRateNum += 1;
        }
        else
        {
            if (overArgs.score >= 2000)
            {
                GameMgr.Instance.showOverRateNum += 1;
            }
        }

        if (PlayerManager.Instance.RateShowed == false)
        {
            if (GameMgr.Instance.showOverRateNum >= 3)
            {
                overArgs.showRate = true;
            }
        }

        // GetLife resets starTime, so this is the time since the last start or revive.
        GameMgr.Instance.lastGameTime = Time.time - starTime;

        PanelBase<OverViewPresenter>.Instance.ShowPanel (overArgs);
	}

	/// <summary>
	/// Revives after a crash using the same pause-animation gate as StartGame, and also reopens the
	/// info panel. Score, distance and the combo are not reset here.
	/// </summary>
	public void GetLife ()
	{
		lineCarControl.GetLife ();
		PanelBase<OverViewPresenter>.Instance.HidePanel ();
		PanelBase<OverViewPresenter>.Instance.enabled = false;

		PanelBase<PauseViewPresenter>.Instance.Pause ();  
		PanelBase<PauseViewPresenter>.Instance.pauseAni.Show (delegate {
			start = true;
			starTime = Time.time;
			spawnParent.enabled = true;
			PanelBase<PauseViewPresenter>.Instance.Resume ();
			PanelBase<GameInfoViewPresenter>.Instance.ShowPanel ();
		});

	}

	/// <summary>
	/// Reached from UpdateTime when the clock hits zero. It disables GamePlay and stores the score
	/// in the timer-mode slot Score2.
	/// </summary>
	private void CarTimeOver ()
	{
		GamePlay.Instance.enabled = false;
		lineCarControl.lineCarAudio.source.Stop ();
		PlayerManager.Instance.Score2 = (int)score;

		lineCarControl.leftSkid.StopAuido ();
		lineCarControl.leftSkid.enabled = false;
		lineCarControl.rightSkid.enabled = false;
		SoundManager.Instance.StopLoopAudio ();
		OverArgs overArgs = new OverArgs (MapManager.Instance.currentMap.type, (int)score, distance, miss, highSpeedAll, onErrorRoadAllTime);
		PanelBase<OverViewPresenter>.Instance.ShowOverTime (overArgs);
	}

	/// <summary>
	/// At or above HighSpeed the score grows 50 per second and the current streak counts up, so 10
	/// seconds adds 500. Between MiddleSpeed and HighSpeed it grows 30 per second and the streak
	/// resets.
	/// </summary>
	private void CheckSpeed ()
	{

		if (lineCarControl.CurrentSpeed >= GameMgr.HighSpeed) {
			
			// Each first-time tip flag is cleared before the tip is shown, so the tip appears only
			// while the flag is still set.
			if (PlayerManager.Instance.FristHS) {
				PlayerManager.Instance.FristHS = false;
				PanelBase<PauseViewPresenter>.Instance.CreateFristTs (TStype.HighSpeed);
			}
			highSpeedAll += Time.deltaTime;
			highSpeedOnce += Time.deltaTime;
			PanelBase<GameInfoViewPresenter>.Instance.UpdateHighSpeed (highSpeedOnce);
			PanelBase<GameInfoViewPresenter>.Instance.ShowOrHideHighSpeed (true);
			score += 50 * Time.deltaTime;
			PanelBase<GameInfoViewPresenter>.Instance.UpdateScore ((int)score);

		} else {
			if (lineCarControl.CurrentSpeed >= GameMgr.MiddleSpeed) {
				score += 30 * Time.deltaTime;
				PanelBase<GameInfoViewPresenter>.Instance.UpdateScore ((int)score);
			}


			highSpeedOnce = 0;
			PanelBase<GameInfoViewPresenter>.Instance.ShowOrHideHighSpeed (false);
		}
	}

	/// <summary>
	/// The combo window lasts 3 seconds from the last overtake. The HUD receives the remainder ×
	/// 0.33, roughly 1 down to 0, and on expiry the count returns to 1.
	/// </summary>
	private void OvertakeTime ()
	{
		overtaketime -= Time.deltaTime;
		PanelBase<GameInfoViewPresenter>.Instance.UpdateComboTime (overtaketime * 0.33f);
		if (overtaketime <= 0) {
			overtake = false;
			overtakeComboCount = 1;
			PanelBase<GameInfoViewPresenter>.Instance.ShowOrHideOverTake (false, overtakeComboCount);
		}
	}

	private void CheckErrorRoad ()
	{
		// Any x below -1 counts as off the road. The single-stretch time resets on returning, but
		// the total does not.
		onErrorRoad = lineCarControl.transform.position.x < -1;
		if (onErrorRoad) {
			if (PlayerManager.Instance.FristErrorRoad) {
				PlayerManager.Instance.FristErrorRoad = false;
				PanelBase<PauseViewPresenter>.Instance.CreateFristTs (TStype.ErrorRoad);
			}
			onErrorRoadAllTime += Time.deltaTime;
			onErrorRoadOnceTime += Time.deltaTime;
		} else {
			onErrorRoadOnceTime = 0;
		}
		PanelBase<GameInfoViewPresenter>.Instance.UpdateErrorRoad (onErrorRoadOnceTime);
	}

	private void UpdateDistanceAndSomeThing ()
	{
		// Distance is the car's z ahead of GamePlay's z, scaled by 0.001. For example, 2500 units
		// shows as 2.5.
		distance = lineCarControl.transform.position.z - GamePlay.Instance.transform.position.z;    
		distance *= 0.001f;
		switch (MapManager.Instance.currentMap.type) {
		case ModeType.One:

			break;
		case ModeType.Two:
			CheckErrorRoad ();
			break;
		case ModeType.Timer:
			UpdateTime ();
			break;
		default:
			break;
		}
		PanelBase<GameInfoViewPresenter>.Instance.UpdateDistance (distance);
	}

	/// <summary>
	/// timer holds a fraction of a second. Counting down, it takes one from time each second and
	/// ends the run at zero. While addTime is set it climbs five times as fast, adding about 5
	/// seconds per real second.
	/// </summary>
	private void UpdateTime ()
	{
		if (!addTime) {
			timer -= Time.deltaTime;    
			if (timer <= 0f) {
				time--;
				timer = 1;
				PanelBase<GameInfoViewPresenter>.Instance.txtTime.text = time.ToString ();
				if (time <= 0) {
					CarTimeOver ();
				}
			}
		} else {
			timer += Time.deltaTime * 5;    
			if (timer >= 1f) {
				time++;
				timer -= 1;
				PanelBase<GameInfoViewPresenter>.Instance.txtTime.text = time.ToString ();
			}
		}
	}

	/// <summary>
	/// Passes count only at high speed. The combo is bumped before scoring, so successive passes
	/// within the window earn 200, 300, 400 and so on, each restarting the 3-second window. isRight
	/// only chooses the HUD side.
	/// </summary>
	public void OverTake (bool isRight)
	{
		if (lineCarControl.CurrentSpeed >= GameMgr.HighSpeed) {                
			if (PlayerManager.Instance.FristCC) {
				
				PlayerManager.Instance.FristCC = false;

				PanelBase<PauseViewPresenter>.Instance.CreateFristTs (TStype.OverTake);
			}


			SoundManager.Instance.PlayAudio ("CC");
			// overtake is checked before it is set, so the combo tip fires on the second pass
			// within an active window.
			if (overtake) {
				if (PlayerManager.Instance.FristCCombo) {
					PlayerManager.Instance.FristCCombo = false;
					PanelBase<PauseViewPresenter>.Instance.CreateFristTs (TStype.OverTakeCombo);
				}
			}

			overtake = true;
			overtaketime = 3;
			overtakeComboCount++;
			int currentScore = overtakeComboCount * 100;
			PanelBase<GameInfoViewPresenter>.Instance.ShowOrHideOverTake (true, overtakeComboCount);
			PanelBase<GameInfoViewPresenter>.Instance.ShowOverTakeScore (isRight, currentScore.ToString());
			score += currentScore;
		}
	}
}
