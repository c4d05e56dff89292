/*
 * A MonoBehaviour exposing a public elementObj reference; its Awake, Start and Update are empty.
 */
using UnityEngine;

public class StoreCT : MonoBehaviour
{
	public GameObject elementObj;

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
