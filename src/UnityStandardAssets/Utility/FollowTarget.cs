/*
 * After each frame's updates, places this object at the target's position plus a fixed offset, 7.5
 * units above by default, without copying the target's rotation.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {

        public Transform target;
        [SerializeField] private Vector3 offset;


        public FollowTarget()
        {
            offset = new Vector3(0f, 7.5f, 0f);
        }


        private void LateUpdate()
        {
            transform.position = target.position + offset;
        }
    }
}
