/*
 * A generic scene switcher set up from the inspector. A left mouse release unloads UnloadScene and
 * loads LoadScene in the mode named by Mode, and Escape quits the application.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneHandler : MonoBehaviour
{
    public string LoadScene;
    public string UnloadScene;

    /// <summary>
    /// Only "Single" and "Additive" are recognised; any other text loads the scene as Single.
    /// </summary>
    public string Mode;
    
    // Use this for initialization
    void Start()
    {}

    // Update is called once per frame
    void Update()
    {
        // All three strings must be non-null before a click does anything.
        if (Input.GetMouseButtonUp(0) && LoadScene != null && UnloadScene != null && Mode != null) {
            SceneManager.UnloadSceneAsync(UnloadScene);
            SceneManager.LoadSceneAsync(LoadScene, GetMode(Mode));
        }
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    private LoadSceneMode GetMode(string mode)
    {
        switch (mode)
        {
            case "Single":
                return LoadSceneMode.Single;
            
            case "Additive":
                return LoadSceneMode.Additive;
            
            default:
                return LoadSceneMode.Single;
        }
    }
}
