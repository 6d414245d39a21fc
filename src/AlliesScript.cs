/*
 * Spawns one clone of each of four ally prefabs at random spots away from the centre and keeps
 * pulling them toward this object's position. Every frame, Update starts a roughly one-second
 * MoveTowards coroutine on a randomly chosen clone. A clone that arrives adds AllyG points to the
 * shared ScoreHelper total and is sent back out to a new random spot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Helpers;
using UnityEngine;
using Random = System.Random;

public class AlliesScript : MonoBehaviour
{
    public Transform Ally1;
    public Transform Ally2;
    public Transform Ally3;
    public Transform Ally4;

    private Vector3 _targetPos;

    private List<Transform> _alliesClones;
    private Random _random;

    private float _speed = 0.35f;
    
    void Start()
    {
        _alliesClones = new List<Transform>();
        _random = new Random();
        _targetPos = transform.position;
        // The loop body runs once, so each prefab is cloned exactly once.
        for (var i = 0; i < 1; i++)
        {
            _alliesClones.Add(Instantiate(Ally1, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
            _alliesClones.Add(Instantiate(Ally2, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
            _alliesClones.Add(Instantiate(Ally3, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
            _alliesClones.Add(Instantiate(Ally4, new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0), Quaternion.identity));
        }
    }

    void Update()
    {
        // The coroutines overlap, so several of them can move the same clone at once, and it then
        // advances faster.
        var someAllies = _alliesClones[_random.Next(0, _alliesClones.Count)];
        StartCoroutine(MoveTowards(someAllies, 0));
    }

    IEnumerator MoveTowards(Transform ally, float elapsedTime)
    {
        while (elapsedTime < 1)
        {
            // Next(1, 3) yields 1 or 2, so each step is either full or halved: at a deltaTime of
            // 0.016 that is 0.0056 or 0.0028 units.
            ally.position = Vector2.MoveTowards(ally.position, _targetPos, Time.deltaTime * _speed / _random.Next(1, 3));

            if (ally.position == transform.position) {
                ScoreHelper.Calculate(PointsType.AllyG);
                ally.position = new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random), 0);
                break;
            }
            
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }
}
