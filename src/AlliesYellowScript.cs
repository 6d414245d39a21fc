/*
 * Works like the green allies, with two prefabs and a slower base speed of 0.15. Each frame a
 * random clone gets a one-second coroutine pulling it toward this object, and a clone that arrives
 * scores AllyY and respawns at a random spot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Helpers;
using UnityEngine;
using Random = System.Random;

public class AlliesYellowScript : MonoBehaviour
{
    public Transform Ally1;
    public Transform Ally2;

    private Vector3 _targetPos;

    private List<Transform> _alliesClones;
    private Random _random;

    private float _speed = 0.15f;
    
    void Start()
    {
        _alliesClones = new List<Transform>();
        _random = new Random();
        _targetPos = transform.position;
        for (var i = 0; i < 1; i++)
        {
            _alliesClones.Add(Instantiate(Ally1, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
            _alliesClones.Add(Instantiate(Ally2, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
        }
    }

    void Update()
    {
        var someAllies = _alliesClones[_random.Next(0, _alliesClones.Count)];
        StartCoroutine(MoveTowards(someAllies, 0));
    }

    IEnumerator MoveTowards(Transform ally, float elapsedTime)
    {
        while (elapsedTime < 1)
        {
            // At a deltaTime of 0.016 a step is 0.0024 or 0.0012 units, depending on whether
            // Next(1, 3) gives 1 or 2.
            ally.position = Vector2.MoveTowards(ally.position, _targetPos, Time.deltaTime * _speed / _random.Next(1, 3));

            // Vector2.MoveTowards lands exactly on the target once it is within one step, so this
            // equality can become true; the clone is then moved straight back out so it does not
            // sit at the centre.
            if (ally.position == transform.position) {
                ScoreHelper.Calculate(PointsType.AllyY);
                ally.position = new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0);
                break;
            }
            
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }
}
