using UnityEngine;

/*
 * Singleton
 * 
 * The abstract generic class Singleton<T> can be used to apply the singleton
 * pattern to any class.
 *
 * This class provides a single static reference to an object, stored in the
 * inheriting class itself and accessed by the static Instance property.
 * 
 * Example usage:
 * 
 * 
 * public class GameController : Singleton<GameController> {
 * 
 * 		void Awake() {
 * 
 * 		}
 * 
 * }
 * 
 * just call:
 *   GameController.Instance.[...]
 * to access the instance to this singleton object
 * 
 */

// Be aware that this makes use of Generics
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	/// <summary>
	/// A static reference to the singleton instance
	/// </summary>
	private static T _instance;

	/// <summary>
	/// The only access to the instance of the object
	/// </summary>
	public static T Instance {
		get{
			if( _instance == null ){
				_instance = (T)FindObjectOfType (typeof(T));
				if( _instance == null ){
					GameObject go = new GameObject( typeof(T).Name );
					_instance = go.AddComponent<T>();
				}
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Make sure the object still exists, while checking if another
	/// object is in the way.  This needs to be called on "inheriting"
	/// classes using an overloaded base class.
	/// </summary>
	public virtual void Awake(){
		if( _instance == null || _instance == this ){
		_instance = this as T;
		DontDestroyOnLoad( gameObject );
		}else{
			Destroy( gameObject );
		}
	}
}
