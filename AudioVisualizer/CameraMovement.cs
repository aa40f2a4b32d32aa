using UnityEngine;

namespace AudioVisualizer
{
    /// <summary>
    /// Drifts the camera along its own right axis; the lerp moves it lerpSpeed * smoothDeltaTime of
    /// speed each frame.
    /// </summary>
    public class CameraMovement : MonoBehaviour
    {
        public float speed;
        /// <summary>
        /// At 0 the camera never moves.
        /// </summary>
        public float lerpSpeed;
        void Update()
        {
            // Get the direction the camera is facing
            Vector3 direction = transform.right * speed;

            // Set the camera's new position
            transform.position = Vector3.Lerp(transform.position, transform.position + direction, lerpSpeed * Time.smoothDeltaTime);
        }
    }
}
