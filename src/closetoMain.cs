using UnityEngine;

public class closetoMain : MonoBehaviour
{
    public static bool opencon;   // true once the network connection is open
}
