using UnityEngine;

public class ThirdPersonMovement : MonoBehaviour
{
    public GameObject cameraFollowLocation;
}
