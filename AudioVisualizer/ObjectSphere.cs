/*
 * Spreads objects roughly evenly over a sphere around this transform on Awake, each facing
 * outward.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AudioVisualizer
{
   public class ObjectSphere : MonoBehaviour
   {
      public List<GameObject> objectsToPlace;
      public float radius = 3f;

      void Awake()
      {
         PlaceObjectsAroundSphere(objectsToPlace, transform.position, radius);
      }

      /// <summary>
      /// Gets one unit point per object, scales it by the radius from the origin, then aims the
      /// object along the outward direction.
      /// </summary>
      public static void PlaceObjectsAroundSphere(List<GameObject> objects, Vector3 origin, float radius)
      {
         Vector3[] points = GetPointsOnSphere(objects.Count);

         for (int i = 0; i < objects.Count; i++)
         {
            Vector3 point = points[i];
            Vector3 position = origin + point.normalized * radius;
            Vector3 direction = position - origin;

            objects[i].transform.position = position;
            // Looking at a point one radius further out makes the forward axis point away from the
            // origin.
            objects[i].transform.LookAt(position + direction);
         }
      }

      public static Vector3[] GetPointsOnSphere(int numPoints)
      {
         Vector3[] points = new Vector3[numPoints];

         // The golden angle, about 2.4 radians, spaces successive points around the vertical axis.
         float goldenAngle = Mathf.PI * (3.0f - Mathf.Sqrt(5.0f));
         float offset = 2.0f / numPoints;

         for (int i = 0; i < numPoints; i++)
         {
            // Heights are band midpoints inside -1 to 1; with 4 points the offset is 0.5, giving
            // -0.75, -0.25, 0.25 and 0.75.
            float y = i * offset - 1.0f + offset / 2.0f;
            float r = Mathf.Sqrt(1.0f - y * y);

            float phi = i * goldenAngle;

            var x = Mathf.Cos(phi) * r;
            var z = Mathf.Sin(phi) * r;

            points[i] = new Vector3(x, y, z);
         }

         return points;
      }
   }
}
