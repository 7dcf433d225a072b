/*
 * Plays a collision sound and a short punch animation when this object's 2D collider hits
 * something tagged BrightnessCollider or BackgroundCollider, shaking brightnessBar or background.
 * The one DOTween sequence in mySequence acts as a lock: a new punch starts only when the previous
 * one is no longer playing.
 */
using UnityEngine;
using DG.Tweening;

public class CollideStartTween_BossBrightness : MonoBehaviour
{
    public Transform brightnessBar;
    public Transform background;
    public AudioClip collide;
    Sequence mySequence;

    void Start()
    {
        // An empty sequence here makes mySequence non-null, which both collision checks require
        // before the first punch can start.
        mySequence = DOTween.Sequence();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "BrightnessCollider" && mySequence != null && !mySequence.IsPlaying())
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(collide);
            mySequence = DOTween.Sequence();
            // The scale punch and the position punch are both inserted at time 0, so they play
            // together over 0.3 seconds.
            mySequence.Insert(0, brightnessBar.transform.DOPunchScale(new Vector3(0.09f, 0.09f, 0), 0.3f, 10, 1.0f));
            mySequence.Insert(0, brightnessBar.transform.DOPunchPosition(new Vector3(0.09f, 0.09f, 0.09f), 0.3f, 10, 1.0f));
            mySequence.Play();
        }
        if (collision.collider.tag == "BackgroundCollider" && mySequence != null && !mySequence.IsPlaying())
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(collide);
            mySequence = DOTween.Sequence();
            mySequence.Insert(0, background.transform.DOPunchScale(new Vector3(0.09f, 0.09f, 0), 0.3f, 10, 1.0f));
            mySequence.Insert(0, background.transform.DOPunchPosition(new Vector3(0.09f, 0.09f, 0.09f), 0.3f, 10, 1.0f));
            mySequence.Play();
        }
    }
}
