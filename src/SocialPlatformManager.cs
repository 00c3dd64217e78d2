/*
 * Wraps Unity's Social API for one leaderboard and a set of achievements. A single persistent
 * instance signs in the local user at start. Game code then reports scores and achievement
 * progress and opens the platform's built-in screens. Every report goes through
 * ReportLeaderBoardScore or ReportAchievementProgress, whose callbacks only log the outcome.
 */
using UnityEngine;
using System.Text;

public class SocialPlatformManager : MonoBehaviour {

    public const string BEST_SCORE_LEADER_BOARD = "YOUR_BEST_SCORE_LEADERBOARD_ID";
    // 컨티뉴 10达.
    public const string ACHIEVEMENT_WAVE10_CLEAR = "YOUR_WAVE10_ACHIEVEMENT_ID";
    // 컨티뉴 20达.
    public const string ACHIEVEMENT_WAVE20_CLEAR = "YOUR_WAVE20_ACHIEVEMENT_ID";
    // 컨티뉴 30达.
    public const string ACHIEVEMENT_WAVE30_CLEAR = "YOUR_WAVE30_ACHIEVEMENT_ID";
    // 컨티뉴 40达.
    public const string ACHIEVEMENT_WAVE40_CLEAR = "YOUR_WAVE40_ACHIEVEMENT_ID";
    // 피닉스 무기 획득.
    public const string ACHIEVEMENT_LEGENDARYWEAPON = "YOUR_LEGENDARY_WEAPON_ACHIEVEMENT_ID";

    private static SocialPlatformManager sInstance = null;
    public static SocialPlatformManager Instance
    {
        get
        {
            return sInstance;
        }
        private set
        {

        }
    }


    StringBuilder sb = new StringBuilder();

    void Awake()
    {
        // Keeps the first instance across scenes; a later copy destroys itself and returns before
        // any further setup.
        if( sInstance == null)
        {
            sInstance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }

	// Use this for initialization
	void Start () {
        // Starts asynchronous sign-in; HandleAuthenticated only logs the result, so nothing waits
        // on it.
        Social.localUser.Authenticate(HandleAuthenticated);
	}
	
    static void HandleGPGSLoggedOut(bool success)
    {
        if(success)
        {
            Debug.Log("GPGS Login yesyes");
        }
        else
        {
            Debug.Log("GPGS Login nonono");
        }
    }

    void HandleAuthenticated(bool success)
    {
        if(success)
        {
            Debug.Log("**** Handle Authenticated Success" + success);
        }
        else
        {
            Debug.Log("**** Handle Authenticated FAILED" + success);
        }
    }


    // 목표치 업데이트
    #region Score/LeaderBoard
    public void ScoreReport(int score)
    {
        // Reports the raw integer score to the best-score leaderboard.
        ReportLeaderBoardScore(BEST_SCORE_LEADER_BOARD, score);
    }
       
    
    public void LeaderBoardReport(float score, int demical=0)
    {
        // Scales by 10^demical and rounds with Math.Round's default to-even rule: 3.25 with
        // demical 1 gives 32.5, reported as 32.
        long scaled = (long)System.Math.Round(score * System.Math.Pow(10, demical));
        ReportLeaderBoardScore(BEST_SCORE_LEADER_BOARD, scaled);
    }
    public void LeaderBoardReport(int score, int demical = 0)
    {
        // The integer overload multiplies instead: 42 with demical 2 reports 4200, while a
        // negative demical truncates the factor to 0 and reports 0.
        ReportLeaderBoardScore(BEST_SCORE_LEADER_BOARD, score * (long)System.Math.Pow(10, demical));
    }
    static void HandleLeaderBoardReported(bool success)
    {
        if (success)
        {
            Debug.Log("****GoogleplayService Leaderboard Report Success****");

        }
        else
        {
            Debug.Log("****GoogleplayService Leaderboard Report Failed****");
        }
    }
    void HandleProgressReported(bool success)
    {

    }
    static void HandleScoreReported(bool success)
    {

    }

    public void ReportLeaderBoardScore(string leaderboardID, long score)
    {
        Social.ReportScore(score, leaderboardID, HandleLeaderBoardReported);
    }
    #endregion

    #region Achievements

    
    public void GetLegendaryWeapon()
    {
        // Progress 100 marks the achievement as fully complete.
        ReportAchievementProgress(ACHIEVEMENT_LEGENDARYWEAPON, 100);
    }

    public void WaveClearAchievementCheck(int num)
    {
        // Only wave counts 10, 20, 30 and 40 map to an achievement; any other number gives null
        // and nothing is reported.
        string id = num == 10 ? ACHIEVEMENT_WAVE10_CLEAR : num == 20 ? ACHIEVEMENT_WAVE20_CLEAR
            : num == 30 ? ACHIEVEMENT_WAVE30_CLEAR : num == 40 ? ACHIEVEMENT_WAVE40_CLEAR : null;
        if (id != null)
            ReportAchievementProgress(id, 100);
    }
    public void ReportAchievementProgress(string achievementId, double progress)
    {
        // Progress is a percentage in the Social API; the callback only logs success or failure.
        Social.ReportProgress(achievementId, progress, HandleAchieVEmentReported);
    }


    void HandleAchieVEmentReported(bool success)
    {
        if(success)
        {
            Debug.Log("**** HandleAchieVEmentReported Success" + success);
        }
        else
        {
            Debug.Log("**** HandleAchieVEmentReported FAILED" + success);
        }
    }
    #endregion



    #region UI
    public void ShowAchievements()
    {
        // Both open the platform's default achievement and leaderboard screens for the signed-in
        // user.
        Social.ShowAchievementsUI();
    }
    public void ShowLeaderBoard()
    {
        Social.ShowLeaderboardUI();
    }
    #endregion
}
