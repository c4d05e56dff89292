/*
 * Event describing one player's contact with the ball for the match event system: who touched it,
 * type and phase codes, position, velocity and partner and bonus flags. afterHandle resets every
 * field to its default so the instance can be filled again for the next contact; the Poolable
 * hooks do nothing.
 */
using UnityEngine;

/// <summary>
/// 已经不用了。
/// </summary>
public class PlayerClickBall : MatchEvent, Pools.Poolable  {
	
	public static readonly int BEGIN = 0;
	public static readonly int CONTACT = 1;
	public static readonly int END = 2;
	
	public static readonly int INVALID_TYPE = -1;
	
	/// <summary>
	/// Type codes; DIG is 10, not the next number after SETUP.
	/// </summary>
	public static readonly int SERVE = 0;
	public static readonly int RECEIVE = 1;
	public static readonly int SPIKE = 2;
	public static readonly int BLOCK = 3;
	public static readonly int SETUP = 4;
	public static readonly int DIG = 10;
	
	public int phase = CONTACT;
	
	public static string toPhaseStr(int phase) {
		if(phase == BEGIN) {
			return "BEGIN";
		} else if (phase == PlayerClickBall.CONTACT){
			return "CONTACT";
		} else if (phase == END) {
			return "END";
		} else {
			return "Unkown Phase";
		}
	}
	
	public static string toTypeStr(int type) {
		if(type == SERVE) {
			return "SERVE";
		} else if (type == RECEIVE) {
			return "RECEIVE";
		} else if (type == SPIKE) {
			return "SPIKE";
		} else if (type == BLOCK) {
			return "BLOCK";
		} else if (type == SETUP) {
			return "SETUP";
		} else if (type == DIG) {
			return "DIG";
		} else {
			return "Unkown Type";
		}
	}
	
	public Player clicker;
	public int clickType;
	public Vector3 clickPos;
	public Vector3 clickVel;
	private bool forPartner = false;
	
	public void setForPartner(bool forPartner) {
		this.forPartner = forPartner;
	}
	
	private bool isBonus = false;
	public void setIsBonus(bool bonus) {
		isBonus = bonus;
	}
	
	public bool getIsBonus() {
		return isBonus;
	}
	
	/// <summary>
	/// Setups and digs always count as aimed at the partner, receives only after
	/// setForPartner(true), all other types never.
	/// </summary>
	public bool intentForPartner() {
		if(clickType == SERVE) {
			return false;
		} else if(clickType == RECEIVE) {
			return false || forPartner;
		} else if(clickType == SPIKE) {
			return false;
		} else if(clickType == BLOCK) {
			return false;
		} else if(clickType == SETUP) {
			return true;
		} else if(clickType == DIG) {
			return true;
		}
		return false;
	}
	
	public override void addedCallBack(Match match) {
		base.addedCallBack(match);
	}
	
	/// <summary>
	/// A null player falls back to clicker; the forecast is taken at height 0 with that player's
	/// shared simulator.
	/// </summary>
	public Vector3 willFallWhere(Player player) {
		if(player == null) {
			player = clicker;
		}
		return player.forCastBallPos(0);
	}
	
	public bool fromThisTeam(Team team) {
		return clicker.team == team;
	}
	
	public override void beforeHandle() {
		base.beforeHandle();
	}
	
	public override void afterHandle() {
		base.afterHandle();
		clicker = null;
		// Restores the same defaults as the field initializers, with phase back to CONTACT.
		clickType = INVALID_TYPE;
		phase = CONTACT;
		forPartner = false;
		isBonus = false;
		clickPos = Vector3.zero;
		clickVel = Vector3.zero;
	}
	
#region Poolable
	
		public void init(bool isPooled) {
		}

		public void recycled() {
		}

#endregion
	
	public override string ToString() {
		string playerName = clicker.name;
		string thisClick = "PlayerClickBall[" + toTypeStr(clickType) + ", "
			+ toPhaseStr(phase) + "]";
		// Time.time is read when the string is built, not when the contact happened.
		return thisClick + " player:" + playerName + " time:" + Time.time;
	}
}
