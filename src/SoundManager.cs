/*
 * Plays the scene's sound effects through static calls. Awake looks up six objects by name into
 * shared static fields and keeps this manager across scene loads. Each Play method starts the
 * audio on its object when that object has an audio component.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static GameObject click, shutter, stars, buy, popout, poeni;
    void Awake()
    {
        click = GameObject.Find("SoundClick");
        shutter = GameObject.Find("SoundShutter");
        stars = GameObject.Find("SoundStars");
        buy = GameObject.Find("SoundBuy");
        popout = GameObject.Find("SoundPopout");
        poeni = GameObject.Find("SoundPoeni");
        DontDestroyOnLoad(this.gameObject);
        
    }
    void Start()
    {
    
    }

    void Update()
    {
    
    }

    public static void PlayClick()
    {
        {
            if (click.audio != null)
            {
                click.audio.Play();
            }
           
        }

    }

    public static void PlayShutter()
    {
        if (shutter.audio != null)
        {
            shutter.audio.Play();
        }
      
    }

    public static void PlayStars()
    {
        if (stars.audio != null)
        {
            stars.audio.Play();
        }
      
    }

    public static void PlayBuy()
    {
        if (buy.audio != null)
        {
            buy.audio.Play();
        }
    }

    public static void PlayPopout()
    {
        if (popout.audio != null)
        {
            popout.audio.Play();
        }
    }

    public static void PlayPoeni()
    {
        if (poeni.audio != null)
        {
            poeni.audio.Play();
        }
    }

    /// <summary>
    /// PlayThumbnail and PlayCategory reuse the click and stars sounds, so changing those objects
    /// changes these sounds too.
    /// </summary>
    public static void PlayThumbnail()
    {
        PlayClick();
    }

    public static void PlayCategory()
    {
        PlayStars();
    }
}
