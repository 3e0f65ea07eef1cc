/*
 * Reads the recording microphone each frame while enabled, turns the loudest recent sample into a
 * 0-to-1 meter fill, and raises a noise popup with a sound when the meter is full. Recording
 * starts on gaining focus or on switching on, and stops on losing focus. The enabled flag only
 * decides whether Update reads the clip. A cooldown in seconds, set at each start and after each
 * popup, keeps the popup from repeating.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Class for controlling mic
/// </summary>
public class MicrophoneController : MonoBehaviour
{
    public Image Volume;
    public Button MicButton;
    public Sprite MicOn;
    public Sprite MicOff;
    public Image MicBG;
    public Image ButtonBG;
    /// <summary>
    /// Shared last computed loudness. It keeps its last value while the mic is switched off.
    /// </summary>
    public static float MicLoudness;
    public AudioSource[] Sounds;

    private AudioClip clipRecord;
    private int sampleWindow = 128;
    private string device;
    private bool micEnable;
    private float multiplier;
    private float initialCooldown;
    private float toLoudCooldown;
    private float cooldown;
    private bool isInitialized;

    public static MicrophoneController Instance;

    private void Awake()
    {
        Instance = this;
        multiplier = BalanceController.Instance.VolumeMultiplier;
        initialCooldown = BalanceController.Instance.VolumeInitialCooldown;
        toLoudCooldown = BalanceController.Instance.VolumeCooldown;
        cooldown = 0;
        micEnable = false;
        isInitialized = false;
        SetState();
    }

    private void Update()
    {
        if (micEnable)
        {
            // Scales the level by 1 + m + 0.01*s*m for multiplier m and sensitivity s, so with m 1
            // and s 50 the factor is 2.5. Image.fillAmount is clamped to 0..1, so the check below
            // fires once the scaled level reaches 1.
            MicLoudness = LevelMax() * (1 + multiplier + 0.01f * BalanceController.Instance.MicrophoneSensitivity * multiplier);
            Volume.fillAmount = MicLoudness;
            if (Volume.fillAmount >= 1 && cooldown == 0)
            {
                // Play noise popup sound
                TimerController.Instance.PlaySoundNoisePopup();
                PopupController.Instance.ShowPopup("Volume_Max");
                cooldown = toLoudCooldown;
            }
        }
        else
        {
            Volume.fillAmount = 0;
        }

        if (cooldown > 0)
        {
            // Clamped so it lands on exactly 0, which the equality test above relies on.
            cooldown = Mathf.Max(cooldown - Time.deltaTime, 0);
        }
    }

    /// <summary>
    /// Start mic
    /// </summary>
    private void InitMic()
    {
        if (device == null && Microphone.devices.Length > 0)
        {
            // The first listed device is taken once and reused for later starts; with none listed,
            // the default (null) is asked for and nothing is heard.
            device = Microphone.devices[0];
        }
        clipRecord = Microphone.Start(device, true, 999, 44100);
        // Keeps the popup quiet for the initial cooldown after each start.
        cooldown = initialCooldown;
    }

    /// <summary>
    /// Stop mic
    /// </summary>
    private void StopMicrophone()
    {
        Microphone.End(device);
    }

    /// <summary>
    /// Get loudness
    /// </summary>
    private float LevelMax()
    {
        float levelMax = 0;
        float[] waveData = new float[sampleWindow];
        // Start of a window of sampleWindow samples ending just before the write position. Early
        // in the recording this is negative, and the level is 0.
        int micPosition = Microphone.GetPosition(null) - (sampleWindow + 1);
        if (micPosition < 0)
        {
            return 0;
        }
        clipRecord.GetData(waveData, micPosition);
        for (int i = 0; i < sampleWindow; ++i)
        {
            float wavePeak = waveData[i] * waveData[i];
            if (levelMax < wavePeak)
            {
                levelMax = wavePeak;
            }
        }
        // Peak power of the window times 4, so a sample of 0.5 gives 0.25 * 4 = 1, a full meter.
        return levelMax * 4;
    }

    /// <summary>
    /// Pause check
    /// <summary>
    private void OnApplicationFocus(bool focus)
    {
        if (focus && !isInitialized)
        {
            InitMic();
            isInitialized = true;
        }
        if (!focus)
        {
            StopMicrophone();
            isInitialized = false;
        }
    }

    /// <summary>
    /// Enable/Disable mic
    /// </summary>
    public void OnSwitchEnable()
    {
        micEnable = !micEnable;
        SetState();
        for (int i = 0; i < Sounds.Length; i++)
        {
            // Audio sources are disabled while listening and enabled again when switched off.
            Sounds[i].enabled = !micEnable;
        }

        if (micEnable && !isInitialized)
        {
            InitMic();
            isInitialized = true;
        }
    }

    /// <summary>
    /// Set state image
    /// </summary>
    public void SetState()
    {
        MicButton.transform.Find("Image").GetComponent<Image>().sprite = micEnable ? MicOn : MicOff;
        MicBG.color = micEnable ? Color.white : Color.gray;
        ButtonBG.color = micEnable ? Color.white : Color.gray;
    }

    /// <summary>
    /// Check if mic is on
    /// </summary>
    public bool IsMicEnable()
    {
        return micEnable;
    }

    /// <summary>
    /// Reset volume cooldown
    /// </summary>
	public void SetCooldown()
    {
        cooldown = toLoudCooldown;
    }
}
