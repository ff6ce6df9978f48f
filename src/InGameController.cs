/*
 * Central controller that other controllers register with. It forwards pause, resume, hold-die,
 * revive, die and reset to each registered controller that is playable in the current mode.
 * Registration also wires the registered controller back through AddMeToController, and this
 * controller does the same for itself in Awake. Each event is a plain loop over the list, so
 * events reach controllers in the order they registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameController : BaseController
{
    static InGameController _instance = null;
    public static InGameController Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Instance is set before registering itself, so controllers calling Instance in Start find
        // it.
        _instance = this;
        AddMeToController();
    }

    /// <summary>
    /// Entries are never removed. Destroyed controllers stay listed and are skipped by the null
    /// checks, which also catch destroyed objects through Unity's equality.
    /// </summary>
    public List<BaseController> mControllers = new List<BaseController>();
    public void AddController(BaseController controller)
    {
        // No duplicate check is made, so a controller registered twice receives every event twice.
        mControllers.Add(controller);
        controller.AddMeToController();
    }

    override protected void PauseController()
    {
        foreach (BaseController controller in mControllers)
        {
            if (controller != null)
            {
                // The current mode is read for each controller, so only those playable in that
                // mode are paused.
                if (controller.IsPlayableInMode(ModeController.Instance.CurrentMode))
                {
                    controller.Pause();
                }
            }
        }
    }

    override protected void ResumeController()
    {
        foreach (BaseController controller in mControllers)
        {
            if (controller != null)
            {
                if (controller.IsPlayableInMode(ModeController.Instance.CurrentMode))
                {
                    // Same mode filter as pause, so a controller not playable in the current mode
                    // is not resumed.
                    controller.Resume();
                }
            }
        }
    }

    override protected void HoldDieController()
    {
        foreach (BaseController controller in mControllers)
        {
            if (controller != null)
            {
                if (controller.IsPlayableInMode(ModeController.Instance.CurrentMode))
                {
                    // Hold-death is a paused death state that HoldDeath later turns into Revive or
                    // Die.
                    controller.HoldDie();
                }
            }
        }
    }

    override protected void ReviveController()
    {
        foreach (BaseController controller in mControllers)
        {
            if (controller != null)
            {
                if (controller.IsPlayableInMode(ModeController.Instance.CurrentMode))
                {
                    // Revive is forwarded to controllers playable in the current mode, such as
                    // FragmentController's stack rebuild.
                    controller.Revive();
                }
            }
        }
    }

    override protected void DieController()
    {
        foreach (BaseController controller in mControllers)
        {
            if (controller != null)
            {
                if (controller.IsPlayableInMode(ModeController.Instance.CurrentMode))
                {
                    controller.Die();
                }
            }
        }
    }

    override protected void ResetController()
    {
        foreach (BaseController controller in mControllers)
        {
            if (controller != null)
            {
                if (controller.IsPlayableInMode(ModeController.Instance.CurrentMode))
                {
                    // Reset reaches only controllers playable in the current mode.
                    controller.Reset();
                }
            }
        }
    }
}
