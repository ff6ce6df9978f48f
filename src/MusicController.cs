using UnityEngine;

/// <summary>
/// Turns the game's audio on and off through the listener's volume.
/// </summary>
public class MusicController : MonoBehaviour
{
    private static MusicController _instance = null;
    public static MusicController Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    public void EnableAudio()
    {
        AudioListener.volume = 1f;
    }

    public void DisableAudio()
    {
        AudioListener.volume = 0f;
    }
}
