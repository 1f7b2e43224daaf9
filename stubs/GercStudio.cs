// Stand-in for the Universal Shooter Kit asset (GercStudio.USK.Scripts): a body part's damage multiplier.
using UnityEngine;

namespace GercStudio.USK.Scripts
{
    public class BodyPartCollider : MonoBehaviour
    {
        public float damageMultiplayer = 1;
    }
}
