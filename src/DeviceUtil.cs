public class DeviceUtil
{
	/// <summary>
	/// The screen's width factor against the 800 by 480 design: 1 at 5:3, above 1 on wider screens.
	/// </summary>
	public static float adjustScaleX
	{
		get
		{
			GlobalDefine.init();
			return GlobalDefine.screenScale.x / GlobalDefine.screenScale.y;
		}
	}
}
