using Assets.Scripts.Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = System.Random;

public class ShieldScript : MonoBehaviour
{
    private float Radius;
    private Random _random;
    public Animator _animator;
    private AudioSource _audioSource;

    // Use this for initialization
    void Start()
    {
        _random = new Random();
        // Radius is never assigned, so it is 0 and the shield starts at the origin.
        transform.position = new Vector3(0, Radius, 0);
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        var axisx = Input.GetAxisRaw("Horizontal");
        // GetAxisRaw returns -1, 0 or 1, so the shield turns 540 degrees a second (9 a frame at 60
        // frames a second), whatever the frame rate.
        transform.Rotate(new Vector3(0, 0, -axisx * 540 * Time.deltaTime), Space.Self);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        _audioSource.Play();
        // Translate adds the spawn offset to the object's current position instead of setting it,
        // so a blocked object is pushed outward.
        collider.transform.Translate(new Vector3(AxisHelper.GetX(_random), AxisHelper.GetY(_random)));
        _animator.SetTrigger("RunRed");
    }
}
