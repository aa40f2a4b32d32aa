using UnityEngine;

namespace AudioVisualizer
{
    /// <summary>
    /// Orbits this object around target by rotationSpeed degrees per second, then faces it, so the
    /// target stays centred however the orbit moves.
    /// </summary>
    public class CameraCircle : MonoBehaviour
    {
        
        // The GameObject to rotate the camera around
        public Transform target;
        
        // The speed at which the camera rotates
        public float rotationSpeed;
        // The axis around which the camera rotates
        public Vector3 rotationAxis;
        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Rotate the camera around the specified axis
            transform.RotateAround(target.transform.position, rotationAxis, rotationSpeed * Time.smoothDeltaTime);
            
            // Point the camera at the target
            transform.LookAt(target);
        }
    }
}
