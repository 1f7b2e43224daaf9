// Stand-in for Cinemachine: the free-look camera's targets, which nothing here moves the camera to.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineFreeLook : MonoBehaviour
    {
        public Transform LookAt;
        public Transform Follow;
    }
}
