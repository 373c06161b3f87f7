/*
 * Animates a driver avatar from a LineCarControl. For non-motorbike cars, each frame eases the
 * animator's steer parameter toward the car's steer input. A shift started by ChangeGear is timed,
 * and when it ends the car is told to change gearing. The IK pass pins the hands, and on
 * motorbikes also the feet, to the IKPoints transforms. The ret flag stops Update and makes the IK
 * pass pin both hands whatever the vehicle.
 */
using UnityEngine;


[AddComponentMenu("BoneCracker Games/Realistic Car Controller/Misc/Animator Controller")]

public class HandAniController : MonoBehaviour {

    public LineCarControl carController;
    public Animator animator;
    public float steerInput;
    public float directionInput;

    private float gearInput;
    private bool shiftingGear;

    /// <summary>
    /// These are the target transforms for the IK pass; rightFoot and leftFoot are read only on
    /// motorbikes.
    /// </summary>
    public IKPointsClass IKPoints;

    [System.Serializable]
    public class IKPointsClass
    {
        public Transform rightHand;
        public Transform leftHand;
        public Transform rightFoot;
        public Transform leftFoot;
    }

    private string driverSteeringParameter = "steer";
    private string driverShiftingGearParameter = "shiftgear";


    public bool ret;

    void Update()
    {
        if (ret)
        {
            return;
        }
        if (!carController.isMoto)
        {
            // Lerping by deltaTime*5 eases the steering instead of snapping it; at 60 fps each
            // frame closes about 8% of the gap.
            steerInput = Mathf.Lerp(steerInput, carController.steerInput, Time.deltaTime * 5f);
            animator.SetFloat(driverSteeringParameter, steerInput);

        }
        if (shiftingGear)
        {
            // gearInput starts at 1 in ChangeGear and counts down here, so the shift ends about
            // 0.25 s later, when it drops below 0.75.
            gearInput -= Time.deltaTime;
            if (gearInput < 0.75f)
            {

                animator.SetBool(driverShiftingGearParameter, false);
                shiftingGear = false;

                // The car's changeGearing flag is raised here, after the animation delay, rather
                // than in ChangeGear itself.
                carController.changeGearing = true;
                SoundManager.Instance.PlayAudio("gear");
            }
        }
    }
    //炫酷动画
    public void ChangeGear()
    {
        if (!carController.isMoto)
        {
            animator.SetBool(driverShiftingGearParameter, true);
        }
            gearInput = 1;
            // Motorbikes skip the animator bool but still run the countdown, so their gear change
            // is delayed in the same way.
            shiftingGear = true;
    }

    void OnAnimatorIK()
    {
        if (ret)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
            animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1f);
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1f);
            animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1f);
            animator.SetIKPosition(AvatarIKGoal.LeftHand, IKPoints.leftHand.position);
            animator.SetIKRotation(AvatarIKGoal.LeftHand, IKPoints.leftHand.rotation);

            animator.SetIKPosition(AvatarIKGoal.RightHand, IKPoints.rightHand.position);
            animator.SetIKRotation(AvatarIKGoal.RightHand, IKPoints.rightHand.rotation);
          return;
        }  
        // Without ret, non-motorbike cars get no IK, so their hands come from the animation alone.
        if (!carController.isMoto)
        {
            return;
        }

        if (animator)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1f);
            animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1f);
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1f);
            animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1f);
            animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1f);
            animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 1f);
            animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1f);
            animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 1f);
            animator.SetIKPosition(AvatarIKGoal.LeftHand, IKPoints.leftHand.position);
            animator.SetIKRotation(AvatarIKGoal.LeftHand, IKPoints.leftHand.rotation);

            animator.SetIKPosition(AvatarIKGoal.RightHand, IKPoints.rightHand.position);
            animator.SetIKRotation(AvatarIKGoal.RightHand, IKPoints.rightHand.rotation);

            animator.SetIKPosition(AvatarIKGoal.RightFoot, IKPoints.rightFoot.position);
            animator.SetIKRotation(AvatarIKGoal.RightFoot, IKPoints.rightFoot.rotation);

            animator.SetIKPosition(AvatarIKGoal.LeftFoot, IKPoints.leftFoot.position);
            animator.SetIKRotation(AvatarIKGoal.LeftFoot, IKPoints.leftFoot.rotation);

        }
    }
}
