using UnityEngine;

public class MasterKey : MonoBehaviour
{
    [SerializeField] private Camera cam;
    [SerializeField] private float Sensitivity;
    [SerializeField] private float Speed = 1f;

    private Rigidbody2D rb;
    private InputManager im;
    private float xRotation;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        im = InputManager.Instance;
        // Replaces the serialized camera; with no MainCamera, FixedUpdate does nothing.
        cam = Camera.main;
    }
    private void FixedUpdate()
    {
        if (cam == null) { return; }

        Vector2 mp = im.Actions.Player.Mouse.ReadValue<Vector2>();
        Vector2 dir = cam.ScreenToWorldPoint(mp) - cam.transform.position;

        // Вращение вместе с мечом
        xRotation = -dir.y * Sensitivity;
        // Tilt capped at ±10 degrees: dir.y 2, Sensitivity 10 gives -20, clamped to -10.
        xRotation = Mathf.Clamp(xRotation, -10, 10);
        transform.localRotation = Quaternion.Euler(0f, 0f, xRotation);
        
        // Движение с мечом
        float forceAngle = dir.x * Sensitivity;
        rb.linearVelocityX = forceAngle * Speed;

        // Ограничения на движение
        Vector3 a = transform.localPosition;
        // Snaps x back into 1.2–7.45 each step, limiting the slide.
        a = new Vector2(Mathf.Clamp(a.x, 1.2f, 7.45f), a.y);
        transform.localPosition = a;
    }
}
