// Stand-in for Edy's Vehicle Physics camera (EVP): the scripts only set it.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public enum Mode
        {
            SmoothFollow,
            MouseOrbit
        }

        public class SmoothFollowSettings
        {
            public float distance;
            public float height;
        }

        public Mode mode;
        public Transform target;
        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();
    }
}
