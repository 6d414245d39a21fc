/*
 * Spawns three enemy clones at random off-centre spots. After a one-second delay, each frame
 * starts a one-second coroutine that pulls a random clone toward this object. An enemy that
 * arrives costs Enemy points and respawns. Once the score has passed 10, two more clones join and
 * the speed rises, one time only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Helpers;
using UnityEngine;
using Random = System.Random;

public class EnemiesScript : MonoBehaviour
{
    public Transform Enemy1;
    public Transform Enemy2;
    public Transform Enemy3;

    private Vector3 _targetPos;

    private List<Transform> _enemiesClones;
    private Random _random;
    
    /// <summary>
    /// Counts the seconds since Start; movement begins only once it passes 1.
    /// </summary>
    private float _wait;
    private float _speed = 0.15f;
    private bool _levelUp;

    void Start()
    {
        _enemiesClones = new List<Transform>();
        _random = new Random();
        _targetPos = transform.position;
        for (var i = 0; i < 1; i++)
        {
            _enemiesClones.Add(Instantiate(Enemy1, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
            _enemiesClones.Add(Instantiate(Enemy2, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
            _enemiesClones.Add(Instantiate(Enemy3, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
        }
    }

    void Update()
    {
        if (_wait > 1)
        {
            // _levelUp makes this happen only once: dropping back below 11 removes neither the
            // extra clones nor the higher speed.
            if (ScoreHelper.points > 10 && !_levelUp)
            {
                _enemiesClones.Add(Instantiate(Enemy1, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
                _enemiesClones.Add(Instantiate(Enemy2, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
                // Running coroutines read _speed on every step, so they speed up at once: at a
                // deltaTime of 0.016 a step grows from 0.0024 to 0.0032 units.
                _speed = 0.2f;
                _levelUp = true;
            }
            
            var someEnemies = _enemiesClones[_random.Next(0, _enemiesClones.Count)];
            StartCoroutine(MoveTowards(someEnemies, 0));
        }

        _wait += Time.deltaTime;
    }

    IEnumerator MoveTowards(Transform enemy, float elapsedTime)
    {
        while (elapsedTime < 1)
        {
            enemy.position = Vector2.MoveTowards(enemy.position, _targetPos, Time.deltaTime * _speed);

            if (enemy.position == transform.position) {
                ScoreHelper.Calculate(PointsType.Enemy);
                enemy.position = new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0);
                break;
            }
            
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }
}
