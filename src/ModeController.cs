using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the current MODE; setting it tells every registered listener, in the order they
/// registered.
/// </summary>
public class ModeController : MonoBehaviour
{
    private static ModeController _instance = null;
    public static ModeController Instance
    {
        get { return _instance; }
    }

    private List<ModeListener> mListeners = new List<ModeListener>();
    private MODE _currentMode;

    void Awake()
    {
        _instance = this;
    }

    public MODE CurrentMode
    {
        get { return _currentMode; }
        set
        {
            _currentMode = value;
            foreach (ModeListener listener in mListeners)
            {
                listener.OnModeChange(value);
            }
        }
    }

    public void AddListener(ModeListener listener)
    {
        mListeners.Add(listener);
    }
}
