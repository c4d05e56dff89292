/*
 * Loads a text resource and splits it into rows on the line symbol after stripping carriage
 * returns; Awake publishes the instance.
 */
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
	public static List<string> FileCSV(string path)
	{
		List<string> rows = new List<string>();
		TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		string text = textAsset.text;
		// Removing '\r' first stops CRLF text from leaving a trailing character on every row.
		text = text.Replace("\r", string.Empty);
		string[] lines = text.Split(new char[]
		{
			GlobalDefine.Data_Line_Symbol
		});
		for (int i = 0; i < lines.Length; i++)
		{
			rows.Add(lines[i]);
		}
		return rows;
	}
}
