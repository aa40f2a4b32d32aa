using UnityEngine;

namespace TELROFEN.Utilities {
	public static class GameObjectExtensions {
		/// <summary>
		/// Whether the object stands in a loaded scene; a prefab asset has no valid scene.
		/// </summary>
		public static bool ExistsInScene(this GameObject gameObject) {
			return gameObject.scene.IsValid();
		}
	}
}
