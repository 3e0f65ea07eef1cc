/*
 * Checks the English script texts from ScriptsDataController for markup errors and reports each
 * offending script Id through Debug.LogError. A debug button drawn in OnGUI runs ScriptsTestNew,
 * which checks that <b> and <i> tags pair up without overlapping or nesting the same tag, and that
 * no tag directly follows a '#' or '#.' marker. ScriptsTest is a line-based check of '>' header
 * lines.
 */
using System;
using UnityEngine;
using Google.GData.Client;
using UnityEngine.UI;

public class AutomaticTests : MonoBehaviour{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI(){
		if(GUI.Button(new Rect(30, 100, 100, 50), "ScriptsTest")){
			ScriptsTestNew();
		}
	}

	void ScriptsTestNew(){
		ScriptsDataController sdc = GoogleSheetsManager.Instance.transform.GetComponentInChildren<ScriptsDataController>();
		for(int i=0; i<sdc.DataArray.Length; i++){
			ScriptsData data = sdc.DataArray[i];

			string text = data.English.ToLower();

			// Text is lowercased first, so <B> and <I> are checked too. Each pass handles
			// whichever opening tag comes first. Example: in "<b>x<i>y</b>z</i>" startB is 0,
			// startI 4, endB 8 and endI 13, so the <i> opens inside the bold run and closes after
			// it, which logs an error.
			int startB = text.IndexOf("<b>");
			int startI = text.IndexOf("<i>");
			int nextEndI = 0;

			int endB, endI, nextStartB, nextStartI, nextEndB;

			while(startB >= 0 || startI >= 0){
				endB = startB >= 0 ? text.IndexOf("</b>", startB+3) : -1;
				nextStartB = startB >= 0 ? text.IndexOf("<b>", startB+3) : -1;
				nextEndB = nextStartB >= 0 ? text.IndexOf("</b>", nextStartB+3) : -1;
				endI = startI >= 0 ? text.IndexOf("</i>", startI+3) : -1;
				nextStartI = startI >= 0 ? text.IndexOf("<i>", startI+3) : -1;
				nextEndI = nextStartI >= 0 ? text.IndexOf("</i>", nextStartI+3) : -1;


				if(startB >= 0 && startI < 0 || (startB >= 0 && startI >= 0 && startB < startI)){
					if(endB < 0 ||
						(startI >= 0 && startI > startB && startI < endB && endI > endB) ||
						(nextStartB >= 0 && nextStartB < endB)){
						Debug.LogError("Error in script: "+data.Id);
					}
					// Only the handled tag advances, so each pass makes progress and the loop ends
					// once both searches return -1; one script can log several errors.
					startB = text.IndexOf("<b>", startB+3);
				}
				else if(startI >= 0 && startB < 0 || (startB >= 0 && startI >= 0 && startI < startB)){
					if(endI < 0 ||
						(startB >= 0 && startB > startI && startB < endI && endB > endI) ||
						(nextStartI >= 0 && nextStartI < endI)){
						Debug.LogError("Error in script: "+data.Id);
					}
					startI = text.IndexOf("<i>", startI+3);
				}
			}


			if(text.IndexOf("#.<b") >= 0 || text.IndexOf("#<b") >= 0 ||
				text.IndexOf("#.<i") >= 0 || text.IndexOf("#<i") >= 0){
				Debug.LogError("Error in script: "+data.Id);
			}
		}
	}

	void ScriptsTest(){
		ScriptsDataController sdc = GoogleSheetsManager.Instance.transform.GetComponentInChildren<ScriptsDataController>();
		for(int i=0; i<sdc.DataArray.Length; i++){
			ScriptsData data = sdc.DataArray[i];
			string[] lines = data.English.Split(new char[]{'\n'});

			int blocknr = 0;
			string content = string.Empty;

			for(int k=0; k<lines.Length; k++){
				string line = lines[k].Trim();
				if(line.StartsWith(">")){
					content = string.Empty;
					int nextBlockNr;

					// Header text after the first '#' must be an integer: ">#12" gives 12, while
					// ">abc" (no '#') logs "_>abc_" and ">#x" logs "_x_"; a parsed -1 is logged as
					// well.
					string[] args = line.Split(new char[]{'#'});
					if(args.Length >= 2){
						if(!int.TryParse(args[1], out nextBlockNr)){
							nextBlockNr = -1;
						}
					}
					else{
						nextBlockNr = -1;
					}

					if(nextBlockNr == -1){
						Debug.LogError("_"+(args.Length >= 2 ? args[1] : line)+"_");
					}
					blocknr++;
				}
				else{
					if(content != string.Empty){
						content += "\n";
					}
					content += lines[k];
				}
			}
		}
	}
}
