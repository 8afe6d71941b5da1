// Stand-in for Unity's Standard Assets: the AutoCam rig's camera, and a vehicle that turns and
// moves its transform from CarUserControl's Horizontal and Vertical axes (no physics here).
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public Camera mainCamera;
    }
}

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public Transform playerTransform;
        public MeshRenderer[] meshRenderers;
        public float maxSpeed = 10;
        public float turnSpeed = 90;
        bool isHeld;

        /// <summary>
        /// The positive part of accel drives forward, the negative part of footbrake backward; a
        /// handbrake above 0 holds the car, and a held car only takes the release.
        /// </summary>
        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            bool wasHeld = isHeld;
            isHeld = handbrake > 0;
            if (wasHeld || isHeld)
            {
                return;
            }
            float drive = System.Math.Max(accel, 0) + System.Math.Min(footbrake, 0);
            playerTransform.eulerAngles += new Vector3(0, steering * turnSpeed * Time.deltaTime, 0);
            playerTransform.position += playerTransform.forward * (drive * maxSpeed * Time.deltaTime);
        }

        public void Stop()
        {
            isHeld = true;
        }
    }

    public class CarUserControl : MonoBehaviour
    {
        bool isStopped;

        private void Update()
        {
            if (isStopped)
            {
                return;
            }
            float v = Input.GetAxis("Vertical");
            GetComponent<CarController>().Move(Input.GetAxis("Horizontal"), v, v, 0);
        }

        public void StopMovement()
        {
            isStopped = true;
        }

        public void ResumeMovement()
        {
            isStopped = false;
        }
    }
}
