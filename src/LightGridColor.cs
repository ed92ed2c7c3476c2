/*
 * Changes the light grid's color in two stages: the grid's fade-out animation plays, then after
 * one second the material named by a color string is assigned and the fade-in animation plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightGridColor : MonoBehaviour {

	public GameObject 		lightGrid;
	public Material			lightGridBlue;
	public Material			lightGridGreen;
	public Material			lightGridRed;
	public Material			lightGridPurple;
	
	// Use this for initialization
	public void Start () {

	}

	// Update is called once per frame
	public void Update () {
	
	}
	
	/// <summary>
	/// Must be started with StartCoroutine; calling it directly only creates the iterator, and
	/// nothing plays.
	/// </summary>
	public IEnumerator FadeOutGridColor(string newColor) {
		lightGrid.animation.Play("FadeOutGrid");
		yield return new WaitForSeconds(1);
		FadeInGridColor(newColor);
	}
	
	private void FadeInGridColor(string newColor) {
		// Matching is case-sensitive; any other string, including "Blue" or null, falls back to
		// the blue material.
		switch (newColor) {
			case "red":
				lightGrid.renderer.material = lightGridRed;
				break;
			case "blue":
				lightGrid.renderer.material = lightGridBlue;
				break;
			case "purple":
				lightGrid.renderer.material = lightGridPurple;
				break;
			case "green":
				lightGrid.renderer.material = lightGridGreen;
				break;
			default:
				lightGrid.renderer.material = lightGridBlue;
				break;
		}
		lightGrid.animation.Play("FadeInGrid");
	}
}
