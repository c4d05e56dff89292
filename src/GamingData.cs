using System;
using System.Collections.Generic;
using UnityEngine;
public class GamingData : MonoBehaviour
{
	public static GamingData instance;
	private void Awake()
	{
		GamingData.instance = this;
	}
	private void Start()
	{
	}
	private void Update()
	{
	}
	public static List<string> FileCSV(string _str)
	{
		List<string> list = new List<string>();
		// Loads a text asset from Resources; the path is given without its file extension.
		TextAsset textAsset = Resources.Load(_str, typeof(TextAsset)) as TextAsset;
		string text = textAsset.text;
		// Carriage returns are stripped first so Windows line endings leave no stray character at
		// each line end.
		text = text.Replace("\r", string.Empty);
		// A trailing newline yields a final empty entry in the list.
		string[] array = text.Split(new char[]
		{
			GlobalDefine.Data_Line_Symbol
		});
		for (int i = 0; i < array.Length; i++)
		{
			list.Add(array[i]);
		}
		return list;
	}
}
