using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back key (Escape) for the open dialogs that listen for it. A dialog adds itself when it
/// opens and takes itself out when it closes, so buttonListeners holds only open dialogs; while it
/// is not empty, the scene's own back handling leaves the key to them. The key is handed out in
/// LateUpdate, after the scene's scripts have seen the listeners of this frame, so one press never
/// both closes a dialog and reaches the scene.
/// </summary>
public class BackbuttonManager : MonoBehaviour
{
    public static BackbuttonManager Instance;

    public List<IBackButtonListener> buttonListeners = new List<IBackButtonListener>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The listener becomes the newest, so it hears the key first.
    /// </summary>
    public void AddListener(IBackButtonListener listener)
    {
        buttonListeners.Remove(listener);
        buttonListeners.Add(listener);
    }

    void LateUpdate()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }

        // A copy, because a listener that closes takes itself out of the list.
        IBackButtonListener[] listeners = buttonListeners.ToArray();
        for (int i = listeners.Length - 1; i >= 0; i--)
        {
            if (listeners[i].BackButtonPressed())
            {
                break;
            }
        }
    }
}
