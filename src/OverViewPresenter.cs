/*
 * Runs the result screen after a run ends. ShowPanel stores the OverArgs, fills the score rows,
 * hides the in-game panels and enables Update. After two seconds, Update calls Show, which freezes
 * time, shows the crashed image and credits the coins. The cancel button, or tangkuangAni's
 * callback, then passes ShowOver to AppManager.GameOver to reveal the final image and the optional
 * rate prompt. ShowOverTime skips the wait and runs Show and ShowOver together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OverViewPresenter : PanelBase<OverViewPresenter> {

    public Button btnCancel;
    public Button btnFree;
    public Button btnRank;
    public Button btnMenu;
    public Button btnRestart;
    public Button btnLevel;
    public Button btnRate;
    public Button btnShare;

    public Image imgCrashed;
    public Image imgOver;
    public Image imgBroken;

    public Text txtScore;
    public Text txtScoreCoins;

    public Text txtErrorRoadTime;
    public Text txtErrorRoadCoins;

    public Text txtDistance;
    public Text txtDistanceCoins;

    public Text txtMiss;
    public Text txtMissCoins;

    public Text txtHighSpeedTime;
    public Text txtHighSpeedCoins;

    public Text txtTotalCoins;

    public TangkuangAni tangkuangAni;

    public GameObject rate;

    private OverArgs overArgs;

    /// <summary>
    /// Seconds since ShowPanel. Update hands off to Show when this reaches 2.
    /// </summary>
    private float timer;

    protected override void Awake() {
        base.Awake();
        RegisterBtn(btnCancel, OnBtnCancelClick);
        RegisterBtn(btnFree, OnBtnFreeClick);
        RegisterBtn(btnMenu, OnBtnMenuClick);
        RegisterBtn(btnRestart, OnBtnRestartClick);
        tangkuangAni.action = HideCancel;
        // Update stays off until ShowPanel enables it, so the countdown begins only after a run
        // ends.
        enabled = false ;
    }

    private void OnBtnMenuClick() {
        SceneManager.LoadScene(GameMgr.Instance.garageName);

    }

    private void OnBtnRestartClick() {
        GameMgr.Instance.RestartGame();
    }

    private void OnBtnCancelClick() {
        tangkuangAni.enabled = false ;
        AppManager.GameOver(ShowOver);
    }

    /// <summary>
    /// Invoked through tangkuangAni.action. It ends the screen exactly as the cancel button does.
    /// </summary>
    private void HideCancel() {
        tangkuangAni.enabled = false;
        AppManager.GameOver(ShowOver);
    }

    private void OnBtnFreeClick() {
        GameContext.gameContext.WatchVedio(AdGetType.GetLifeInGame, null, null);
    }

    /// <summary>
    /// Time.deltaTime follows timeScale, so the wait counts game time. Show disables this
    /// component, which means it fires only once per ShowPanel.
    /// </summary>
    private void Update() {
        timer += Time.deltaTime;
        if (timer>=2) {
            Show();
        }
    }

    public void HidePanel() {
        UIGameObject.SetActive(false);
    }

    public void ShowPanel(OverArgs oa) {
        overArgs = oa;

        UpdateOverInfo();

        UIGameObject.SetActive(true);
        PanelBase<GameInfoViewPresenter>.Instance.HidePanel();
        PanelBase<GameViewPresenter>.Instance.HidePanel();

        enabled = true;
        timer = 0;
    }

    /// <summary>
    /// Without a countdown: inside the GameOver callback it freezes time, fills the rows, then runs
    /// Show and ShowOver in turn, so the coins and the final image come at once.
    /// </summary>
    public void ShowOverTime(OverArgs oa) {
        overArgs = oa;

        AppManager.GameOver(() => {
            Time.timeScale = 0 ;
            UpdateOverInfo();

            UIGameObject.SetActive(true);
            PanelBase<GameInfoViewPresenter>.Instance.HidePanel();
            PanelBase<GameViewPresenter>.Instance.HidePanel();
            Show();
            ShowOver();
        });
    }

    private void Show() {
        enabled = false ; 
        Time.timeScale = 0 ;
        imgCrashed.gameObject.SetActive(true);
        // Coins are credited here, so each call to Show adds overArgs.totalCoins again. ShowPanel
        // and ShowOverTime each lead to exactly one call.
        PlayerManager.Instance.AddCoins(overArgs.totalCoins);

        // Finishing on the Hollywood map sets all three champion flags. Each flag is written only
        // while it is still false.
        if((MapType)MapManager.Instance.currentMap.Id == MapType.Hollywood) {

            if (!Player.B_The_Champion_Bronze) {
                Player.B_The_Champion_Bronze = true;
            }

            if (!Player.B_The_Champion_Bronze2) {
                Player.B_The_Champion_Bronze2 = true;
            }
            if (!Player.B_The_Champion_Bronze3) {
                Player.B_The_Champion_Bronze3 = true;
            }
        }

    }

    private void ShowOver() {
        imgCrashed.gameObject.SetActive(false);
        imgOver.gameObject.SetActive(true);
        // The rate prompt is spawned only when the caller asked for it through overArgs.showRate.
        if (overArgs.showRate) {
            CreateGameObject(rate);
        }

    }

    private void UpdateOverInfo() {
        txtScore.text = overArgs.score.ToString();
        txtScoreCoins.text = overArgs.scoreCoins.ToString();

        // One decimal place: a distance of 12.34 displays as 12.3.
        txtDistance.text = overArgs.distance.ToString("0.0");
        txtDistanceCoins.text = overArgs.distanceCoins.ToString();

        txtMiss.text = overArgs.miss.ToString();
        txtMissCoins.text = overArgs.missCoins.ToString();

        txtHighSpeedTime.text = overArgs.highSpeedTime.ToString("0.0");
        txtHighSpeedCoins.text = overArgs.highSppedTimeCoins.ToString();
        // Only mode Two shows the error-road row. Other modes hide that row and move the total
        // row's parent to the hidden row's parent position, which closes the gap.
        if (overArgs.modeType == ModeType.Two) {
            txtErrorRoadTime.transform.parent.gameObject.SetActive(true);
            txtErrorRoadTime.text = overArgs.errorRoadTime.ToString("0.0");
            txtErrorRoadCoins.text = overArgs.errorRoadTimeCoins.ToString();
        } else {
            txtErrorRoadTime.transform.parent.gameObject.SetActive(false);
            txtTotalCoins.transform.parent.position = txtErrorRoadTime.transform.parent.position;
        }

        txtTotalCoins.text = overArgs.totalCoins.ToString();


    }

    /// <summary>
    /// Spawns g under the panel root and resets its local position, rotation and scale, so the
    /// prefab sits at the root's origin at its authored size.
    /// </summary>
    private GameObject CreateGameObject(GameObject g) {
        GameObject go = Instantiate(g, UIGameObject.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;
        return go;
    }
}
