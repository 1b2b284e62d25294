/*
 * Keeps player totals as static int properties that read and write straight through PlayerPrefs,
 * each under a key equal to its property name, so nothing is cached in the class and every get is
 * a fresh PlayerPrefs lookup. A key never set reads as 0, the default of GetInt. Values set here
 * reach disk when PlayerPrefs.Save runs or the application quits.
 */
using UnityEngine;

namespace MainMaintains
{
    public class MainMenuScense : MonoBehaviour
    {
        #region "Save as playerprefs one"
        public static int BankBalance
        {
            set { PlayerPrefs.SetInt("BankBalance", value); }
            get { return PlayerPrefs.GetInt("BankBalance"); }
        }

        public static int EarnMoney
        {
            set { PlayerPrefs.SetInt("EarnMoney", value); }
            get { return PlayerPrefs.GetInt("EarnMoney"); }
        }

        public static int EarnHome
        {
            set { PlayerPrefs.SetInt("EarnHome", value); }
            get { return PlayerPrefs.GetInt("EarnHome"); }
        }

        public static int PrevEarnHome
        {
            set { PlayerPrefs.SetInt("PrevEarnHome", value); }
            get { return PlayerPrefs.GetInt("PrevEarnHome"); }
        }

        public static int RewardRoll
        {
            set { PlayerPrefs.SetInt("RewardRoll", value); }
            get { return PlayerPrefs.GetInt("RewardRoll"); }
        }

        public static int TotalJailFreeCard
        {
            set { PlayerPrefs.SetInt("TotalJailFreeCard", value); }
            get { return PlayerPrefs.GetInt("TotalJailFreeCard"); }
        }
        #endregion
    }
}
