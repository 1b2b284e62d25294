using UnityEngine;

// one point of the board path the movers walk along
public class Waypoint : MonoBehaviour
{
    public float waitSeconds;   // pause here before going on
    public float speedOut;      // speed after leaving this point (0 = keep speed)
}
