// Stand-in for NGUI's UIGrid and UIScrollView: the grid puts its children in a column; scrolling is not modelled.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Sorting
	{
		ByNumber
	}

	public Sorting sorting;
	public float cellHeight = 200;

	/// <summary>Orders the children by the number in their names and stacks them downwards, cellHeight apart.</summary>
	public void Reposition()
	{
		var list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			list.Add(transform.GetChild(i));
		list.Sort((a, b) => number(a.name).CompareTo(number(b.name)));
		for (int i = 0; i < list.Count; i++)
			list[i].localPosition = new Vector3(0, -i * cellHeight, 0);
	}

	static int number(string name)
	{
		Match digits = Regex.Match(name, "[0-9]+");
		return digits.Success ? int.Parse(digits.Value) : 0;
	}
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition()
	{
	}
}
