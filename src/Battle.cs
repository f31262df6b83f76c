/*
 * Deals a fixed hit to animals whose colliders enter this object's trigger, picking the health
 * component from the collider's tag. After the hit it checks whether the animal survived:
 * survivors get a hit reaction on a child HitMove and their species' sound, while a killing blow
 * stops the audio. With the damage of 20, a 100 Hp animal dies on the fifth entry and a 250 Hp one
 * on the thirteenth, since 250 minus 12 hits leaves 10.
 */
using UnityEngine;

public class Battle : MonoBehaviour
{
    /// <summary>
    /// Damage applied per trigger entry, whatever the animal.
    /// </summary>
    private float atk = 20;

    /// <summary>
    /// One shared source for all animal cries; a new cry starts only when nothing is playing, so
    /// cries never overlap.
    /// </summary>
    private AudioSource adAnimals;
    public AudioClip bull;
    public AudioClip pig;
    public AudioClip goat;
    public AudioClip bear;
    public AudioClip wolf;
    public AudioClip dear;
    void Start()
    {
        adAnimals = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each tagged collider is expected to carry the matching component and a HitMove in itself or
    /// a child, or GetComponent returns null.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "bear")
        {
            other.GetComponent<AnimalHP>().Hurted(atk);
            // isDie is read after Hurted, so the hit that kills lands in the else branch.
            if (other.GetComponent<AnimalHP>().isDie == false)
            {
                other.GetComponentInChildren<HitMove>().HitM();
                if (adAnimals.isPlaying == false)
                {
                    adAnimals.PlayOneShot(bear);
                }
            }
            else
            {
                // Silences any cry still playing when the animal dies.
                adAnimals.Stop();
            }
        }

        if (other.tag=="pig")
        {
            other.GetComponent<Pig>().Hurted(atk);
            if (other.GetComponent<Pig>().isDie == false)
            {
                other.GetComponentInChildren<HitMove>().HitM();
                if (adAnimals.isPlaying == false)
                {
                    adAnimals.PlayOneShot(pig);
                }
            }
            else
            {
                adAnimals.Stop();
            }

        }

        if (other.tag=="wolf")
        {
            other.GetComponent<Wolf>().Hurted(atk);
            if (other.GetComponent<Wolf>().isDie == false)
            {
                other.GetComponentInChildren<HitMove>().HitM();
                if (adAnimals.isPlaying == false)
                {
                    adAnimals.PlayOneShot(wolf);
                }
            }
            else
            {
                adAnimals.Stop();
            }
        }
        if (other.tag=="goat")
        {
            other.GetComponent<Goat>().Hurted(atk);
            if (other.GetComponent<Goat>().isDie == false)
            {
                other.GetComponentInChildren<HitMove>().HitM();
                if (adAnimals.isPlaying == false)
                {
                    adAnimals.PlayOneShot(goat);
                }
            }
            else
            {
                adAnimals.Stop();
            }
        }

        if (other.tag=="bull")
        {
            other.GetComponent<Bull>().Hurted(atk);
            if (other.GetComponent<Bull>().isDie == false)
            {
                other.GetComponentInChildren<HitMove>().HitM();
                if (adAnimals.isPlaying == false)
                {
                    adAnimals.PlayOneShot(bull);
                }
            }
            else
            {
                adAnimals.Stop();
            }
        }

        if (other.tag=="dear")
        {
            other.GetComponent<Dear>().Hurted(atk);
            if (other.GetComponent<Dear>().isDie == false)
            {
                other.GetComponentInChildren<HitMove>().HitM();
                if (adAnimals.isPlaying == false)
                {
                    adAnimals.PlayOneShot(dear);
                }
            }
            else
            {
                adAnimals.Stop();
            }
        }
    }
}
