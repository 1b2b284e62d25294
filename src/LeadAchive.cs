/*
 * Sets up Google Play Games and reports to its leaderboard and achievements. Start builds a
 * default client configuration and activates the platform, which must happen before any other
 * method here is used. Scores and achievement progress are sent only when the local user is signed
 * in, and the results come back through callbacks that log the result or update MainMenuScense
 * counters.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;


namespace NetworkBB
{
    public class LeadAchive : MonoBehaviour
    {
        /// <summary>
        /// Set in the Inspector; all leaderboard calls here use this one id.
        /// </summary>
        public string leaderboardID;
        /// <summary>
        /// Indexed by tens of EarnHome in UpToDateAchive, so it needs an entry for each reachable
        /// ten.
        /// </summary>
        public string[] AchiveId;
        private static System.Action<bool> processResult;
        static System.Action<bool> processResult_inside;
        static System.Action<bool> processResultear;

        // Start is called before the first frame update
        void Start()
        {
            PlayGamesClientConfiguration config = new
            PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
        }

        public void OnShowLeaderBoard()
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
        }

        public void OnShowAchieve()
        {
            Social.ShowAchievementsUI();
        }

        public void OnAddScoreToLeaderBorad()
        {
            if (Social.localUser.authenticated)
            {
                // Always reports a fixed score of 100.
                Social.ReportScore(100, leaderboardID, success =>
                {
                    if (success)
                    {
                        Debug.Log("Update Score Success");

                    }
                    else
                    {
                        Debug.Log("Update Score Fail");
                    }
                });
            }
        }

        public void Updatedscore()
        {
            if (MainMaintains.MainMenuScense.EarnMoney > 0)
            {
                if (Social.localUser.authenticated)
                {
                    // Reports the EarnMoney total as the score; nothing is sent when it is zero or
                    // less.
                    Social.ReportScore(MainMaintains.MainMenuScense.EarnMoney, leaderboardID, success =>
                    {
                        if (success)
                        {
                            Debug.Log("Update Score Success");
                        }
                        else
                        {
                            Debug.Log("Update Score Fail");
                        }
                    });
                }
            }
        }

        public void UpToDateAchive()
        {
            if (MainMaintains.MainMenuScense.EarnHome > 0)
            {
                int k = 0, j = 0;
                // EarnHome is rounded down to a multiple of ten, and la ends as the number of
                // tens. For 23, last is 20 and the loop leaves cou at 20 and la at 3, which la--
                // makes 2.
                int mode = MainMaintains.MainMenuScense.EarnHome % 10;
                int last = MainMaintains.MainMenuScense.EarnHome - mode;
                int cou = 1, la = 1;
                while (cou < last)
                {
                    cou = la * 10;
                    la++;
                }
                la--;
                // Achievements 0 to la stand for thresholds 0, 10, 20 and so on. Only thresholds
                // above PrevEarnHome are reported, so with 23 homes and PrevEarnHome 5, entries 1
                // and 2 are sent.
                for (j = 0; j <= la; j++)
                {
                    k = j * 10;
                    if (k > MainMaintains.MainMenuScense.PrevEarnHome)
                    {
                        Social.ReportProgress(AchiveId[j], 100.0, success =>
                        {
                            // Each successful report adds one RewardRoll and moves PrevEarnHome up
                            // to the current EarnHome.
                            if (success)
                            {
                                MainMaintains.MainMenuScense.RewardRoll++;
                                MainMaintains.MainMenuScense.PrevEarnHome = MainMaintains.MainMenuScense.EarnHome;
                            }
                        });
                    }
                }
            }
        }



        public void showleaderboardUI()
        {
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
        }

        public void showAchiveUI()
        {
            Social.ShowAchievementsUI();
        }

    }
}
