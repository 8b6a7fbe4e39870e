/*
 * Gives the gun a recoil bounce. An "OnShoot" message for this object starts a kick back along the
 * local z axis by a random 0.05 to 0.1, then a return to the starting position. Shots that arrive
 * during a bounce are ignored. UpdateBounce is a static, per-frame step whose phase, speed and
 * distance live in the caller's variables passed by ref.
 */
using UnityEngine;

public class GunAnimation : MonoBehaviour {

    public Animator Gun;
	public string Shoot = "Shoot";
	public string Idle = "Idle";


	/// <summary>
	/// The bounce subtracts this direction, so the kick moves toward local −z.
	/// </summary>
	private Vector3 gunLocalDirection = new Vector3 (0f, 0f, 1f);

    static float moveSpeedZ = 6f;
    static float moveAcce = 6f;
    static float moveBackAcce = 18f;
    float deltaMoveZ = 0.1f;
    /// <summary>
    /// Each phase starts at this fraction of the top speed: 6 × 0.2 = 1.2 units per second.
    /// </summary>
    public static float startMoveSpdRate = 0.2f;

    public enum MovePhase
    {
        None,
        Back,
        Forward,
    }

    MovePhase curMovePhase = MovePhase.None;

    float tempMoveSpeed;

    float curDeltaZ;

    Vector3 startingPos;

	// Use this for initialization
	void Start () {
        GameObjMsgUtils.ListenMsg(gameObject.GetInstanceID(), "OnShoot", OnShoot);
        startingPos = transform.localPosition;
    }

    //save moveDelta
    private void OnShoot(object value)
    {
        // A shot during a bounce does not restart it.
        if (curMovePhase != MovePhase.None)
            return;
        
        curMovePhase = MovePhase.Back;
        curDeltaZ = 0f;

        tempMoveSpeed = moveSpeedZ * startMoveSpdRate;
        deltaMoveZ = EvroviaUtils.Range (0.05f, 0.1f);
    }

    // Update is called once per frame
    void Update ()
    {
        UpdateBounce(transform, startingPos, gunLocalDirection, deltaMoveZ, moveSpeedZ, 
            moveBackAcce, moveAcce, ref curMovePhase, ref tempMoveSpeed, ref curDeltaZ);
	}

    public static void UpdateBounce(Transform objT, Vector3 originPos, Vector3 localDirection, float maxDistMove, float maxSpeed,
        float acceBack, float accForward,
        ref MovePhase curPhase, ref float curMoveSpeed, ref float curDeltaMove)
    {
        switch(curPhase)
        {
            // At 60 fps, a 0.1 kick runs its speed 1.5, 1.8, 2.1, 2.4 and its distance 0.025,
            // 0.055, 0.09, 0.13. It reverses on the fourth frame.
            case MovePhase.Back:
                // The gun passes 18/s² back and 6/s² forward; the aim parts pass their own.
                curMoveSpeed = curMoveSpeed + acceBack * Time.deltaTime;
                curMoveSpeed = curMoveSpeed > maxSpeed ? maxSpeed : curMoveSpeed;

                curDeltaMove = curDeltaMove + curMoveSpeed * Time.deltaTime;
                objT.localPosition = originPos - localDirection * curDeltaMove;

                // Snapping to exactly maxDistMove hides any overshoot from the last step.
                if (curDeltaMove >= maxDistMove)
                {
                    curDeltaMove = 0;
                    // The restart speed uses the class's static rate, not a value the caller
                    // passes.
                    curMoveSpeed = maxSpeed * startMoveSpdRate;
                    curPhase = MovePhase.Forward;
                    objT.localPosition = originPos - localDirection * maxDistMove;
                }
                break;
            case MovePhase.Forward:
                curMoveSpeed = curMoveSpeed + accForward * Time.deltaTime;
                curMoveSpeed = curMoveSpeed > maxSpeed ? maxSpeed : curMoveSpeed;

                curDeltaMove = curDeltaMove + curMoveSpeed * Time.deltaTime;
                // Here curDeltaMove counts from the back point, so the offset shrinks from
                // maxDistMove to 0.
                objT.localPosition = originPos - localDirection * (maxDistMove - curDeltaMove);
                if (curDeltaMove >= maxDistMove)
                {
                    curDeltaMove = 0;
                    curMoveSpeed = maxSpeed * startMoveSpdRate;
                    curPhase = MovePhase.None;
                    objT.localPosition = originPos;
                }
                break;
        }
    }
}
