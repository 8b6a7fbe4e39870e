using UnityEngine;

/// <summary>
/// Turns the view it sits on from the swipe axes, or from the on-screen joystick when swipe control
/// is off, scaled by the sensitivity.
/// </summary>
public class MouseLooking : MonoBehaviour
{
    private float sensitivity;
    private Vector3 angles;
    private VirtualJoystick joystick;

    void Start()
    {
        sensitivity = DataGame.sensitivity;
        angles = transform.localEulerAngles;
        if (angles.x > 180f)
            angles.x -= 360f;
        joystick = FindObjectOfType<VirtualJoystick>();
    }

    public void SetSensivity(float value)
    {
        sensitivity = value;
    }

    void Update()
    {
        float x, y;
        if (GameManager._instance.isSwipeControl)
        {
            x = Input.GetAxis("Mouse X");
            y = Input.GetAxis("Mouse Y");
        }
        else if (joystick != null)
        {
            Vector3 input = joystick.GetInputJoyStick();
            x = input.x;
            y = input.z;
        }
        else
            return;

        // Degrees per second: ten times the sensitivity at full input. Pitch stays within 80 degrees.
        angles.y += x * sensitivity * 10f * Time.deltaTime;
        angles.x = Mathf.Clamp(angles.x - y * sensitivity * 10f * Time.deltaTime, -80f, 80f);
        transform.localEulerAngles = angles;
    }
}
