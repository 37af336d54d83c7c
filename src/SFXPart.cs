/*
 * Wraps one AudioSource with a purpose name, a priority and a cutoff time so that SFXControl can
 * start it and track when it finishes. Play sets isPlaying, and Update clears it when the clip
 * stops or passes cutoffTime. If that play asked for a report, Update then calls PriorityComplete
 * once on the object tagged SFXControl.
 */
using UnityEngine;

////////////////////////////////////////////////////////////////////////////////////////
//// Class SFXPart is a part of Script "SoundEffectsManager->SFX" Prefab.
//// This is an individual sound-playing object managed by the SFXControl class.
////////////////////////////////////////////////////////////////////////////////////////

public class SFXPart : MonoBehaviour
{
    public string Purpose;
    public int Priority;
    public float cutoffTime;
    bool isPlaying;
    bool reportWhenDone;
    float inspectorCutoffTime;

    public float startTime;
    public float maxVolume = 1;

    public float Volume
    {
        get
        {
            // Returns the scaled source volume, so a read differs from the value set: setting 0.8
            // with maxVolume 0.5 reads back 0.4.
            return audio.volume;
        }
        set
        {
            audio.volume = value * maxVolume;
        }
    }

    public bool Mute
    {
        get
        {
            return audio.mute;
        }
        set
        {
            audio.mute = value;
        }
    }

    public AudioClip Clip
    {
        set
        {
            audio.clip = value;
        }
    }

    public bool Loop
    {
        get
        {
            return audio.loop;
        }
        set
        {
            audio.loop = value;
        }
    }

    public bool IsPlaying
    {
        get
        {
            return isPlaying;
        }
    }

    void Awake()
    {
        reportWhenDone = false;
        isPlaying = false;
        // The inspector cutoff is kept so that the one- and two-argument Play overloads undo a
        // cutoff passed to the three-argument overload.
        inspectorCutoffTime = cutoffTime;
    }

    void Update()
    {
        if(isPlaying)
        {
            // Clearing isPlaying at the cutoff does not stop the source; it only frees the part to
            // be started again.
            if(!audio.isPlaying || audio.time > cutoffTime)
            {
                isPlaying = false;
            }
        }

        if(reportWhenDone && !isPlaying)
        {
            ((SFXControl)GameObject.FindWithTag("SFXControl").GetComponent("SFXControl")).PriorityComplete(Priority);
            reportWhenDone = false;
        }
    }

    public void Play(bool report)
    {
        cutoffTime = inspectorCutoffTime;

        audio.time = startTime;
        audio.Play();

        isPlaying = true;
        reportWhenDone = report;
    }

    public void Play(bool report, float time)
    {
        cutoffTime = inspectorCutoffTime;

        audio.time = time;
        audio.Play();

        isPlaying = true;
        reportWhenDone = report;
    }

    public void Play(bool report, float time, float cutoff)
    {
        cutoffTime = cutoff;

        audio.time = time;
        audio.Play();

        isPlaying = true;
        reportWhenDone = report;
    }
}
