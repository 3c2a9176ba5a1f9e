/*
 * Turns every linked object on or off whenever this one is enabled or disabled, skipping null
 * entries.
 */
using UnityEngine;


public class LinkedGameObject : MonoBehaviour 
{
	public GameObject[] linked;

	private void OnEnable()
	{
		foreach(GameObject g in linked)
		{
			if (g != null)
			{
				g.SetActive(true);
			}
		}
	}

	private void OnDisable()
	{
		foreach(GameObject g in linked)
		{
			if (g != null)
			{
				g.SetActive(false);
			}
		}
	}
}
