/*
 * Spins this object about its own up axis by speed degrees per second.
 */
using UnityEngine;

namespace AudioVisualizer
{
    public class Rotate : MonoBehaviour
    {
        public float speed;

        void FixedUpdate()
        {
            transform.RotateAround(transform.position, transform.up, speed * Time.deltaTime);
        }
    }
}
