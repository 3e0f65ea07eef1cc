/*
 * Runs the scavenge countdown behind one button. OnButton moves the state from Start to Pause, and
 * then back and forth between Resume and Pause. Time accrues only while the state is Pause, and it
 * fills the Clock image as it runs. When the configured seconds have passed, EndCounting sets a
 * microphone cooldown, resets the state to Start, plays the end sound and shows a randomly drawn
 * award popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour
{
    public AudioClip ButtonClick;
    public AudioClip EndOfTime;
    public AudioClip NoisePopup;
    public Image Clock;
    public Text ButtonText;
    public AudioSource ClockSound;
    public Text StopText;

    private float fullTime;
    private float actualTime;
    private State state;
    public static TimerController Instance;

    private List<int> allAwards;

    /// <summary>
    /// Weights for award numbers 1 to 31 in order. Start expands them into a list of 100 entries,
    /// so award 1 comes up 10 times in 100 and each of awards 16 to 31 once in 100.
    /// </summary>
    private int[] awardPossibilities = 
    {
        10, 10, 10, 10, 
        5, 5, 5, 5, 5,
        4, 4, 4,
        3,
        2, 2,
        1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1
    };

    private int counter = 1;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        allAwards = new List<int>();
        for (int i = 0; i < awardPossibilities.Length; i++)
        {
            for (int j = 0; j < awardPossibilities[i]; j++)
            {
                allAwards.Add(i + 1);
            }
        }

        fullTime = BalanceController.Instance.TimerSeconds;
        ChangeState(State.Start);
    }

	void Update()
    {
        if (state == State.Pause)
        {
            actualTime += Time.deltaTime;
            // The fill is clamped to 1; for example, 45 of 60 seconds gives 0.75.
            Clock.fillAmount = Mathf.Min(1, actualTime / fullTime);
            if (actualTime >= fullTime)
            {
                EndCounting();
            }
        }
    }

    public void OnButton()
    {
        PlaySoundClick();

        switch (state)
        {
            case State.Start: ChangeState(State.Pause); break;
            case State.Pause: ChangeState(State.Resume); break;
            case State.Resume: ChangeState(State.Pause); break;
        }
    }

	public void EndCounting()
    {
        // Does nothing when no time has run, so a call on an idle timer shows no award.
        if (actualTime > 0)
        {
            MicrophoneController.Instance.SetCooldown();
            ChangeState(State.Start);
            PlaySoundEndTime();
            actualTime = 0;

            // random award
            int actualAwardsIndex = Mathf.Min(Random.Range(0, allAwards.Count), allAwards.Count - 1);
            int actualAwards = allAwards[actualAwardsIndex];
            // The key is 'Award_' followed by the number, for example 'Award_13'.
            PopupController.Instance.ShowPopup("Award_" + actualAwards, 35);
            counter++;
        }
    }

    void PlaySoundClick()
    {
        // The click is silent while the microphone is enabled, and plays quietly at 0.1 volume
        // otherwise.
        if (!MicrophoneController.Instance.IsMicEnable())
        {
            GetComponent<AudioSource>().volume = 0.1f;
            GetComponent<AudioSource>().PlayOneShot(ButtonClick);
        }
    }

    void PlaySoundEndTime()
    {
        // The volume is set on the shared source before each one-shot, so a quiet click never
        // lowers this sound.
        GetComponent<AudioSource>().volume = 1.0f;
        GetComponent<AudioSource>().PlayOneShot(EndOfTime);
    }

    public void PlaySoundNoisePopup()
    {
        GetComponent<AudioSource>().volume = 1.0f;
        GetComponent<AudioSource>().PlayOneShot(NoisePopup);
    }

    public void OpenAboutScavenge()
    {
        ScriptsController.Instance.OpenScriptPage(9998);
    }

    void ChangeState(State s)
    {
        state = s;
        ButtonText.transform.GetComponent<LanguageItem>().TextId = 
            (s == State.Start) ? "Scavenge_Start" :
            (s == State.Pause) ? "Scavenge_Pause" : "Scavenge_Resume";
        LanguageManager.Instance.RefreshLanguageItem(ButtonText.transform.GetComponent<LanguageItem>());
        // The ticking sound runs only while counting, the stop text shows unless the timer is
        // idle, and the clock empties on reset.
        ClockSound.gameObject.SetActive(state == State.Pause);
        StopText.gameObject.SetActive(state != State.Start);
        if (state == State.Start)
        {
            Clock.fillAmount = 0;
        }
    }
}
