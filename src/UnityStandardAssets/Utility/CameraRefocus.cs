/*
 * Keeps a camera aimed at whatever lies ahead of a parent transform. GetFocusPoint casts a ray of
 * up to 100 units along the parent's forward direction, starting from the parent's position plus
 * the stored offset, and records the hit point. SetFocusPoint then turns the camera toward that
 * point, but only when the latest cast hit something.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class CameraRefocus
    {

        public CameraRefocus(Camera camera, Transform parent, Vector3 origCameraPos)
        {
            m_OrigCameraPos = origCameraPos;
            Camera = camera;
            Parent = parent;
        }


        public void ChangeCamera(Camera camera)
        {
            Camera = camera;
        }


        public void ChangeParent(Transform parent)
        {
            Parent = parent;
        }


        public void GetFocusPoint()
        {
            RaycastHit hitInfo;
            // The offset is added in world space, so it does not rotate with the parent.
            if (Physics.Raycast(Parent.transform.position + m_OrigCameraPos, Parent.transform.forward,
                                out hitInfo, 100))
            {
                Lookatpoint = hitInfo.point;
                m_Refocus = true;
            }
            else
            {
                m_Refocus = false;
            }
        }


        public void SetFocusPoint()
        {
            if (m_Refocus)
            {
                Camera.transform.LookAt(Lookatpoint);
            }
        }


        public Camera Camera;
        public Vector3 Lookatpoint;
        private Vector3 m_OrigCameraPos;
        /// <summary>
        /// Stays false until a cast hits, so SetFocusPoint does nothing before the first successful
        /// GetFocusPoint.
        /// </summary>
        private bool m_Refocus;
        public Transform Parent;
    }
}
