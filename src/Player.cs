/*
 * Drives one volleyball player on the court. Awake reads the current level's property record from
 * PlayingData, picks a gender, shows the matching model and skin, attaches hand trackers and
 * records the court side. Start assigns a role from the object name, builds the PlayerStates
 * machine, subscribes to the match's pre-events, and loads hair and cloth. Each frame Update hands
 * control to PlayerStates, which calls back here for speed, accuracy, attack and defense values
 * and for ball forecasts from one shared PosVelSim. Red players take properties from PlayingData
 * by gender, others from fields of the split level record.
 */
using UnityEngine;
using System;
public class Player:MatchBehavior {
	public static readonly string GENDER_KEY = "genderKey";
	public static readonly string MODEL_NAME_M = "nanren";
	public static readonly string MODEL_NAME_F = "nvren";
	public static readonly int FEMALE = 1;
	public static readonly int MALE = 0;
	public float attack;
	public float defense;
	public float speedProperty;
	private string[] des;
	private int operateLevel;
	private PlayerStates playerStates;
	private GameObject model;
	private int gender;
	private static readonly string HAIRPARENT = "Head_M";
	private static readonly string [] womanHairs = {"womenHair/nvren_toufa_1","womenHair/nvren_toufa_2","womenHair/nvren_toufa_3","womenHair/nvren_toufa_4","womenHair/nvren_toufa_5","womenHair/nvren_toufa_6"};
	private static readonly string [] manHairs = {"manHair/nan_toufa_1","manHair/nan_toufa_2","manHair/nan_toufa_3","manHair/nan_toufa_4","manHair/nan_toufa_5","manHair/nan_toufa_6"};
	public Team team;
	public static readonly float WOMEN_HEIGHT = 1.94f;
	public static readonly float personSpeed = 7.5f;
	public static readonly string ani_run = "paobu";
	public static readonly string ani_digBall = "jiuqiu";
	public static readonly string ani_setUp = "tuoqiu";
	public readonly static string[] anis = new string[]{ServeBall.ANI_SERVEBALL,ReceiveBall.ANI_RECEIVEBALL,SpikeBall.ANI_SPIKE,BlockBall.ANI_BLOCK,
		ani_run,ani_digBall,ani_setUp,IdleBreath.ANI_BREATH,IdleBreath.ANI_STANDBREATH};
	public readonly static float MIN_RAW_RUN_SPEED = 3.2f; // meter/s.
	public readonly static float MAX_RAW_RUN_SPEED = 4.4f; // m/s
	public readonly static float ANI_STAND_RUN_SPEED = 3.7f; // m/s
	public readonly static float RAW_ROTATE_SPEED = 720; // 度/s
	private static readonly float MIN_PROPERTY_VALUE = 0;
	private static readonly float MAX_PROPERTY_VALUE = 100;
	/// <summary>
	/// Maps the speed property linearly from the 0–100 property span onto 3.2–4.4 m/s; e.g. a
	/// property of 50 gives 3.2 + 1.2 × 0.5 = 3.8 m/s. Nothing clamps the ratio, so a property
	/// above 100 yields more than the maximum.
	/// </summary>
	public float getRawRunSpeed() {
		float diff = MAX_RAW_RUN_SPEED - MIN_RAW_RUN_SPEED;
		float ratio = getSpeedProperty() / MAX_PROPERTY_VALUE;
		float result = MIN_RAW_RUN_SPEED + diff * ratio;
		return getFatigueRawSpeed(result);
	}

	private float getFatigueRawSpeed(float rawRunSpeed) {
		int minutes = (int)(getMatch().getMatchDuration()/60);
		int restMinuts = minutes - 4;
		
		return rawRunSpeed;
	}

	public float getRawRotateSpeed() {
		return RAW_ROTATE_SPEED;
	}
	public void setOperateLevel(int level) {
		this.operateLevel = level;
	}

	public int getOperateLevel() {
		return this.operateLevel;
	}
	
	// 根据浮动的等级，返回浮动的值。
	public float getFloatGreen() {
		// Divides by the 100-point property span, so floatGreen 20 becomes 0.2, which callers use
		// as a factor of 1 + 0.2 = 1.2.
		return floatGreen / (MAX_PROPERTY_VALUE - MIN_PROPERTY_VALUE);
	}
	
	public float getFloatYellow() {
		// floatYellow 5 becomes 0.05, a factor of 1.05 when used as 1 + value.
		return floatYellow/ (MAX_PROPERTY_VALUE - MIN_PROPERTY_VALUE);
	}
	
	/// <summary>
	/// Non-red players read field 4 of the split level record; red players read PlayingData slot 4
	/// for males or 5 for females. int.Parse throws if the field is not an integer.
	/// </summary>
	public float getSpeedProperty() {
		if(!isRedTeam()) {
			return int.Parse(des[4]);
		} else {
			if(gender == MALE) {
				return PlayingData.getPropertyNum(4);
			} else {
				return PlayingData.getPropertyNum(5);
			}
		}
	}

	/// <summary>
	/// Red membership is decided by the object name's ending, while the skin and cloth code in
	/// Awake and Start compares team with match.redTeam instead.
	/// </summary>
	public bool isRedTeam() {
		return (name.EndsWith("R1") || name.EndsWith("R2"));
	}

	/// <summary>
	/// Same pattern as getSpeedProperty: record field 2, or PlayingData slot 0 for males and 1 for
	/// females.
	/// </summary>
	public float getAttackProperty() {
		if(!isRedTeam()) {
			return int.Parse(des[2]);
		} else {
			if(gender == MALE) {
				return PlayingData.getPropertyNum(0);
			} else {
				return PlayingData.getPropertyNum(1);
			}
		}
	}
	
	/// <summary>
	/// Record field 3, or PlayingData slot 2 for males and 3 for females.
	/// </summary>
	public float getDefenseProperty() {
		if(!isRedTeam()) {
			return int.Parse(des[3]);
		} else {
			if(gender == MALE) {
				return PlayingData.getPropertyNum(2);
			} else {
				return PlayingData.getPropertyNum(3);
			}
		}
	}
	/// <summary>
	/// Reads record field 6 for every player, red or not.
	/// </summary>
	public  float getHangingBallProperty() {
		return int.Parse(des[6]);
	}

	public float accurate = 80; // uses percentage to present, 0-100
	public float accurateRadius = 1f;
	public readonly float floatGreen = 20; // 绿色的浮动值
	public readonly float floatYellow = 5;// 黄色的浮动值

	/// <summary>
	/// floatLevel 0 returns the base, 1 scales it by 1.05 and any other value by 1.2; e.g. base 80
	/// at level 2 gives 96. For red players the base from slot 6 (male) or 7 (female) is also
	/// written into the public accurate field; others use record field 5 and leave that field
	/// unchanged.
	/// </summary>
	public float getAccurateProperty(int floatLevel) {
		if(isRedTeam()) {
			if(gender == MALE) {
				accurate = PlayingData.getPropertyNum(6);
			} else {
				accurate = PlayingData.getPropertyNum(7);
			}
			if(floatLevel == 0) {
				return accurate;
			} else if(floatLevel == 1) {
				return accurate * (1+getFloatYellow());
			} else {
				return accurate * (1 + getFloatGreen());
			}
		}
		
		if(floatLevel == 0) {
			return int.Parse(des[5]);
		} else if(floatLevel == 1) {
			return int.Parse(des[5]) * (1 + getFloatYellow());
		} else {
			return int.Parse(des[5]) * (1 + getFloatGreen());
		}
	}
	
	/// <summary>
	/// Declared with new, so it hides the base member: the 0.7 is only returned when called through
	/// a Player-typed reference.
	/// </summary>
	public new float getDragScale() {
		return 0.7f;
	}
	
	/// <summary>
	/// Returns the match-wide radius, not this player's accurateRadius field.
	/// </summary>
	public float getAccurateRadius() {
		return getMatch().accurateRadius;
	}
	
	/// <summary>
	/// Returns a 0–1 value from attack minus defense, each scaled by its owner's operate level as
	/// in getAccurateProperty. The difference is mapped linearly from −zeroRange..+zeroRange onto
	/// 0..1, where zeroRange = 100 × halfRangeRatio. E.g. attack 70, defense 60, ratio 0.5:
	/// zeroRange 50, (10 + 50) / 100 = 0.6; equal values always give 0.5.
	/// </summary>
	public static float getAttackPro(Player attacker, Player defenser, float halfRangeRatio, bool isClear) {
		// A lower bound of 0.05 keeps zeroRange at 5 or more, so the division below never divides
		// by zero.
		halfRangeRatio = Mathf.Clamp(halfRangeRatio, 0.05f, 1);
		float attack;
		if(attacker.getOperateLevel() == 0) {
			attack = attacker.getAttackProperty();
		} else if (attacker.getOperateLevel() == 1) {
			attack = attacker.getAttackProperty() * (1 + attacker.getFloatYellow());
		} else {
			attack = attacker.getAttackProperty() * (1 + attacker.getFloatGreen());
		}
		
		float defense;
		if(defenser.getOperateLevel() == 0) {
			defense = defenser.getDefenseProperty();
		} else if (defenser.getOperateLevel() == 1) {
			defense = defenser.getDefenseProperty() * (1 + defenser.getFloatYellow());
		} else {
			defense = defenser.getDefenseProperty() * (1 + defenser.getFloatGreen());
		}

		float diff = attack - defense;
		
		// 在下次计算攻防值之前清除进攻和防守的加点操作
		if (isClear){
			// Both values are already read, so this reset only affects later calls; with isClear
			// false the boosts carry over.
			attacker.setOperateLevel(0);
			defenser.setOperateLevel(0);
		}
		
		float zeroRange = (MAX_PROPERTY_VALUE - MIN_PROPERTY_VALUE) * halfRangeRatio;
		float zeroDiff = (diff + zeroRange) / (2*zeroRange);
		float percent = Mathf.Clamp(zeroDiff, 0, 1);
		
		return percent;
	}
	
	public int getPlayerState() {
		return playerStates.getCurrentStateIndex();
	}
	
	// 仅当dig时返回一个时间，其他返回-1.
	public float getMinDigDisFromBall() {
		PlayerState digState = playerStates.getPlayerState(PlayerStates.DigBall);
		DigBall digBall = digState as DigBall;
		if(digBall != null) {
			return digBall.getMinDigDisFromBall();
		}
		return -1;
	}
	
	public int getGender() {
		return gender;
	}

	/// <summary>
	/// MainPlayer and AssistPlayer have values 0 and 1, which Start relies on when casting an index
	/// taken from the object name.
	/// </summary>
	public enum PlayerRole{MainPlayer, AssistPlayer, ToBeDecided};
	private PlayerRole playerRole;
	
	public PlayerRole getPlayerRole() {
		return playerRole;
	}
	
	/// <summary>
	/// Every role change passes through here so roleChanged can update the shadow.
	/// </summary>
	private void setPlayerRoleInner(PlayerRole playerRole) {
		this.playerRole = playerRole;
		roleChanged();
	}
	
	/// <summary>
	/// Outside TeamPrepare it only logs an error and the role stays as it was.
	/// </summary>
	public void clearPlayerRole() {
		AbstractState curState = playerStates.getCurrentState();
		if(curState is TeamPrepare) {
			setPlayerRoleInner(PlayerRole.ToBeDecided);
		} else {
			Debug.LogError("clearPlayerRole only allow in TeamPrepare. But curState is "+ curState.GetType().Name);
		}
	}
	
	/// <summary>
	/// Only accepts a new role while the current one is ToBeDecided, so callers must
	/// clearPlayerRole first; Start and beginRound bypass this by calling setPlayerRoleInner.
	/// </summary>
	public void setPlayerRole(PlayerRole playerRole) {
		if(getPlayerRole() == PlayerRole.ToBeDecided) {
			setPlayerRoleInner(playerRole);
		} else {
			Debug.LogError("player role has be setted...playerRole:" + playerRole);
		}
	}
	
	protected override void Awake() {
		base.Awake();
		//check gender
		des = PlayingData.playerPropertyData[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol);
		// Record field 0 picks gender: 0 gives female, 1 male, any other value decides by name,
		// where a name ending in 2 gets male.
		int propertyGender = int.Parse(des[0]);
		if(propertyGender == 0) {
			gender = FEMALE;
		} else if(propertyGender == 1) {
			gender = MALE;
		} else { // gender > 1
			if(this.name.EndsWith("2")) {
				gender = MALE;
			} else {
				gender = FEMALE;
			}
		}
		
		// Both models are switched off first, then only the one matching gender is switched back
		// on.
		GameObject man = this.transform.FindChild(MODEL_NAME_M).gameObject;
		GameObject woman = this.transform.FindChild(MODEL_NAME_F).gameObject;
                woman.SetActiveRecursively(false);
                man.SetActiveRecursively(false);
		if( gender == MALE) {
			man.SetActiveRecursively(true);
			if( team == match.redTeam) {
				// Red players use the saved skin choice; others use record field 11 (male) or 12
				// (female), which is 1-based, hence the minus one.
				manSkinObj.material.mainTexture = match.manSkin[PlayingData.getManSkinNum()];
			} else {
				manSkinObj.material.mainTexture = match.manSkin[int.Parse(des[11]) - 1];
			}
			
		} else {
			woman.SetActiveRecursively(true);
			if(team == match.redTeam) {
				womanSkinObj.material.mainTexture = match.womanSkin[PlayingData.getWomanSkinNum()];
			} else {
				womanSkinObj.material.mainTexture = match.womanSkin[int.Parse(des[12]) - 1];
			}
		}
		// Must follow the gender choice, because the trackers and model lookup go through
		// getModelName.
		addLeftHandTracker();
		addRightHandTracker();
                // Mathf.Sign returns 1 for zero, so z ≥ 0 gives side +1 and z < 0 gives −1;
                // isControlledRole needs +1.
                whichPartGround = (int)Mathf.Sign( transform.position.z );
		model = transform.FindChild(getModelName()).gameObject;
	}
	
	public String getModelName() {
		if(getGender() == FEMALE) {
			return MODEL_NAME_F;
		} else {
			return MODEL_NAME_M;
		}
	}

	public SkinnedMeshRenderer manSkinObj;
	public SkinnedMeshRenderer womanSkinObj;
	public SkinnedMeshRenderer manClothObj;
	public SkinnedMeshRenderer womanClothObj;
	public PositionTracker leftHandTracker;
	public PositionTracker rightHandTracker;
	protected void Start() {
		// A name ending in 1 gives index 0 (MainPlayer), any other name 1 (AssistPlayer).
		int roleIndex = name.EndsWith("1") ? 0:1;
		PlayerRole role = (PlayerRole)roleIndex;

		setPlayerRoleInner(role);
		
		playerStates = new PlayerStates(this);
		playerStates.init();
                // preMatchHandleEvent forwards these events to the states only while the match is
                // IDLE.
                match.preHandler += preMatchHandleEvent;

		if(team == match.redTeam) {
			if(getGender() == FEMALE) {
				addHair(womanHairs[PlayingData.getHairNum()]);
			} else {
				addHair(manHairs[PlayingData.getHairNum()]);
			}
			// With a fashion cloth above 0 that texture is loaded; otherwise the first field of
			// the chosen country's entry names it.
			if(PlayingData.getChooseCountry() >= 0) {
				if(PlayingData.getFashionCloth() > 0) {
					manClothObj.material.mainTexture = (Texture)Resources.Load("ManCloth/"+PlayingData.getFashionCloth());
					womanClothObj.material.mainTexture = (Texture)Resources.Load("WomanCloth/"+PlayingData.getFashionCloth());
				} else {
					manClothObj.material.mainTexture = (Texture)Resources.Load("ManCloth/"+PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0]);
					womanClothObj.material.mainTexture = (Texture)Resources.Load("WomanCloth/"+PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0]);
				}
				
				
			}
		} else {
			// Integer Random.Range excludes the upper bound, giving 0–5 to match the six hair
			// entries.
			int index = UnityEngine.Random.Range(0, 6);
			if(getGender() == FEMALE) {
				addHair(womanHairs[index]);
			} else {
				addHair(manHairs[index]);
			}
		
			// From level 25 on, opponent cloth comes from levelOrder[quickNumber], below that from
			// levelOrder[levelNumber]; when that entry's first field equals the player's chosen
			// country, levelOrder[19] is loaded instead.
			if(PlayingData.levelNumber >= 25) {
				if(PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[0].Equals(PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0])) {
					manClothObj.material.mainTexture = (Texture)Resources.Load("ManCloth/"+PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0]);
					womanClothObj.material.mainTexture = (Texture)Resources.Load("WomanCloth/"+PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0]);
				} else {
					manClothObj.material.mainTexture = (Texture)Resources.Load("ManCloth/"+PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[0]);
					womanClothObj.material.mainTexture = (Texture)Resources.Load("WomanCloth/"+PlayingData.levelOrder[PlayingData.quickNumber].Split(GlobalDefine.Data_Little_Symbol)[0]);
				}
			}
			else if(PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[0].Equals(PlayingData.countryList[PlayingData.getChooseCountry()].Split(GlobalDefine.Data_Little_Symbol)[0])) {
				manClothObj.material.mainTexture = (Texture)Resources.Load("ManCloth/"+PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0]);
				womanClothObj.material.mainTexture = (Texture)Resources.Load("WomanCloth/"+PlayingData.levelOrder[19].Split(GlobalDefine.Data_Little_Symbol)[0]);
			} else {
				manClothObj.material.mainTexture = (Texture)Resources.Load("ManCloth/"+PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[0]);
				womanClothObj.material.mainTexture = (Texture)Resources.Load("WomanCloth/"+PlayingData.levelOrder[PlayingData.levelNumber].Split(GlobalDefine.Data_Little_Symbol)[0]);
			}
		}

		
		// Uses the model found in Awake, so Awake must have run.
		AnimationState runState = model.animation[Player.ani_run];
		runState.speed = 1f;
	}
	
	
	/// <summary>
	/// The handler added in Start reads the playerStates field on each event, so it reaches this
	/// new instance without re-subscribing.
	/// </summary>
	public void restartBegin() {
		playerStates = new PlayerStates(this);
		playerStates.init();
	}
	
	// hairName is a resource name. Get the template from the resource,
	// and static into body.
	private void addHair(String hairName) {
		// Does nothing when the model has no Head_M bone or that bone already has a child of this
		// name; otherwise the prefab is instantiated and zeroed in the bone's local space.
		GameObject model = this.findChild(getModelName());
		GameObject hairParent = findChild(model, HAIRPARENT);
		if(hairParent != null) {
			Transform tran = hairParent.transform.FindChild(hairName);
			if(tran == null) {
				UnityEngine.Object hairObj = Resources.Load(hairName, typeof(GameObject));
				GameObject hair = UnityEngine.Object.Instantiate(hairObj) as GameObject;
				hair.transform.parent = hairParent.transform;
				hair.transform.localPosition = new Vector3(0, 0, 0);
				hair.transform.localRotation = Quaternion.Euler(0, 0, 0);
			}
		}
	}
	
	
	private void preMatchHandleEvent(MatchEvent e) {
		Match.MatchState curMatchState = e.match.getMatchState();
		if(curMatchState == Match.MatchState.IDLE) {
			if(playerStates != null) {
				// The tag is false only while the states handle the event and is reset to null
				// afterwards.
				e.tag = false;
				playerStates.preMatchHandleEvent(e);
				e.tag = null;
			}
		} else {
			return;
		}
	}
	
	private void Update() {
		playerStates.update();
	}
	
	public void setPlayerPosition(Vector3 newPosition) {
		transform.position = newPosition;
	}
	
	public void tellCameraPlayerGoto(Vector3 playerGoto) {
		tellCameraPlayerGoto(playerGoto, 1f);
	}
	
	/// <summary>
	/// Only the controlled player moves the camera; the one-argument overload passes a boost of 1.
	/// </summary>
	public void tellCameraPlayerGoto(Vector3 playerGoto, float moveBoost) {
		if(isControlledRole()) {
			match.updateCamera(this, playerGoto, moveBoost);
		}
	}
	
	private void addLeftHandTracker() {
		GameObject model = this.findChild(getModelName());
		GameObject middleFinger_L = MatchBehavior.findChild(model, "MiddleFinger1_L");
		// Each call adds another PositionTracker component to the bone.
		leftHandTracker = middleFinger_L.AddComponent<PositionTracker>();
	}
	
	private void addRightHandTracker() {
		GameObject model = this.findChild(getModelName());
		GameObject middleFinger_R = MatchBehavior.findChild(model, "MiddleFinger1_R");
		rightHandTracker = middleFinger_R.AddComponent<PositionTracker>();
	}
	
	protected int whichPartGround;
	public int getWhichPartGround() {
		return whichPartGround;
	}
	
	private AniProxy aniProxy;
	public AniProxy getAnimation() {
		// The wrapper around the model's Animation is built on first use and reused afterwards.
		if(aniProxy == null) {
			aniProxy = new AniProxy(model.animation);
		}
		return aniProxy;
	}
	
	/// <summary>
	/// Serving team: main player serves, assistant blocks. Receiving team: main waits for the
	/// return, assistant goes to AssistReceiveBall. ToBeDecided leaves the state unchanged either
	/// way.
	/// </summary>
	public void beginRound(bool teamServe, PlayerRole role) {
		setPlayerRoleInner(role);
		if (teamServe) {
			if (role == PlayerRole.MainPlayer) {
				playerStates.switchState( PlayerStates.ServeBall );
			}
			if (role == PlayerRole.AssistPlayer) {
					playerStates.switchState( PlayerStates.BlockBall );
				}
		} else {
			if(role == PlayerRole.MainPlayer) {
				playerStates.switchState( PlayerStates.WaitReturn );
			}
			if(role == PlayerRole.AssistPlayer) {
				playerStates.switchState( PlayerStates.AssistReceiveBall );
			}
			if (role == PlayerRole.ToBeDecided) {
				// do nothing now.
			}
		}
	}
	
	/// <summary>
	/// One simulator is shared by forCastBallPos and estimateTimeLeft; each call resets it, so its
	/// results must be read before the next call.
	/// </summary>
	private PosVelSim posVelSim;
	public PosVelSim getPosVelSim() {
		if(posVelSim == null) {
			posVelSim = new PosVelSim(this);
		}
		return posVelSim;
	}
	
	public Vector3 forCastBallPos(float hGoal) {
		float needTime = 0;
		return forCastBallPos(hGoal, out needTime);
	}
	
	/// <summary>
	/// Resets the shared simulator to the ball's current rigidbody position and velocity, sets the
	/// target height hGoal, then reads back the time and position.
	/// </summary>
	public Vector3 forCastBallPos(float hGoal, out float needTime) {
		VolleyBall volleyBall = getMatch().volleyBall;
		Vector3 ballVel = volleyBall.rigidbody.velocity;
		Vector3 ballPos = volleyBall.rigidbody.position;
		PosVelSim sim = getPosVelSim();
		sim.reset(ballPos, ballVel, 0);
		sim.setY(hGoal, true);
		needTime = sim.getTime();
		return sim.getPos();
	}
	
	public bool ballWillFallInMyGround() {
		return ballWillFallIn(getWhichPartGround());
	}
	
	/// <summary>
	/// Tests the forecast at height 0 against x −4..4 and z −8..8, cut to z &gt; 0 for a positive
	/// side and z &lt; 0 otherwise. Points exactly on a boundary count as outside.
	/// </summary>
	public bool ballWillFallIn(int whichPartGround) {
		Vector3 pos = forCastBallPos(0);
		float minX = -4;
		float maxX = 4;
		float minZ = -8;
		float maxZ = 8;
		if(whichPartGround > 0) {
			minZ = 0;
		} else {
			maxZ = 0;
		}
		if(pos.x < maxX && pos.x > minX && pos.z < maxZ && pos.z > minZ) return true;
		return false;
	}
	
	/// <summary>
	/// Like forCastBallPos but for any ball, returning only the time.
	/// </summary>
	public float estimateTimeLeft(VolleyBall ball, float he) {
		PosVelSim sim = getPosVelSim() ;
		sim.reset(ball.rigidbody.position, ball.rigidbody.velocity, 0);
		sim.setY(he, true);
		return sim.getTime();
	}
	
	public float getRotate() {
		return transform.rotation.eulerAngles.y;
	}
	/// <summary>
	/// Shifts x toward the centre line by a quarter of ground width. In z, points more than 2 m
	/// from z = 0 move toward it and nearer ones move away; e.g. z = 5 gives dlt +1 and z drops by
	/// the quarter width, z = 1 gives −1 and z grows. Each axis also subtracts a MathU.randF(−0.5,
	/// 0.5) term.
	/// </summary>
	public Vector3 findBestAvoid(Vector3 avoidPos) {
		Vector3 findedPos = avoidPos;
		float signX = Mathf.Sign(avoidPos.x);
		float dlt;
		if(avoidPos.z > 0) {
			dlt = Mathf.Sign(avoidPos.z - 2f);
		} else {
			dlt = Mathf.Sign(avoidPos.z + 2f);
		}
		float addLen = Consts.GROUND_WIDTH / 4;
		findedPos.x -= addLen * signX + MathU.randF(-0.5f, 0.5f);
		findedPos.z -= addLen * dlt + MathU.randF(-0.5f, 0.5f);

		return findedPos;
	}
	
	public bool isDebugPlayer() {
		return name.EndsWith("B1");
	}

	/// <summary>
	/// Only the MainPlayer on the positive-z side counts as controlled.
	/// </summary>
	public bool isControlledRole() {
                bool roleOk = getPlayerRole() == PlayerRole.MainPlayer;
                return getWhichPartGround() > 0 && roleOk;
	}
	
	private bool disableNextCamFollow;
	public GameObject shadow;
	public void disableCamFollowAtNext() {
		disableNextCamFollow = true;
	}
	
	/// <summary>
	/// Reading clears the one-shot flag, so after disableCamFollowAtNext exactly the next call
	/// returns false.
	/// </summary>
	public bool allowCameraFollow() {
		bool allow = isControlledRole() && !disableNextCamFollow;
		disableNextCamFollow = false;
		return allow;
	}
	
	public Quaternion getTeamFaceTo() {
		return Team.getFaceTo(getWhichPartGround());
	}
	
	public Player getFriendPlayer() {
		return team.getFriendPlayer(this);
	}
	
	private void roleChanged() {
		// The shadow is shown only for the controlled player.
		if (isControlledRole()) {
			shadow.active = true;
		} else {
			shadow.active = false;
		}
	}
}
