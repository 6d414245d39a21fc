/*
 * Shows the shared score in a UI Text with Prefix in front. When FromMain is set, a score below
 * zero switches from Main to the GameOver scene instead.
 */
using System;
using Assets.Scripts.Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour
{
    private Text _pointsComponent;

    public bool FromMain;

    public string Prefix;

    private bool _loadingGameOver;

    void Awake()
    {
        _pointsComponent = GetComponent<Text>();
    }

    void Update()
    {
        if (ScoreHelper.points < 0 && FromMain)
        {
            // The switch takes some frames, so it is asked for only once.
            if (!_loadingGameOver)
            {
                SceneManager.UnloadSceneAsync("Main");
                SceneManager.LoadSceneAsync("GameOver", LoadSceneMode.Single);
                _loadingGameOver = true;
            }
            return;
        }
        
        // The "000" format pads to three digits: 7 shows as "007" and -3 as "-003".
        _pointsComponent.text = Prefix + ScoreHelper.points.ToString("000");
    }
}
