/*
 * Shows its GameObject for duration seconds after each Play call, then hides it again. Awake hides
 * it first, and Unity stops calling Update once the object is inactive.
 */
using UnityEngine;

public class MEffectController : MonoBehaviour
{
    public float duration;

    private float timePlayed;

    private bool shouldPlay;

    public void Awake()
    {
        this.gameObject.SetActive(false);
    }

    public void Play()
    {
        this.timePlayed = 0.0f;
        this.shouldPlay = true;
        this.gameObject.SetActive(true);
    }

    public void Update()
    {
        if (this.shouldPlay)
        {
            this.timePlayed += Time.deltaTime;
            if (this.timePlayed > this.duration)
            {
                this.shouldPlay = false;
                this.gameObject.SetActive(false);
            }
        }
    }
}
