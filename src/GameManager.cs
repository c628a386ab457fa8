/*
 * Keeps one GameManager alive across scene loads and loads scenes by the text of an eSceneName
 * value, so each enum name must match a scene name in the build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private static GameManager instance = null;
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    private void Awake()
    {
        // Runs before the duplicate check, so the first instance persists through every later
        // scene change.
        DontDestroyOnLoad(this);

        if (instance == null)
        {
            instance = this;
            Init();
        }
        else if (instance != this)
        {
            Debug.LogError("[GameManager:Awake]: There are several GameManager!");
            Destroy(gameObject);
        }
    }

    public void Init()
    {
        
    }

    public void LoadScene(eSceneName sceneName)
    {
        // ToString gives the member name, so eSceneName.MainMenu loads the scene named "MainMenu".
        SceneManager.LoadScene(sceneName.ToString()); 
    }
}
