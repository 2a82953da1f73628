/*
 * Persistent singleton over Unity's Social API that signs the local user in on Start, reports
 * scores to one leaderboard and reports achievement progress. It also opens the platform's
 * leaderboard and achievement screens. Reporting methods forward straight to Social. The two
 * screens open only for an authenticated user; otherwise the call just starts a sign-in.
 */
using UnityEngine;
using Facebook.Unity;
using System.Text;
public class SocialPlatformManager : MonoBehaviour
{
    private static SocialPlatformManager sInstance;
    /// <summary>
    /// The setter is empty, so only Awake ever assigns sInstance.
    /// </summary>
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

    public const string BEST_SCORE_LEADER_BOARD = "LEADERBOARD_ID_BEST_SCORE";

    public const string ACHIEVEMENT_WAVE10_CLEAR = "ACHIEVEMENT_ID_WAVE10_CLEAR";
    public const string ACHIEVEMENT_WAVE20_CLEAR = "ACHIEVEMENT_ID_WAVE20_CLEAR";
    public const string ACHIEVEMENT_WAVE30_CLEAR = "ACHIEVEMENT_ID_WAVE30_CLEAR";
    public const string ACHIEVEMENT_WAVE40_CLEAR = "ACHIEVEMENT_ID_WAVE40_CLEAR";
    public const string ACHIEVEMENT_LEGENDARYWEAPON = "ACHIEVEMENT_ID_LEGENDARY_WEAPON";//전설의 무기 획득

    private StringBuilder sb = new StringBuilder();

    void Awake()
    {

        // The first instance survives scene loads, and later copies destroy themselves.
        if (sInstance == null)
        {
            sInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        if(!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("GPGS Login yesyes");
                }
                else
                {
                    Debug.Log("GPGS Login nonono");
                }
            });
        }
    }
    void HandleAuthenticated(bool success)
    {
        if (success)
        {
            Debug.Log("**** Handle Authenticated Success" + success);
        }
        else
        {
            Debug.Log("**** Handle Authenticated FAILED" + success);
        }
    }

    /// <summary>
    /// Calls the int overload with no decimals, so the score is reported unchanged.
    /// </summary>
    public void ScoreReport(int score)
    {
        LeaderBoardReport(score, 0);
    }

    /// <summary>
    /// Scales the score by 10^decimals and truncates it to long; for example, 12.345 with decimals
    /// 2 becomes 1234.5 and is reported as 1234.
    /// </summary>
    public void LeaderBoardReport(float score, int decimals = 0)
    {
        int multiplier = 1;
        for (int i = 0; i < decimals; i++)
        {
            multiplier *= 10;
        }
        Debug.Log("LeaderBoard Report Score: " + score);
        ReportLeaderBoardScore(BEST_SCORE_LEADER_BOARD, (long)(score * multiplier));
    }

    /// <summary>
    /// Same scaling for int scores, but the product is computed as int and then widened to long;
    /// for example, 42 with decimals 1 reports 420.
    /// </summary>
    public void LeaderBoardReport(int score, int decimals = 0)
    {
        int multiplier = 1;
        for (int i = 0; i < decimals; i++)
        {
            multiplier *= 10;
        }
        Debug.Log("LeaderBoard Report Score: " + score);
        ReportLeaderBoardScore(BEST_SCORE_LEADER_BOARD, score * multiplier);
    }

    public void ReportLeaderBoardScore(string leaderboardID, long score)
    {
        Social.ReportScore(score, leaderboardID, HandleProgressReported);
    }

  

    public void GetLegendaryWeapon()
    {
        // Progress 100 reports the achievement as fully complete.
        ReportAchievementProgress(ACHIEVEMENT_LEGENDARYWEAPON, 100);
    }

    /// <summary>
    /// Maps num 1 to 4 onto the wave 10, 20, 30 and 40 achievements; for example, 3 reports WAVE30.
    /// </summary>
    public void WaveClearAchievementCheck(int num)
    {
        string id = string.Empty;
        switch(num)
        {
            case 1:
                id = ACHIEVEMENT_WAVE10_CLEAR;
                break;
            case 2:
                id = ACHIEVEMENT_WAVE20_CLEAR;
                break;
            case 3:
                id = ACHIEVEMENT_WAVE30_CLEAR;
                break;
            case 4:
                id = ACHIEVEMENT_WAVE40_CLEAR;
                break;
        }

        // Any other num leaves id empty, and nothing is reported.
        if (id == string.Empty)
            return;

        ReportAchievementProgress(id, 100);
    }

    public void ReportAchievementProgress(string achievementId, double progress)
    {
        Social.ReportProgress(achievementId, progress, HandleAchievementReported);
    }

    void HandleAchievementReported(bool success)
    {
        if (success)
        {
            Debug.Log("**** HandleAchievementReported Success" + success);
        }
        else
        {
            Debug.Log("**** HandleAchievementReported FAILED" + success);
        }
    }

    /// <summary>
    /// Score reports finish here, and their result is not handled.
    /// </summary>
    void HandleProgressReported(bool success)
    {
    }

    public void ShowAchievements()
    {
        if(Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            // Only signs in; this call does not open the achievements screen, so a later call is
            // needed to show it.
            Social.localUser.Authenticate(HandleAuthenticated);
        }
    }
    public void ShowLeaderBoard()
    {
        if(Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // Same as above: this call signs in without opening the leaderboard.
            Social.localUser.Authenticate(HandleAuthenticated);
        }
    }
}
