/*
 * Keeps one enemy clone that starts closing in on this object only once the score exceeds 20. A
 * second clone with higher speed is added once the score exceeds 30. An enemy reaching this object
 * ends the game by swapping the Main scene for GameOver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = System.Random;

public class EnemyDeathScript : MonoBehaviour
{
    public Transform Enemy1;

    private Vector3 _targetPos;

    private List<Transform> _enemiesClones;
    private Random _random;
    
    private float _speed = 0.10f;
    private bool _levelUp;

    void Start()
    {
        _enemiesClones = new List<Transform>();
        _random = new Random();
        _targetPos = transform.position;
        for (var i = 0; i < 1; i++)
        {
            _enemiesClones.Add(Instantiate(Enemy1, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
        }
    }

    void Update()
    {
        // Checked every frame, so movement stops again whenever the score falls back to 20 or
        // less.
        if (ScoreHelper.points > 20)
        {
            var someEnemies = _enemiesClones[_random.Next(0, _enemiesClones.Count)];
            StartCoroutine(MoveTowards(someEnemies, 0));
        }
        
        // Happens only once: the second clone and the 0.15 speed stay even if the score drops
        // later.
        if (ScoreHelper.points > 30 && !_levelUp)
        {
            _enemiesClones.Add(Instantiate(Enemy1, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
            _speed = 0.15f;
            _levelUp = true;
        }
    }

    IEnumerator MoveTowards(Transform enemy, float elapsedTime)
    {
        while (elapsedTime < 1)
        {
            enemy.position = Vector2.MoveTowards(enemy.position, _targetPos, Time.deltaTime * _speed);

            if (enemy.position == transform.position) {
                SceneManager.UnloadSceneAsync("Main");
                SceneManager.LoadSceneAsync("GameOver", LoadSceneMode.Single);
                // Sending the clone back out keeps it from sitting on the target while the scene
                // load is still pending.
                enemy.position = new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0);
                break;
            }
            
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }
}
