/*
 * Arranges the listed objects evenly around a circle of the given radius, once on Awake, in the
 * plane spanned by this transform's right and up axes, and turns each object by its own angle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AudioVisualizer
{
    public class ObjectCircle: MonoBehaviour
    {
        public List<GameObject> objects;
        public float radius;
        private float angle = 0;

        void Awake()
        {
            PositionObjects();
        }

        void PositionObjects()
        {
            foreach (GameObject go in objects)
            {
                // Resetting to this transform's pose first means the later rotation starts from a
                // known orientation and does not build on whatever rotation the object already
                // had.
                go.transform.position = transform.position;
                go.transform.rotation = transform.rotation;
            }

            angle = 0;
            // With 4 objects the step is 90, giving angles 0, 90, 180 and 270.
            float angleIncrement = 360.0f / objects.Count;

            for (int i = 0; i < objects.Count; i++)
            {
                float angleInRadians = angle * Mathf.Deg2Rad;
                float x = Mathf.Cos(angleInRadians) * radius;
                float y = Mathf.Sin(angleInRadians) * radius;

                Vector3 newPosition = transform.position + (transform.right * x) + (transform.up * y);
                objects[i].transform.position = newPosition;
                // Spins the object in place about the circle's forward axis, so an object at angle
                // 0 is turned by -90 degrees.
                objects[i].transform.RotateAround(objects[i].transform.position, transform.forward, angle -90);
                angle += angleIncrement;
            }
        }
    }
}
