/*
 * Reacts to anything entering this object's trigger by playing its sound and firing the animator
 * trigger that matches the collider's tag.
 */
using UnityEngine;

public class CoreScript : MonoBehaviour
{
    private Animator _animator;
    private AudioSource _audioSource;

    // Use this for initialization
    private void Start()
    {
        _animator = GetComponent<Animator>();
        _audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // The sound plays before the tag checks, so colliders with any other tag still get the
        // sound, just no animation.
        _audioSource.Play();
        
        if (collider.tag == "Enemy")
        {
            _animator.SetTrigger("RunRed");
            return;
        }

        if (collider.tag == "AllyG")
        {
            _animator.SetTrigger("RunGreen");
            return;
        }

        if (collider.tag == "AllyY")
        {
            _animator.SetTrigger("RunYellow");
            return;
        }
    }
}
