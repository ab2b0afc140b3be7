/*
 * Plays the Up Spikes Kill animation when an object named exactly Player enters the trigger; the
 * name is checked, not the tag.
 */
using UnityEngine;

public class SpikesPlatform : MonoBehaviour
{
    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Player")
        {
            anim.Play("Up Spikes Kill");
        }
    }
}
