/*
 * Runs the lockpicking mini-game. Each button press resolves the flap for the current stage, a
 * success moves the lockpick to the next stage, and five successes show a success popup and
 * restart with new flap sizes. A miss counts against GameMaxFail, returns to the first stage and
 * restarts every flap's motion; reaching the limit shows a fail popup and clears the count. Input
 * stays locked from the press until the flap's callback runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LockpickingGame : MonoBehaviour {

	public static LockpickingGame Instance;

	public List<Flap> Flaps = new List<Flap>();
	public GameObject TopLine;
	public GameObject MiddleLine;
	public GameObject BottomLine;

	public GameObject Lockpick;

	public Text AttemptsLeft;

	public enum GameState{
		Stage1 = 0,
		Stage2 = 1,
		Stage3 = 2,
		Stage4 = 3,
		Stage5 = 4,
		Victory = 5
	}

	private GameState currentState;

	private bool inputEnable;

	private int failCount = 0;

	void Awake () {
		Instance = this;
		SetState(GameState.Stage1);
		failCount = 0;
		AttemptsLeft.text = ""+(BalanceController.Instance.GameMaxFail - failCount);
	}

	private void Start(){
		RestartGame();
		inputEnable = true;
	}

	public void OnButtonPressed(){
		if(inputEnable){
			if(currentState == GameState.Victory){
				RestartGame();
				return;
			}

			inputEnable = false;
			// Stages 1 to 5 map to indices 0 to 4, so Flaps needs at least five entries. A success
			// is applied before Resolve returns, and a miss only after the flap's delayed
			// callback.
			Flaps[(int)currentState].Resolve(delegate(bool victory){
				if(victory){
					SetState(currentState + 1);
				}else{
					failCount ++;
					if(failCount >= BalanceController.Instance.GameMaxFail){
						PopupController.Instance.ShowPopup("Lockpick_Fail", 50);
						failCount = 0;
					}

					ResetGame();
				}
				inputEnable = true;
			});
		}
	}

	private void SetState(GameState state){
		currentState = state;
		SetLockpickPosition();

		// Victory is only momentary: RestartGame sets Stage1 again right after the popup, so
		// currentState leaves this call as Stage1.
		if(state == GameState.Victory){
			PopupController.Instance.ShowPopup("Lockpick_Success", 50);
			RestartGame();
		}
	}

	private void SetLockpickPosition(){
		switch(currentState){
		case GameState.Stage1:
			Lockpick.GetComponent<RectTransform>().localPosition = Lockpick.GetComponent<RectTransform>().localPosition.GetWithX(-630);
			break;
		case GameState.Stage2:
			Lockpick.GetComponent<RectTransform>().localPosition = Lockpick.GetComponent<RectTransform>().localPosition.GetWithX(-558);
			break;
		case GameState.Stage3:
			Lockpick.GetComponent<RectTransform>().localPosition = Lockpick.GetComponent<RectTransform>().localPosition.GetWithX(-488);
			break;
		case GameState.Stage4:
			Lockpick.GetComponent<RectTransform>().localPosition = Lockpick.GetComponent<RectTransform>().localPosition.GetWithX(-415);
			break;
		case GameState.Stage5:
		case GameState.Victory:
			Lockpick.GetComponent<RectTransform>().localPosition = Lockpick.GetComponent<RectTransform>().localPosition.GetWithX(-344);
			break;
		}
	}

	private void RestartGame(){
		float topY = TopLine.GetComponent<RectTransform>().localPosition.y;
		float midY = MiddleLine.GetComponent<RectTransform>().localPosition.y;
		float bottomY = BottomLine.GetComponent<RectTransform>().localPosition.y;

		for(int i=0; i<Flaps.Count; i++){
			Flaps[i].Init(bottomY, topY, midY);
		}

		SetState(GameState.Stage1);
		failCount = 0;
		AttemptsLeft.text = ""+(BalanceController.Instance.GameMaxFail - failCount);
	}

	/// <summary>
	/// Unlike RestartGame, this keeps the flap sizes, speeds and the fail count, so the label shows
	/// the remaining tries: with GameMaxFail 3, one miss shows 2.
	/// </summary>
	private void ResetGame(){
		for(int i=0; i<Flaps.Count; i++){
			Flaps[i].Lost();
		}
		SetState(GameState.Stage1);
		AttemptsLeft.text = ""+(BalanceController.Instance.GameMaxFail - failCount);
	}
}
