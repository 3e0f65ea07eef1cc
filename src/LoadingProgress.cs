/*
 * Shows loading progress as an Image fill amount that starts empty; SetProgress takes a 0 to 1
 * fraction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoadingProgress : MonoBehaviour {

	public Image Progress;

	private void Awake(){
		Progress.fillAmount = 0;
	}

	public void SetProgress(float percent){
		Progress.fillAmount = percent;
	}
}
