using UnityEngine;

/// <summary>
/// Base of every controller: keeps the pause and death flags and listens for mode changes. Each
/// public state call sets its flag first, then calls the matching hook, so a hook already reads the
/// new state.
/// </summary>
public class BaseController : MonoBehaviour, ModeListener
{
    public bool IsPause { get; protected set; }
    public bool IsDead { get; protected set; }
    public bool IsHoldDead { get; protected set; }

    public void Pause()
    {
        IsPause = true;
        PauseController();
    }

    public void Resume()
    {
        IsPause = false;
        ResumeController();
    }

    public void HoldDie()
    {
        IsHoldDead = true;
        HoldDieController();
    }

    public void Revive()
    {
        IsHoldDead = false;
        ReviveController();
    }

    public void Die()
    {
        IsDead = true;
        DieController();
    }

    public void Reset()
    {
        IsPause = false;
        IsDead = false;
        IsHoldDead = false;
        ResetController();
    }

    protected virtual void PauseController()
    {
    }

    protected virtual void ResumeController()
    {
    }

    protected virtual void HoldDieController()
    {
    }

    protected virtual void ReviveController()
    {
    }

    protected virtual void DieController()
    {
    }

    protected virtual void ResetController()
    {
    }

    public void AddMeToController()
    {
        ModeController.Instance.AddListener(this);
    }

    /// <summary>
    /// Every mode change starts the controller afresh unless a subclass says otherwise.
    /// </summary>
    public virtual void OnModeChange(MODE newMode)
    {
        Reset();
    }

    /// <summary>
    /// InGameController forwards its events only to controllers playable in the current mode.
    /// </summary>
    public virtual bool IsPlayableInMode(MODE mode)
    {
        return mode == MODE.MODE_INGAME;
    }
}
