/*
 * Animates one small gun part that kicks back along its local up axis and returns to rest, with
 * each frame's motion delegated to the shared GunAnimation.UpdateBounce through the phase, speed
 * and offset fields passed by reference. OnSpreadOut starts a kick, and Update does nothing while
 * the phase is None.
 */
using UnityEngine;

public class GunAimSmallPart : MonoBehaviour 
{
    private float maxDeltaMove = 0.5f;
    private float maxMoveSpeed = 0.8f;
    private float acceBack = 0.7f;
    private float acceForward = 0.12f;
    private Vector3 localDirection = new Vector3(0, 1, 0);

    private Vector3 startingPos;

    private GunAnimation.MovePhase curMovePhase;
    private float curMoveSpeed = 0;
    private float curDeltaMove = 0;

    private bool isDelayForward;
    private float delayTime = 0;

	void Start() 
    {
		// The local position captured here is the rest point handed to UpdateBounce on every
		// frame.
		startingPos = this.transform.localPosition;
	}

    public void OnSpreadOut() 
    {
        // A kick that is still moving back is not restarted.
        if (curMovePhase == GunAnimation.MovePhase.Back) return;

        // Interrupting the return kicks back again from the offset the part has reached.
        if (curMovePhase == GunAnimation.MovePhase.Forward) {
            // For example, with maxDeltaMove 0.5 and 0.2 reached on the way back, the new kick
            // starts from 0.3.
            curDeltaMove = maxDeltaMove - curDeltaMove;
        }
        else {
            curDeltaMove = 0;
        }
        curMoveSpeed = maxMoveSpeed * GunAnimation.startMoveSpdRate;
        isDelayForward = true;//delay forward
        delayTime = 0.5f;
        curMovePhase = GunAnimation.MovePhase.Back;
    }

    void Update() 
    {
        if (curMovePhase == GunAnimation.MovePhase.None) return;

        GunAnimation.UpdateBounce(this.transform, startingPos, localDirection, maxDeltaMove, maxMoveSpeed, acceBack, acceForward, ref curMovePhase, ref curMoveSpeed, ref curDeltaMove);
    }
}
