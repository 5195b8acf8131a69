/*
 * Each frame shows how much of MainMenu has streamed as a rounded percent, and loads it once it
 * can.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SceneLoading : MonoBehaviour
{

	public TextMesh percentageText;

	public void Update ()
	{
		percentageText.text = Mathf.RoundToInt(100 * Application.GetStreamProgressForLevel("MainMenu")) + "%";
		if (Application.CanStreamedLevelBeLoaded("MainMenu")) {
			Application.LoadLevel("MainMenu");
		}
	}
}
