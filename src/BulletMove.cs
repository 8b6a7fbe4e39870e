/*
 * Moves a projectile each physics step along its local direction with a steadily accelerating
 * speed, while gravity pulls it down in world space.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour
{
	public Vector3 direction = Vector3.zero;
	public float velocity;
	public float accelerator;

	Vector3 veloY;
	
	private Transform _transform;
	private float gravity = -9.8f;
	// Start is called before the first frame update
    void Start()
    {
		_transform = this.gameObject.transform;
    }

	private void OnEnable()
	{
		// Clearing vertical speed on each enable lets a reused bullet start its fall from zero.
		veloY = new Vector3(0, 0, 0);
	}

    void FixedUpdate()
    {
		_transform.localPosition += direction * velocity * Time.fixedDeltaTime;
		_transform.position += veloY * Time.fixedDeltaTime;
		// After one second of steps, downward speed reaches about 9.8 units per second.
		veloY.y += gravity * Time.fixedDeltaTime;
		velocity += accelerator * Time.fixedDeltaTime;
    }
}
