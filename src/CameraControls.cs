using System;
using System.Linq;
using UnityEngine.InputSystem;

/// <summary>
/// The camera's input actions, as the Input System generates them from the controls asset: Move, a
/// Vector2, and Zoom, a float.
/// </summary>
public class CameraControls
{
    private readonly InputAction[] actions = { new InputAction("Move"), new InputAction("Zoom") };

    public InputAction FindAction(string actionNameOrId, bool throwIfNotFound = false)
    {
        InputAction action = actions.FirstOrDefault(a => a.name == actionNameOrId);
        if (action == null && throwIfNotFound)
            throw new ArgumentException($"No action '{actionNameOrId}' in the camera's controls", nameof(actionNameOrId));
        return action;
    }
}
