using UnityEngine;
using Evvirio;

// sound effects of the board, on the "soundManage" object
public class AudioManager : MonoBehaviour
{
    public AudioSource dice;   // dice rolling sound
    public AudioSource coin;   // money paid or received sound

    public void dice_sound()
    {
        if (!MoveController.GetBool("soundcoin"))
        {
            dice.Play();
        }
    }

    public void coin_sound()
    {
        if (!MoveController.GetBool("soundcoin"))
        {
            coin.Play();
        }
    }
}
