/*
 * Wraps a Unity Animation and records the name of the last requested clip and the time of the last
 * play or crossfade. IsPlaying compares against that recorded name, not the Animation's own state.
 */
using UnityEngine;

/// <summary>
/// 主要监不同动作之间的时间间隔
/// </summary>
public class AniProxy
{
	private Animation animation;
	private string currentAniName;
	/// <summary>
	/// Stays -1 until the first play or crossfade.
	/// </summary>
	private float lastPlayTimeStamp = -1f;
	public AniProxy(Animation animation)
	{
		this.animation = animation;
	}
	
	public AnimationState this[string name]
	{
		get
		{
			return animation[name];
		}
	}
	
	public void CrossFade(string aniName)
	{
		string oldAni = currentAniName;
		animation.CrossFade(aniName);
		currentAniName = aniName;
		
		logPlay(oldAni, aniName);
	}
	
	public void CrossFade(string aniName, float fadeLength)
	{
		string oldAni = currentAniName;
		animation.CrossFade(aniName, fadeLength);
		currentAniName = aniName;
		logPlay(oldAni, aniName);
	}
	
	public void Play(string aniName)
	{
		var oldAni = currentAniName;
		animation.Play(aniName);
		
		currentAniName = aniName;
		logPlay(oldAni, aniName);
	}
	
	/// <summary>
	/// The old and new names are passed in, but only the time is recorded.
	/// </summary>
	private void logPlay(string oldAni, string newAni)
	{
		lastPlayTimeStamp = Time.time;
	}
	
	public float getLastPlayTime()
	{
		return lastPlayTimeStamp;
	}
	
	public WrapMode wrapMode
	{
		get { return animation.wrapMode; }
		set { animation.wrapMode = value; }
	}
	
	public bool IsPlaying(string aniName)
	{
		return aniName != null && string.Compare(aniName, currentAniName) == 0;
	}
}
