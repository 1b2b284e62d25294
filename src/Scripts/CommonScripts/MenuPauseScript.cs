using UnityEngine;

namespace Scripts.CommonScripts
{
    public class MenuPauseScript : MonoBehaviour
    {
        public static bool paused;   // true while the pause menu is open
    }
}
