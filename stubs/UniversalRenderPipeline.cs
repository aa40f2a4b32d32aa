// Stand-in for Unity's Universal Render Pipeline, a renderer that can't be had here: only the camera
// data that holds a camera's render stack, and the call that finds or adds it.
using System.Collections.Generic;

namespace UnityEngine.Rendering.Universal
{
    public class UniversalAdditionalCameraData : Component
    {
        public List<Camera> cameraStack = new List<Camera>();
    }

    public static class CameraExtensions
    {
        public static UniversalAdditionalCameraData GetUniversalAdditionalCameraData(this Camera camera) =>
            camera.gameObject.GetComponent<UniversalAdditionalCameraData>() ?? camera.gameObject.AddComponent<UniversalAdditionalCameraData>();
    }
}
