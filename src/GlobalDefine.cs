/*
 * Holds the separator characters that data rows are split on, a screen scale relative to an 800 by
 * 480 layout, and a device tier set from memory size and screen width.
 */
using UnityEngine;
public class GlobalDefine
{
	public static char Data_Little_Symbol = ',';
	public static char Data_Middle_Symbol = ';';
	public static char Data_Large_Symbol = '|';
	public static char Data_Line_Symbol = '\n';
	public static int PhoneLevel = 0;
	public static Vector2 screenScale = Vector2.zero;
	public static void init()
	{
		// A non-zero scale means init already ran, so later calls keep the first result.
		if (GlobalDefine.screenScale != Vector2.zero)
		{
			return;
		}
		GlobalDefine.screenScale.x = Screen.width / 800f;
		GlobalDefine.screenScale.y = Screen.height / 480f;
	}
	public static void property()
	{
		// Tiers run from 2 down to -1. For example, 1024 MB of memory and a 900 px width fail the
		// first test and give 1.
		if (SystemInfo.systemMemorySize >= 1000 && Screen.width >= 1024)
		{
			GlobalDefine.PhoneLevel = 2;
		}
		else
		{
			if (SystemInfo.systemMemorySize >= 1000 && Screen.width >= 845)
			{
				GlobalDefine.PhoneLevel = 1;
			}
			else
			{
				if (SystemInfo.systemMemorySize >= 512 && Screen.width >= 800)
				{
					GlobalDefine.PhoneLevel = 0;
				}
				else
				{
					GlobalDefine.PhoneLevel = -1;
				}
			}
		}
	}
}
