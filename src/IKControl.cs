/*
 * Drives the Animator's hand IK so the hands grip a held weapon. While isActive, each IK pass pins
 * the left hand to leftHandPosition. The right hand is pinned to rightHandPosition only until
 * SetRightHand runs and parents that target's parent under playerRightHand. Deactivating re-arms
 * the right-hand step and drops the left target. ResetParent moves an object back under spine and
 * re-arms the right-hand step.
 */
using UnityEngine;
using GercStudio.USK.Scripts;

public class IKControl : MonoBehaviour
{
    public bool isActive;
    public Transform rightHandPosition;
    public Transform leftHandPosition;
    public Transform playerRightHand;
    public Transform spine;

    Animator anim;
    bool rightHandRan;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    private void OnAnimatorIK()
    {
        if (isActive)
        {
            if (rightHandPosition && !rightHandRan)
            {
                Debug.Log("Right hand stuff should be happening");
                anim.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                anim.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);

                anim.SetIKPosition(AvatarIKGoal.RightHand, rightHandPosition.position);
                anim.SetIKRotation(AvatarIKGoal.RightHand, rightHandPosition.rotation);
                // This is queued on every IK pass until the delayed SetRightHand sets
                // rightHandRan, so more than one call can be pending.
                Invoke("SetRightHand", .01f);
            }
            if (leftHandPosition)
            {
                anim.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                anim.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);

                anim.SetIKPosition(AvatarIKGoal.LeftHand, leftHandPosition.position);
                anim.SetIKRotation(AvatarIKGoal.LeftHand, leftHandPosition.rotation);
            }
        }
        else
        {
            rightHandRan = false;
            // Once cleared, the left hand stays unpinned until a new leftHandPosition is assigned.
            leftHandPosition = null;
        }
    }

    private void SetRightHand()
    {
        // Reparents the target's parent, not the target itself, so the whole grip object follows
        // the hand bone from then on.
        rightHandPosition.parent.SetParent(playerRightHand);
        rightHandRan = true;
    }

    public void ResetParent(Transform objectToSet)
    {
        objectToSet.parent = spine;
        rightHandRan = false;
    }
}
