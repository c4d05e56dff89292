using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One side of the match: its two players, its score and rounds, and the touches of its current
/// possession, which Match records.
/// </summary>
public class Team : MonoBehaviour {
	public Player player1;
	public Player player2;

	private int score;
	private int round;
	/// <summary>
	/// Types of this possession's touches, in order; getClickType(1) is the first.
	/// </summary>
	private List<int> clickTypes = new List<int>();
	/// <summary>
	/// Possessions begun by this team: a touch with no earlier touch in the possession starts one.
	/// </summary>
	private int raCount;
	private Dictionary<string, object> cache = new Dictionary<string, object>();

	/// <summary>
	/// The facing toward the net for a player on that half (+1 faces -z, -1 faces +z).
	/// </summary>
	public static Quaternion getFaceTo(int whichPartGround) {
		return Quaternion.LookRotation(new Vector3(0, 0, -whichPartGround));
	}

	public Player getFriendPlayer(Player player) {
		if(player == player1) {
			return player2;
		}
		return player1;
	}

	/// <summary>
	/// The player now in that role, or null when neither is.
	/// </summary>
	public Player getPlayer(Player.PlayerRole role) {
		if(player1.getPlayerRole() == role) {
			return player1;
		}
		if(player2.getPlayerRole() == role) {
			return player2;
		}
		return null;
	}

	public Match getMatch() {
		return player1.getMatch();
	}

	public int getWhichPartGround() {
		return player1.getWhichPartGround();
	}

	public int getScore() {
		return score;
	}

	public void setScore(int score) {
		this.score = score;
	}

	public int getRound() {
		return round;
	}

	public void setRound(int round) {
		this.round = round;
	}

	/// <summary>
	/// Touches in the current possession: 0 before the first.
	/// </summary>
	public int getClickCount() {
		return clickTypes.Count;
	}

	/// <summary>
	/// The type of the index-th touch of the possession, counted from 1.
	/// </summary>
	public int getClickType(int index) {
		return clickTypes[index - 1];
	}

	public int getRACount() {
		return raCount;
	}

	public void addClick(int clickType) {
		if(clickTypes.Count == 0) {
			raCount++;
		}
		clickTypes.Add(clickType);
	}

	/// <summary>
	/// Ends the possession: the other team touched, or a new rally begins.
	/// </summary>
	public void clearClick() {
		clickTypes.Clear();
	}

	public void addCacheValue(string key, object value) {
		cache[key] = value;
	}

	/// <summary>
	/// The value last stored under key, or null.
	/// </summary>
	public object getCacheValue(string key) {
		object value;
		cache.TryGetValue(key, out value);
		return value;
	}
}
