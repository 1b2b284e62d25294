/*
 * Runs a 30-second countdown shown in a UI Text, with two modes driven by static flags that other
 * classes read and set: the turn timer (count_enabled) calls BuyAmount.DonepanelHide when it runs
 * out, while the normal timer (count_enabled_normal) only counts down. Awake stores the single
 * instance and stops both timers. Every start or stop resets the remaining time to 30 seconds.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Scripts.NetworkBB 
{
    public class CountDown : MonoBehaviour
    {
        public Text text;
        float timeLeft = 30f;
        public static bool count_enabled = false;
        public static bool count_enabled_normal;
        public static CountDown instan;
        /// <summary>
        /// Read-only access to the instance set in Awake; it stays null until an Awake has run.
        /// </summary>
        public static CountDown instance
        {
            get
            {
                return instan;
            }
        }
        void Awake()
        {
            instan = this;
            Count_Stop();
        }
        BuyAmount BAcall;
        // Use this for initialization
        void Start()
        {
            BAcall = GameObject.Find("BuyManager").GetComponent<BuyAmount>();
        }

        // Update is called once per frame
        void Update()
        {
            // Each active mode subtracts the frame time and shows whole seconds, so 29.6 left
            // displays as 30.
            if (count_enabled)
            {
                timeLeft -= Time.deltaTime;
                text.text = "" + Mathf.Round(timeLeft);
                // The flag is cleared on the first frame below zero, so expiry acts only once per
                // start.
                if (timeLeft < 0)
                {
                    count_enabled = false;
                    BAcall.DonepanelHide();
                    Debug.Log("Change Turn");
                }
            }

            if (count_enabled_normal)
            {
                timeLeft -= Time.deltaTime;
                text.text = "" + Mathf.Round(timeLeft);
                if (timeLeft < 0)
                {
                    count_enabled_normal = false;
                }
            }
        }

        public void StartCount()
        {
            timeLeft = 30f;
            count_enabled = true;
            // Switching to the turn timer turns the normal one off so only one of them subtracts
            // from timeLeft.
            count_enabled_normal = false;
        }
        public void Count_Stop()
        {
            timeLeft = 30f;
            count_enabled = false;
            count_enabled_normal = false;
        }

        public void StartCount_normal()
        {
            timeLeft = 30f;
            // Unlike StartCount, this leaves count_enabled as it was.
            count_enabled_normal = true;
        }
    }
}
