/*
 * Singleton holding match settings that passes per-frame update calls to the assigned
 * GameController. It also fills the AI pool and restarts the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PreviewLabs;

public class GameMgr
{
	public static GameMgr Instance;
    public int tgcount;
    public GameController GameController;
    public bool over = false;
    public string garageName = "Garage";
    public int aiNum = 10;
    public int showOverRateNum = 0;
    public float lastGameTime;

    public static float HighSpeed = 100;
    public static float MiddleSpeed = 60;


    public GameMgr()
	{
		Instance = this;
	}

	public void LoadGame()
	{
        PoolW.Instance.Init(GameContext.gameContext.ais, GameMgr.Instance.aiNum);
    }
	public void RestartGame()
    {
        // Time scale is reset first, so a restart from pause runs at normal speed. LoadScene
        // completes on the next frame, so the call below runs before the reload.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        PauseViewPresenter.Instance.SetDefController();
    }

	public void GameUpdate()
	{
        GameController.GameUpdate();
    }

    public void LateUpdate()
    {
        GameController.LateUpdate();
    }

    public void GameOver()
    {

    }
}
