/*
 * Lists the Unity update callbacks, numbered 0 to 2, to choose among.
 */
namespace BrateLor { 
	namespace Common {
		public enum UpdateCallback {
			update = 0,
			fixedUpdate = 1,
			lateUpdate = 2,
		}
	}
}
