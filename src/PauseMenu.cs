/*
 * Drives the in-game pause menu and the pause button. Opening it mutes audio, sets timeScale to 0,
 * chooses buttons by Mission.isActive and shows the current money; closing reverses this.
 * Subscriptions in Awake hide the pause button during mission starts, retries, successes, water
 * falls and gas station visits, and show it again when those end. Button handlers raise static
 * events that other components handle.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public delegate void Retry();
    /// <summary>
    /// Static events raised by the menu buttons and cleared in OnDestroy.
    /// </summary>
    public static event Retry OnRetry;

    public delegate void ExitMission();
    public static event ExitMission OnExitMission;

    public delegate void Respawn();
    public static event Respawn OnRespawn;

    [Header("Buttons")]
    public GameObject pauseMenu;
    public GameObject pauseButton;
    public GameObject retryButton;
    public GameObject backToGarage;
    public GameObject exitMissionButton;
    public GameObject respawnButton;

    public LoadingScreen loadingScreen;

    public TextMeshProUGUI moneyTMP;

    /// <summary>
    /// Static, so any script can check whether the menu is open.
    /// </summary>
    public static bool isActive;

    /// <summary>
    /// Currency added for each fully watched rewarded ad.
    /// </summary>
    const int AD_REWARD_AMOUNT = 1000;

    void Awake()
    {
        DriftMission.OnMissionStart += DriftMissionStart;

        ParkourMission.OnMissionStart += ParkourMissionStart;

        DeliveryMission.OnMissionStart += DeliveryMissionStart;

        // Pause button hidden on retry, success, a fall into water and entering a gas station;
        // shown when the start countdown ends, on exit, respawn, leaving a gas station and
        // refuelling.
        Mission.OnRetryMission += HidePauseButton;
        Mission.OnMissionSuccess += MissionSuccess;
        Mission.OnMissionExit += ShowPauseButton;

        MissionStartCountdown.OnCountdownOver += ShowPauseButton;

        WaterCollision.OnFallingInWater += HidePauseButton;
        WaterCollision.OnRespawn += ShowPauseButton;

        GasStation.OnEnter += GasStationEnter;
        GasStation.OnExit += ShowPauseButton;
        GasStationUI.OnRefueled += ShowPauseButton;
    }

    /// <summary>
    /// Every handler subscribed in Awake is unsubscribed.
    /// </summary>
    void OnDestroy()
    {
        DriftMission.OnMissionStart -= DriftMissionStart;
        ParkourMission.OnMissionStart -= ParkourMissionStart;
        DeliveryMission.OnMissionStart -= DeliveryMissionStart;
        Mission.OnRetryMission -= HidePauseButton;
        Mission.OnMissionSuccess -= MissionSuccess;
        Mission.OnMissionExit -= ShowPauseButton;
        MissionStartCountdown.OnCountdownOver -= ShowPauseButton;
        WaterCollision.OnFallingInWater -= HidePauseButton;
        WaterCollision.OnRespawn -= ShowPauseButton;
        GasStation.OnEnter -= GasStationEnter;
        GasStation.OnExit -= ShowPauseButton;
        GasStationUI.OnRefueled -= ShowPauseButton;

        // Clearing the static events stops other components' handlers from staying attached after
        // this menu is gone.
        OnRetry = null;
        OnExitMission = null;
        OnRespawn = null;
    }

    public void Pause_Click()
    {
        isActive = true;

        FreezeEverything();

        SetupButtons();

        pauseMenu.SetActive(true);

        // Money is read again on every opening.
        moneyTMP.text = string.Format(Constants.CURRENCY_FORMAT, SaveSystem.Instance.GetPrimaryCurrency());
    }

    public void Retry_Click()
    {
        ExitPauseMenu();

        // The menu closes and time resumes before retry listeners run.
        OnRetry?.Invoke();
    }

    public void ExitMission_Click()
    {
        ExitPauseMenu();

        OnExitMission?.Invoke();
    }

    public void BackToGame_Click()
    {
        ExitPauseMenu();
    }

    public void ShowAd_Click()
    {
        // Uses the voluntary path, so the ad cooldown is ignored; GiveAdReward runs only after a
        // finished view.
        Ads.Instance.ShowVoluntaryRewardVideo(GiveAdReward);
    }

    public void BackToGarage_Click()
    {
        loadingScreen.LoadScene();
    }

    public void Respawn_Click()
    {
        // Respawn listeners run while timeScale and volume are still 0, before the menu closes.
        OnRespawn?.Invoke();
        ExitPauseMenu();
    }

    public void GameAd_Click()
    {
        Application.OpenURL(Constants.MAD_AIR_URL);
    }

    void SetupButtons()
    {
        pauseButton.SetActive(false);

        // During a mission the menu offers retry and exit; in free roam it offers the garage and
        // respawn.
        if (Mission.isActive)
        {
            backToGarage.SetActive(false);
            retryButton.SetActive(true);
            exitMissionButton.SetActive(true);
            respawnButton.SetActive(false);
        }
        else
        {
            backToGarage.SetActive(true);
            retryButton.SetActive(false);
            exitMissionButton.SetActive(false);
            respawnButton.SetActive(true);
        }
    }

    void ShowPauseButton()
    {
        pauseButton.SetActive(true);
    }

    void HidePauseButton()
    {
        pauseButton.SetActive(false);
    }

    void DriftMissionStart(DriftMissionStartArgs _args) => HidePauseButton();

    void ParkourMissionStart(ParkourMissionStartArgs _args) => HidePauseButton();

    void DeliveryMissionStart(DeliveryMissionStartArgs _args) => HidePauseButton();

    void MissionSuccess(int _args) => HidePauseButton();

    void GasStationEnter()
    {
        pauseButton.SetActive(false);
    }

    /// <summary>
    /// Volume 0 on AudioListener mutes all audio; timeScale 0 stops physics and scaled time.
    /// </summary>
    void FreezeEverything()
    {
        AudioListener.volume = 0;
        Time.timeScale = 0;
    }

    /// <summary>
    /// Both are set to 1, not to the values they had before pausing.
    /// </summary>
    void UnfreezeEverything()
    {
        AudioListener.volume = 1;
        Time.timeScale = 1;
    }

    void GiveAdReward()
    {
        SaveSystem.Instance.AddPrimaryCurrency(AD_REWARD_AMOUNT);
        // The label is refreshed so the new balance shows in the open menu.
        moneyTMP.text = string.Format(Constants.CURRENCY_FORMAT, SaveSystem.Instance.GetPrimaryCurrency());
    }

    void ExitPauseMenu()
    {
        isActive = false;
        pauseMenu.SetActive(false);
        pauseButton.SetActive(true);
        UnfreezeEverything();
    }
}
