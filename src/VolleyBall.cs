/*
 * Controls the ball's rigidbody, trail and ground shadow during a match. Player code calls
 * riseByHand to hold the ball at a hand tracker, then freeByHand or clickOutByHand to launch it.
 * Floor collisions are reported to the match as pooled BallHitBarrier events. Each frame, Update
 * eases the trail length toward the target set by setDesireAndSpeed, puts back a ball that falls
 * below y -1 during play, and moves and scales the shadow. The static getFlyVel helpers turn a
 * wanted height and distance into a launch velocity.
 */
using UnityEngine;
/// <summary>
/// Volleyball game object.
/// </summary>
public class VolleyBall : MatchBehavior
{
	/// <summary>
	/// riseByHand places the ball one radius above the hand tracker.
	/// </summary>
	public static readonly float BALL_RADIS = 0.105f;
	protected TrailRenderer trailRender;
	public GameObject shadow;
	/// <summary>
	/// These are the target trail time and its rate of change per second, and setDesireAndSpeed
	/// always sets them as a pair.
	/// </summary>
	private float desireTrailTime = 0.4f;
	private float trailTimeSpeed = 0.3f;

	/// <summary>
	/// Holds the click type of the last non-null PlayerClickBall passed to clickBallEventAdded.
	/// </summary>
	private int lastClickType = PlayerClickBall.INVALID_TYPE;

	protected void setDesireAndSpeed(float desireTime, float trailSpeed)
	{
		desireTrailTime = desireTime;
		trailTimeSpeed = trailSpeed;
	}

	/// <summary>
	/// Moves the trail time toward desireTrailTime by trailTimeSpeed * deltaTime. A sign change in
	/// the difference means the step overshot, so the time snaps to the target. Example: time 0.5,
	/// target 0.4, speed 0.3 and delta 0.5 give 0.35, before 0.1 and after -0.05, so the time
	/// becomes 0.4.
	/// </summary>
	public void updateTraiTime(float deltaTime)
	{
		// trailRender is assigned only in Start and only when GlobalDefine.PhoneLevel is above 0,
		// so otherwise the trail is never eased here.
		if (trailRender == null)
		{
			return;
		}

		float trailTime = trailRender.time;
		if (!MathU.fEqual(trailTime, desireTrailTime))
		{
			float before = trailTime - desireTrailTime;
			if (trailTime > desireTrailTime)
			{
				trailTime -= trailTimeSpeed * deltaTime;
			}
			else{
				trailTime += trailTimeSpeed * deltaTime;
			}

			float after = trailTime - desireTrailTime;
			if (after * before < 0)
			{
				trailTime = desireTrailTime;
			}

            trailRender.time = trailTime;
		}
	}


	// Use this for initialization
	void Start ()
	{
        if (GlobalDefine.PhoneLevel > 0)
        {
            trailRender = GetComponent<TrailRenderer>();
            trailRender.enabled = true;
        }
	}

	public void restartBegin()
	{
		setVisible(false);
        // Parks the hidden ball at a fixed point with zero velocity.
        rigidbody.position = new Vector3(0f, 0.4f, 10f);
		rigidbody.velocity = new Vector3(0,0,0);
	}

	public void restartEnd()
	{
	}

    public void applyForceToBall(Vector3 force)
    {
    }

	// Update is called once per frame
	void Update ()
	{
		updateTraiTime(Time.deltaTime);

		Match match = getMatch();
		bool matchPlaying = match.getMatchState() == Match.MatchState.IsPlaying;
		if(matchPlaying)
		{
			// During play, a ball below y -1 that is still falling is moved to a fixed point and
			// stopped.
			if(rigidbody.position.y < -1f)
			{
                if (rigidbody.velocity.y < 0)
                {
                    rigidbody.position = new Vector3(0f, 1f, -10f);
                    rigidbody.velocity = new Vector3(0f, 0f, 0f);
                }
				
			}
		}

		updateShadow();
	}

	void updateShadow()
	{
		Vector3 pos = shadow.transform.position;
		Vector3 scal = shadow.transform.localScale;
		pos.x = transform.position.x;
		pos.z = transform.position.z;
        shadow.transform.position = pos;
		
		// Scale shrinks linearly with the ball's height. At y=2 it is 1.6, at y=7 it is 0 and is
		// clamped to 0.03.
		float shadowScale = Mathf.Clamp(1.6f * (1 - (transform.position.y-2)/5), 0.03f, 1.6f);
		// Outside play the scale is 0, which hides the shadow.
		if(match.getMatchState() != Match.MatchState.IsPlaying)
		{
			shadowScale = 0.0f;
		}


        scal = Vector3.one * shadowScale;
        shadow.transform.localScale = scal;
	}

	public void setVisible(bool visible)
	{
		getModel().GetComponent<MeshRenderer>().enabled = visible;
		shadow.GetComponent<MeshRenderer>().enabled = visible;
		// Reads the TrailRenderer directly rather than through trailRender, so the trail is
		// cleared even when Start left trailRender unset.
		TrailRenderer trail = GetComponent<TrailRenderer>();
		trail.time = 0;
	}

	public bool isVisible()
	{
		return getModel().GetComponent<MeshRenderer>().enabled;
	}

	public GameObject getModel()
	{
		// The first child is the ball model, and isVisible and setVisible both rely on its
		// MeshRenderer.
		return transform.GetChild(0).gameObject;
	}
    
	public void riseByHand(Player player)
	{
		PositionTracker handTracker = player.leftHandTracker;
		// Male players hold the ball in the right hand and all others in the left.
		if(player.getGender() == Player.MALE){
			handTracker = player.rightHandTracker;
		}else{
			handTracker = player.leftHandTracker;
		}

		if(trailRender != null)
		{
			trailRender.time = 0;
		}

		Vector3 pos = handTracker.getWorldPos() + new Vector3(0f, BALL_RADIS, 0f);
		transform.position = pos;
		rigidbody.velocity = new Vector3(0, 0, 0);
		if(!isVisible())
		{
			setVisible(true);
		}
		// A target of 0 at speed 1000 collapses the trail almost at once while the ball is held.
		setDesireAndSpeed(0, 1000);
	}

	public void freeByHand(Vector3 vel)
	{
		rigidbody.velocity = vel;
	}

	public void clickOutByHand(Vector3 vel)
	{
		this.rigidbody.velocity = vel;

		Vector3 angularVel = new Vector3();
		// Spin about x is twice vel.z added to the current x spin, and spin about y and z gets a
		// random value from -1 to 1.
		angularVel.x = vel.z * 2 + rigidbody.angularVelocity.x;
		angularVel.y = MathU.randF(-1, 1);
		angularVel.z = MathU.randF(-1, 1);

		this.rigidbody.angularVelocity = angularVel;
		// Grows the trail back toward 0.4 seconds at 4 per second.
		setDesireAndSpeed(0.4f, 4);
	}
	
	public void beginRound()
	{

	}
	
	void OnCollisionEnter(Collision theObject)
	{
		if(!isVisible())
		{
			return;
		}
		
		BallHitBarrier ev = Pools.obtain(typeof(BallHitBarrier)) as BallHitBarrier;
		ev.hitPosition = transform.position;

		ev.hitType = BallHitBarrier.INVALID;

		// Only the floor sets a valid hit type. The ground divider only loses upward speed and
		// sends no event.
		if(theObject.gameObject == match.floor)
		{
			ev.hitType = BallHitBarrier.HIT_FLOOR;

			// Upward speed after touching the floor is removed, so the ball does not bounce back
			// up.
			if(rigidbody.velocity.y > 0)
			{
				Vector3 vel = rigidbody.velocity;
				vel.y = 0;
				rigidbody.velocity = vel;
			}
		}

        if (theObject.gameObject == match.groundDivider)
        {
            if (rigidbody.velocity.y > 0)
            {
                Vector3 vel = rigidbody.velocity;
                vel.y = 0;
                rigidbody.velocity = vel;
            }
        }

		// A valid hit goes to the match and cuts horizontal speed to a fifth, so 5 becomes 1.
		// Otherwise the unused event is returned to Pools.
		if(ev.hitType != BallHitBarrier.INVALID)
		{
			match.addMatchEvent(ev);

			setDesireAndSpeed(0, desireTrailTime/1);

			Vector3 shootVel = rigidbody.velocity;
			shootVel.x /= 5;
			shootVel.z /= 5;
			rigidbody.velocity = shootVel;
		}
		else
		{
			Pools.recycle(ev);
		}
	}

    void OnCollisionStay(Collision theObject)
    {
        if (theObject.gameObject == match.groundDivider)
        {
            // A ball almost at rest on the divider is set to local height 0.5.
            if (rigidbody.velocity.magnitude <= 0.01f)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 0.5f, gameObject.transform.localPosition.z);
            }
        }
    }

	public void clickBallEventAdded(PlayerClickBall clickEvent)
	{
		if(clickEvent == null)
		{
			return;
		}

		lastClickType = clickEvent.clickType;	
	}

	public int getLastClickType()
	{
		return lastClickType;
	}

	/// <summary>
	/// Gets the fly velocity over net. at least 1m higher than  the height of the net.
	/// 
	/// </summary>
	/// <returns>The fly velocity over net.</returns>
	/// <param name="clickZ">Click z.</param>
	/// <param name="deltaZ">Pos2.z - click.z.</param>
	public static Vector3 getFlyVelOverNet(float clickZ, float heightOverNet, float deltaX, float deltaZ)
	{
		// yHigh fixes a parabola in z that is zero at clickZ and at clickZ + deltaZ and equals
		// heightOverNet at z = 0. highOverClick is the parabola's value at the midpoint, its apex.
		// The rise time comes from that value and Consts.ACCEL, and the horizontal speeds cover
		// deltaX and deltaZ in twice the rise time.
		float yHigh = heightOverNet / (clickZ * (clickZ + deltaZ));

		float xVertice = clickZ + deltaZ / 2;
		float highOverClick = yHigh * (xVertice - clickZ) * (xVertice - clickZ - deltaZ);
		float riseTime = Mathf.Sqrt(Mathf.Abs(2 * highOverClick / Consts.ACCEL));
		float flyyVel = -riseTime * Consts.ACCEL;

		float flyzVel = deltaZ / (2 * riseTime);
		float flyxVel = deltaX / (2 * riseTime);
		return new Vector3(flyxVel, flyyVel, flyzVel);
	}
	
	public static Vector3 getFlyVel(float height, float distance)
	{
		return getFlyVel(height, 0f, distance);
	}

    public static Vector3 getFlyVel(float height, float disX, float disZ)
    {
        // Uses h = g t^2 / 8 for a flight of total time t. Vertical speed is half that time times
        // gravity, and horizontal speeds cover the distances in the full time. Example: ACCEL -10
        // and height 1.25 give costTime 1 and vel.y 5, and disZ 4 then gives vel.z 4.
        float costTime = Mathf.Sqrt(height * 8 / -Consts.ACCEL);
        Vector3 vel = new Vector3{
            x = disX / costTime,
            y = costTime / 2 * -Consts.ACCEL,
            z = disZ / costTime,
        };
        return vel;
    }
}
