/*
 * Drives one pin of the lockpicking mini-game: a UI column built from six child Images that slides
 * up and down between two limits until Resolve checks whether it sits near the middle line.
 * LockpickingGame calls Init with the line positions, which sizes the pieces randomly and starts
 * the motion. Update then bounces the column at a random speed, and Resolve either freezes it in
 * WinColor or flashes FailColor before resetting it. Awake copies tuning values from
 * BalanceController, replacing the field initializers below.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Flap : MonoBehaviour {

	public Color WinColor;
	public Color FailColor;

	private Image TopImage;
	private Image BottomImage;
	private Image BottomTopImage;
	private Image BottomBottomImage;
	private Image TopBottomImage;
	private Image TopTopImage;

	private bool animActive;

	private float maxY;
	private float minY;
	private float midY;

	private float maxPosition;
	private float minPosition;
	
	private float speed;
	float winOffset = 4;
	float maxFillPercent = 0.8f;
	float minFillPercent = 0.4f;
	float maxSpeed = 70;
	float minSpeed = 40;
	float distanceBetween = 1;

	bool moveUp = true;

	/// <summary>
	/// The child objects must be named Top, Bottom, TopTop, BottomTop, TopBottom and BottomBottom,
	/// and each must carry an Image.
	/// </summary>
	private void Awake(){
		TopImage = transform.Find("Top").GetComponent<Image>();
		BottomImage = transform.Find("Bottom").GetComponent<Image>();
		TopTopImage = transform.Find("TopTop").GetComponent<Image>();
		BottomTopImage = transform.Find("BottomTop").GetComponent<Image>();
		TopBottomImage = transform.Find("TopBottom").GetComponent<Image>();
		BottomBottomImage = transform.Find("BottomBottom").GetComponent<Image>();

		winOffset = BalanceController.Instance.GameWinOffset;
		maxFillPercent = BalanceController.Instance.GameMaxFillPercent;
		minFillPercent = BalanceController.Instance.GameMinFillPercent;
		maxSpeed = BalanceController.Instance.GameMaxSpeed;
		minSpeed = BalanceController.Instance.GameMinSpeed;
		distanceBetween = BalanceController.Instance.GameDistanceBetweenParts;
	}

	/// <summary>
	/// Bounces between minPosition and maxPosition at speed units per second, clamping at each end
	/// and flipping direction. At speed 50 and 0.02 s per frame the column moves 1 unit a frame.
	/// </summary>
	private void Update(){
		if(animActive){
			float position = GetPosition();
			if(moveUp){
				position += Time.deltaTime * speed;
				if(position >= maxPosition){
					position = maxPosition;
					moveUp = false;
				}
			}
			else{
				position -= Time.deltaTime * speed;
				if(position <= minPosition){
					position = minPosition;
					moveUp = true;
				}
			}
			SetPosition(position);
		}
	}

	/// <summary>
	/// Wins when the current y is within winOffset of midY, inclusive: with midY 0 and winOffset 4,
	/// y 3.5 or -4 wins and y 5 fails. A win calls onFinish(true) before Resolve returns. A fail
	/// stops the motion at once, and Lost and onFinish(false) are handed to Scheduler.AddTask with
	/// 0.3f instead of running here.
	/// </summary>
	public void Resolve(SuccessDelegate onFinish){
		float currentPosition = GetPosition();

		if(Mathf.Abs(currentPosition - midY) <= winOffset){
			Victory();

			if(onFinish != null){
				onFinish(true);
			}
		}
		else{
			SetColor(FailColor);
			animActive = false;

			Scheduler.Instance.AddTask(0.3f, delegate(){
				Lost();

				if(onFinish != null){
					onFinish(false);
				}
			});
		}
	}

	public void Victory(){
		SetColor(WinColor);
		animActive = false;
	}

	/// <summary>
	/// Restores white and restarts the motion from wherever the column stopped; the sizes and speed
	/// stay as they were.
	/// </summary>
	public void Lost(){
		SetColor(Color.white);
		animActive = true;
	}

	public void SetAnimEnable(bool enable){
		animActive = enable;
	}

	public void Init(float minY, float maxY, float midY){
		this.minY = minY;
		this.maxY = maxY;
		this.midY = midY;

		RandomSize();
	}

	/// <summary>
	/// Each half takes a random fraction of its gap to midY, is raised to one unit above its two
	/// end caps if too small, and the middle Image takes the rest. Example with maxY 200, midY 0,
	/// fraction 0.5, both top caps 20 tall and distanceBetween 1: topSize is 100 and the middle
	/// height 60. The caps and middle are centred at 11, 51 and 91, so the top half spans 1 to 101
	/// above the pivot.
	/// </summary>
	private void RandomSize(){
		float topFillPercent = UnityEngine.Random.Range(minFillPercent, maxFillPercent);
		float bottomFillPercent = UnityEngine.Random.Range(minFillPercent, maxFillPercent);
		float topSize = Mathf.Abs(maxY - midY) * topFillPercent;
        float bottomSize = Mathf.Abs(minY - midY) * bottomFillPercent;

		float topTopHeight = TopTopImage.GetComponent<RectTransform>().sizeDelta.y;
        float topBottomHeight = TopBottomImage.GetComponent<RectTransform>().sizeDelta.y;
        float bottomTopHeight = BottomTopImage.GetComponent<RectTransform>().sizeDelta.y;
        float bottomBottomHeight = BottomBottomImage.GetComponent<RectTransform>().sizeDelta.y;

        float minimumTop = topTopHeight + topBottomHeight;
        float minimumBottom = bottomTopHeight + bottomBottomHeight;

        if(topSize <= minimumTop){
            topSize = minimumTop + 1;
        }
        if(bottomSize <= minimumBottom){
            bottomSize = minimumBottom + 1;
        }

        float middleTopHeight = topSize - minimumTop;
        float middleBottomHeight = bottomSize - minimumBottom;

        TopImage.GetComponent<RectTransform>().sizeDelta = new Vector2(TopImage.GetComponent<RectTransform>().sizeDelta.x, middleTopHeight);
        BottomImage.GetComponent<RectTransform>().sizeDelta = new Vector2(BottomImage.GetComponent<RectTransform>().sizeDelta.x, middleBottomHeight);

        float currentPosition = topBottomHeight/2.0f + distanceBetween;

        TopBottomImage.GetComponent<RectTransform>().localPosition = TopBottomImage.GetComponent<RectTransform>().localPosition.GetWithY(currentPosition);
        currentPosition += topBottomHeight/2.0f + middleTopHeight/2.0f;
        TopImage.GetComponent<RectTransform>().localPosition = TopImage.GetComponent<RectTransform>().localPosition.GetWithY(currentPosition);
        currentPosition += middleTopHeight/2.0f + topTopHeight/2.0f;
        TopTopImage.GetComponent<RectTransform>().localPosition = TopTopImage.GetComponent<RectTransform>().localPosition.GetWithY(currentPosition);

        currentPosition = -bottomTopHeight/2.0f - distanceBetween;

        BottomTopImage.GetComponent<RectTransform>().localPosition = BottomTopImage.GetComponent<RectTransform>().localPosition.GetWithY(currentPosition);
        currentPosition -= middleBottomHeight/2.0f + bottomTopHeight/2.0f;
        BottomImage.GetComponent<RectTransform>().localPosition = BottomImage.GetComponent<RectTransform>().localPosition.GetWithY(currentPosition);
        currentPosition -= bottomBottomHeight/2.0f + middleBottomHeight/2.0f;
        BottomBottomImage.GetComponent<RectTransform>().localPosition = BottomBottomImage.GetComponent<RectTransform>().localPosition.GetWithY(currentPosition);

		// The limits keep the whole column inside the lines: in the example above maxPosition is
		// 200 - 100 - 1 = 99, which puts the top half's upper edge at 200.
		maxPosition = maxY - topSize - distanceBetween;
		minPosition = minY + bottomSize + distanceBetween;

		// Every Init starts the column at its lowest point, moving up.
		GetComponent<RectTransform>().localPosition = GetComponent<RectTransform>().localPosition.GetWithY(minPosition);

		speed = UnityEngine.Random.Range(minSpeed, maxSpeed);

		SetColor(Color.white);
		moveUp = true;
		animActive = true;
	}

	private float GetPosition(){
		return GetComponent<RectTransform>().localPosition.y;
	}

	private void SetPosition(float position){
		GetComponent<RectTransform>().localPosition = GetComponent<RectTransform>().localPosition.GetWithY(position);
	}

	private void SetColor(Color color){
		TopImage.color = color;
		BottomImage.color = color;
		TopTopImage.color = color;
		TopBottomImage.color = color;
		BottomTopImage.color = color;
		BottomBottomImage.color = color;
	}

}
