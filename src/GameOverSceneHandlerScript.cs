/*
 * A left mouse release returns to Main with the score reset, and Escape quits the application.
 */
using System;
using Assets.Scripts.Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverSceneHandlerScript : MonoBehaviour
{
    void Start()
    {}

    void Update()
    {
        if (Input.GetMouseButtonUp(0)) {
            SceneManager.UnloadSceneAsync("GameOver");
            SceneManager.LoadSceneAsync("Main", LoadSceneMode.Single);
            // Without this reset, a negative score would send Main straight back here through
            // ScoreScript.
            ScoreHelper.points = 0;
            return;
        }
        
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
