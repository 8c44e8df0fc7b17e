/*
 * Pans and zooms an orthographic main camera from input actions. Enabling subscribes handlers that
 * store the latest move vector and zoom value in fields. Update applies these each frame, scaling
 * pan speed by the current orthographic size and clamping zoom between the configured limits.
 * LoadConfig overwrites the inspector defaults with values from the config.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CameraController : MonoBehaviour
{
    public float moveSpeed = 10f;
    public float zoomSpeed = 1f;
    public float minZoomDistance = 4f;
    public float maxZoomDistance = 40f;

    private Vector2 moveInput;
    private float zoomInput;

    private InputAction moveAction;
    private InputAction zoomAction;
    private CameraControls cameraControlsAsset;

    public void LoadConfig(Config.CameraConfig config)
    {
        moveSpeed = config.moveSpeed;
        zoomSpeed = config.zoomSpeed;
        minZoomDistance = config.minZoomDistance;
        maxZoomDistance = config.maxZoomDistance;
    }

    public void SetCameraPositionAndSize()
    {
        transform.position = new Vector3(40, 15, transform.position.z);
        Camera.main.orthographicSize = 70f;
    }


    /// <summary>
    /// The controls asset is made on the first enable and kept for later ones; FindAction with true
    /// throws if "Move" or "Zoom" is missing.
    /// </summary>
    private void OnEnable()
    {
        cameraControlsAsset ??= new CameraControls();

        moveAction = cameraControlsAsset.FindAction("Move", true);
        zoomAction = cameraControlsAsset.FindAction("Zoom", true);

        moveAction.Enable();
        zoomAction.Enable();

        moveAction.started += OnMoveStarted;
        moveAction.performed += OnMovePerformed;
        moveAction.canceled += OnMoveCanceled;

        zoomAction.performed += OnZoomPerformed;
        zoomAction.canceled += OnZoomCanceled;
    }

    private void OnDisable()
    {
        // Handlers are removed before disabling, so a later OnEnable on the kept asset does not
        // subscribe them a second time.
        moveAction.started -= OnMoveStarted;
        moveAction.performed -= OnMovePerformed;
        moveAction.canceled -= OnMoveCanceled;

        zoomAction.performed -= OnZoomPerformed;
        zoomAction.canceled -= OnZoomCanceled;

        moveAction.Disable();
        zoomAction.Disable();
    }

    private void Update()
    {
        Vector3 moveDirection = new Vector3(moveInput.x, moveInput.y, 0);
        // Pan speed grows as the view zooms out: at size 70, moveSpeed 10 and 0.02 s per frame, a
        // full input moves 0.3*70*10*0.02 = 4.2 units.
        transform.position += 0.3f * Camera.main.orthographicSize * moveSpeed * Time.deltaTime * moveDirection;
        
        float zoomDirection = zoomInput * zoomSpeed * Time.deltaTime;
        // Subtracting means a positive zoom value shrinks the view and so zooms in, and the result
        // stays within min and max.
        Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize - zoomDirection, minZoomDistance, maxZoomDistance);
    }


    private void OnMoveStarted(InputAction.CallbackContext context)
    {
        moveInput = Vector2.zero;
    }

    private void OnMovePerformed(InputAction.CallbackContext context)
    {
        moveInput = context.ReadValue<Vector2>();
    }

    private void OnMoveCanceled(InputAction.CallbackContext context)
    {
        // Resetting here stops the camera when the input is released, instead of letting it drift
        // with the last value.
        moveInput = Vector2.zero;
    }

    private void OnZoomPerformed(InputAction.CallbackContext context)
    {
        zoomInput = context.ReadValue<float>();
    }

    private void OnZoomCanceled(InputAction.CallbackContext context)
    {
        zoomInput = 0f;
    }
}
