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

    void Awake()
    {
        _pointsComponent = GetComponent<Text>();
    }

    void Update()
    {
        // Only the instance with FromMain set ends the game, so a score display in another scene
        // can show a negative score without looping scene loads.
        if (ScoreHelper.maxPoints < 0 && FromMain)
        {
            SceneManager.UnloadSceneAsync("Main");
            SceneManager.LoadSceneAsync("GameOver", LoadSceneMode.Single); ;
            return;
        }
        
        // The "000" format pads to three digits, e.g. 7 becomes "007"; a negative value shows as
        // "-007".
        _pointsComponent.text = Prefix + ScoreHelper.maxPoints.ToString("000");
    }
}
