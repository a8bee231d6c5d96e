/*
 * Starts the game's other managers, then watches the active scene name every frame to show or hide
 * the ad banner when play moves between scenes. Start touches each manager's Instance so that it
 * exists, then records the current scene. Update compares that record with the active scene and,
 * on a change, sends Banner_Show or Banner_Hide to AdsManager before storing the new name.
 */
using UnityEngine;


/*
 *  SceneLoader.cs 
    
    Método que controla la carga de cada escena
-------------------------------------------------------------
*/
public class SceneLoader : Singleton<SceneLoader> {

	#region Variables
	/// <summary>
	/// Empty until Start runs; after that, Update keeps here the scene name seen on the previous
	/// frame.
	/// </summary>
	string currentScene = string.Empty;
	#endregion
	
	#region Monobehavior Methods
	void Start () {

        // Initialize is empty in LocalizationManager, SoundsManager, Timer, SocialManager and
        // PushManager; for those the call only forces Singleton.Instance to find or create the
        // component.
        Singleton<LocalizationManager>.Instance.Initialize();
        Singleton<IAPManager>.Instance.Initialize();
        Singleton<Timer>.Instance.Initialize();
        Singleton<SocialManager>.Instance.Initialize();
        Singleton<GameManager>.Instance.Initialize();
        Singleton<SoundsManager>.Instance.Initialize();
        Singleton<FacebookManager>.Instance.Initialize();
        Singleton<PushManager>.Instance.Initialize();

        Singleton<AudioManager>.Instance.InitializeSingleton();
		Singleton<LinksManager>.Instance.InitializeSingleton();
		
		currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	}
	
	void Update () {
        // si la escena cambia....
        if (currentScene != UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
        {
            // si cambiamos de sena de partida a main
            if (currentScene == "scene_game" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scene_main")
            {
                AdsManager.Instance.SendMessage("Banner_Hide");
            } else
            // si cambiamos de escena de main a partida
            if (currentScene == "scene_main" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scene_game")
            {
                // Entering the game from main shows the banner unless the tutorial is running; for
                // example, isTutorial true sends Banner_Hide instead.
                if (!GameManager.Instance.isTutorial)
                {
                    AdsManager.Instance.SendMessage("Banner_Show");
                }
                else {
                    AdsManager.Instance.SendMessage("Banner_Hide");
                }
            } else
            // si cambiamos de escena de start a game
            if (currentScene == "scene_start" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "scene_game")
            {
                if (!GameManager.Instance.isTutorial)
                {
                    AdsManager.Instance.SendMessage("Banner_Show");
                } else
                {
                    AdsManager.Instance.SendMessage("Banner_Hide");
                }
                
            }

            // Updated on every change, including changes with no banner rule such as main to
            // settings, so each transition is handled only once.
            currentScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }
    }
	#endregion
	
	#region Schene Loader Methods

        public void Initialize() { }

        public string GetSceneLoaded(){
            return currentScene;
        }

        /// <summary>
        /// Banner changes after these loads come from Update noticing the new scene name, not from
        /// these methods.
        /// </summary>
        public void Load_Scene_Game(){
            UnityEngine.SceneManagement.SceneManager.LoadScene("scene_game");
        }
        
        public void Load_Scene_Main(){
            UnityEngine.SceneManagement.SceneManager.LoadScene("scene_main");
        }

        public void Load_Scene_Settings()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("scene_settings");
        }
        
	#endregion
}
