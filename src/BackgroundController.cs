using UnityEngine;
using System;

/// <summary>
/// Shows one of the background's colour children and hides the others. The order of
/// BackgroundColors is the index a recorded puzzle stores; blue is the default.
/// </summary>
public class BackgroundController : MonoBehaviour
{
	public enum BackgroundColors { blue, dark, purple, red, green, none };

	public GameObject[] backgrounds;	/////One per colour, in BackgroundColors order; none has no entry

	private static BackgroundController _instance;

	void Awake()
	{
		_instance = this;
	}

	public static void SetBackground(string colorName)
	{
		BackgroundColors color;
		if (!Enum.TryParse(colorName, out color))
			color = BackgroundColors.blue;

		ShowBackground(color);
	}

	public static void SetBackground(int colorIndex)
	{
		BackgroundColors color = Enum.IsDefined(typeof(BackgroundColors), colorIndex) ? (BackgroundColors)colorIndex : BackgroundColors.blue;

		if (PlayerPrefs.GetString("ActiveBackground") == "N")
			ShowBackground(BackgroundColors.none);
		else
			ShowBackground(color);

		ChangeMusic.ChangeMusicTrack(color);
	}

	private static void ShowBackground(BackgroundColors color)
	{
		if (_instance == null)
			return;

		for (int i = 0; i < _instance.backgrounds.Length; i++)
		{
			_instance.backgrounds[i].SetActive(i == (int)color);
		}
	}
}
