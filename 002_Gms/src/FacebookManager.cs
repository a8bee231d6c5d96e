/*
 * The Facebook service's manager: SceneLoader starts it with the other managers. The like reward
 * itself only opens the page (Buttons_Handler_main), so there is nothing to start.
 */
using UnityEngine;

public class FacebookManager : Singleton<FacebookManager> {

	public void Initialize() { }
}
