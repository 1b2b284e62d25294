using UnityEngine;
using Evvirio;

// single player achievements, on "screen_res" (called when the user wins)
public class leaderboard : MonoBehaviour
{
    public string[] AchiveId = new string[0];      // home achievements: AchiveId[j] unlocks at (j+1)*10 homes
    public string[] WinAchiveId = new string[0];   // win achievements: WinAchiveId[i] targets 1, 5, 10, 15... wins

    // unlock one achievement for every ten homes owned over all won games
    public void updateachive()
    {
        for (int j = 0; j < AchiveId.Length; j++)
        {
            if (MainController.TotalHome >= (j + 1) * 10)
            {
                Social.ReportProgress(AchiveId[j], 100.0, success =>
                {
                    Debug.Log(success ? "Home Achievement Success" : "Home Achievement Fail");
                });
            }
        }
    }

    // report each win achievement as percentage of its target (target = 1 for i=0, else i*5)
    public void Incremental_achive()
    {
        for (int i = 0; i < WinAchiveId.Length; i++)
        {
            int target = (i == 0) ? 1 : i * 5;
            double progress = System.Math.Min(100.0, MainController.Totalwin * 100.0 / target);
            Social.ReportProgress(WinAchiveId[i], progress, success =>
            {
                Debug.Log(success ? "Win Achievement Success" : "Win Achievement Fail");
            });
        }
    }
}
