/*
 * Each physics step reads the mouse screen position, turns it into an offset from the camera in
 * world space, and uses that offset to tilt the object and set its horizontal velocity. It then
 * clamps the local x position.
 */
using UnityEngine;

public class MasterKey : MonoBehaviour
{
    [SerializeField] private Camera cam;
    [SerializeField] private float Sensitivity;
    [SerializeField] private float Speed = 1f;

    private Rigidbody2D rb;
    private InputManager im;
    private float zRotation;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        im = InputManager.Instance;
        cam = Camera.main;
    }
    private void FixedUpdate()
    {
        // The camera comes from Camera.main in Start, so the step is skipped when there is no main
        // camera.
        if (cam == null) { return; }

        Vector2 mp = im.Actions.Player.Mouse.ReadValue<Vector2>();
        Vector2 dir = cam.ScreenToWorldPoint(mp) - cam.transform.position;

        // Вращение вместе с мечом
        zRotation = -dir.y * Sensitivity;
        // Tilt stays within ±10 degrees: dir.y = 5 and Sensitivity = 3 give -15, clamped to -10.
        zRotation = Mathf.Clamp(zRotation, -10, 10);
        transform.localRotation = Quaternion.Euler(0f, 0f, zRotation);
        
        // Движение с мечом
        rb.linearVelocityX = dir.x * Sensitivity * Speed;

        // Ограничения на движение
        Vector3 position = transform.localPosition;
        // Only the position is clamped, so velocity past either bound is kept.
        transform.localPosition = new Vector2(Mathf.Clamp(position.x, 1.2f, 7.45f), position.y);
    }
}
