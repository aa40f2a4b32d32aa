using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using TELROFEN.Utilities;

namespace TELROFEN.Graphics {
	/// <summary>
	/// Adds OverlayCamera to the main camera's URP stack while this component is enabled and takes
	/// it out when disabled, so layered scene parts appear only while active.
	/// </summary>
	public class AddToCameraStack : MonoBehaviour {
		[SerializeField] private Camera OverlayCamera = default;
		[Space]
		[SerializeField] private string MainCameraTag = "MainCamera";
		private Camera _mainCamera;

		private Camera MainCamera {
			get {
				// Unity's overloaded bool test treats a destroyed camera as missing, so a replaced
				// main camera is looked up again.
				if (!_mainCamera) {
					GameObject mainCameraHolder = GameObject.FindGameObjectWithTag(MainCameraTag);
					if (mainCameraHolder) {
						_mainCamera = mainCameraHolder.GetComponentInChildren<Camera>();
					}
				}

				return _mainCamera;
			}
		}

		/// <summary>
		/// Add a camera to the main camera's stack
		/// </summary>
		/// <returns>Successfully added to the stack</returns>
		public bool AddToStack(Camera mainCamera, Camera overlayCamera) {
			if (!mainCamera) {
				return false;
			}

			UniversalAdditionalCameraData mainCameraData = mainCamera.GetUniversalAdditionalCameraData();
			if (mainCameraData) {
				// No duplicate check here, so enabling twice without a disable adds the camera
				// twice.
				mainCameraData.cameraStack.Add(overlayCamera);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Remove a camera from the main camera's stack
		/// </summary>
		/// <returns>Successfully removed from the stack</returns>
		public bool RemoveFromStack(Camera mainCamera, Camera overlayCamera) {
			if (!mainCamera) {
				return false;
			}

			UniversalAdditionalCameraData mainCameraData = mainCamera.GetUniversalAdditionalCameraData();
			if (mainCameraData) {
				// Reports true even when the camera was not in the stack.
				mainCameraData.cameraStack.Remove(overlayCamera);
				return true;
			}

			return false;
		}

		private void OnEnable() {
			// ExistsInScene is checked first, so objects it rejects never touch the stack.
			if (gameObject.ExistsInScene()) {
				// Add to stack
				AddToStack(MainCamera, OverlayCamera);
			}
		}

		private void OnDisable() {
			if (gameObject.ExistsInScene()) {
				// Remove from stack
				RemoveFromStack(MainCamera, OverlayCamera);
			}
		}
	}
}
