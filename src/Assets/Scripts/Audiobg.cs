/*
 * Plays background audio from one instance kept across scene loads, and starts or resumes it only
 * while MoveController.GetBool("soundcoin") returns false.
 */
using UnityEngine;
using Evvirio;

public class Audiobg : MonoBehaviour
{
    public AudioSource bgSound;
    static Audiobg AudioInstance;
    void Awake()
    {
        DontDestroyOnLoad(this);
        // The first instance is stored as the shared one, and any later instance destroys its own
        // game object, so only one source plays.
        if (AudioInstance == null)
        {
            AudioInstance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
    }
    void Start()
    {
        if (!MoveController.GetBool("soundcoin"))
        {
            bgSound.Play();
        }
    }
    public void pauseBGplay()
    {
        bgSound.Pause();
    }
    public void ResumeAudio()
    {
        if (!MoveController.GetBool("soundcoin"))
        {
            bgSound.Play();
        }
    }
    public void stopBgPlay()
    {
        Debug.Log("destroyed");
        Destroy(gameObject);

    }

    void Update()
    {

    }
}
