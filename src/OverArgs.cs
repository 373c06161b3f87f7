/// <summary>
/// Holds a finished run's results and converts each one to coins in the constructor. Score gives
/// score/200 with integer division, distance gives distance times 50, miss gives miss times 10, and
/// errorRoadTime gives errorRoadTime times 2.5, with float products truncated. highSpeedTime is
/// cast to int before the times 5, so 3.9 s gives 15. totalCoins is the sum of the five, and the
/// show flags are left false here.
/// </summary>
public class OverArgs {
    public ModeType modeType { get; private set; }
    public int score { get; private set; }
    public int scoreCoins { get; private set; }
    public float distance { get; private set; }
    public int distanceCoins { get; private set; }
    public int miss { get; private set; }
    public int missCoins { get; private set; }
    public float highSpeedTime { get; private set; }
    public int highSppedTimeCoins { get; private set; }
    public float errorRoadTime { get; private set; }
    public int errorRoadTimeCoins { get; private set; }
    public int totalCoins { get; private set; }

    public bool showRate;
    public bool showCar3;
    public bool showCar7;

    public OverArgs(ModeType modeType,int score, float distance, int miss, float highSpeedTime, float errorRoadTime) {
        this.modeType = modeType;

        this.score = score;
        this.distance = distance;
        this.miss = miss;
        this.highSpeedTime = highSpeedTime;
        this.errorRoadTime = errorRoadTime;

        scoreCoins = score / 200;
        distanceCoins = (int)(distance * 50);
        missCoins = miss * 10;
        highSppedTimeCoins = (int)highSpeedTime * 5;
        errorRoadTimeCoins = (int)(errorRoadTime * 2.5f);
        totalCoins = scoreCoins + distanceCoins + missCoins + highSppedTimeCoins + errorRoadTimeCoins;
    }
}
