/*
 * Groups the child SFXPart components by the purpose names in SFXList and plays them on request.
 * Start builds one list per SFXList entry, so the priority and voice methods can reach fixed
 * groups 0 and 1. Priority and voice playback lower every part with a higher Priority to 40% of
 * the saved effect volume. The playing part then calls PriorityComplete from its Update to restore
 * them. Start must run before any play method, because SFXParts stays null until then.
 */
using UnityEngine;
using System.Collections.Generic;


////////////////////////////////////////////////////////////////////////////////////////
//// Class SFXControl is a part of Script "SoundEffectsManager->SFX" Prefab.
//// This is a manager for all sound effects, which hooks together numerous SFXPart instances.
////////////////////////////////////////////////////////////////////////////////////////

public class SFXControl : MonoBehaviour
{
    /// <summary>
    /// Purpose names in group order; entry 0 needs at least one matching child for the priority
    /// methods and entry 1 for PlayVoiceSound, since both take the first part of their group
    /// directly.
    /// </summary>
    public string[] SFXList = new string[] {};

    List<List<SFXPart>> SFXParts;

    void Start()
    {
        // A purpose with no matching child still adds an empty group, so group i stays purpose i.
        SFXParts = new List<List<SFXPart>>();
        float volumeSetting = ((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).userSettings.soundEffectVolume;

        for(int i = 0; i < SFXList.Length; i++)
        {
            List<SFXPart> parts = new List<SFXPart>();

            foreach(Transform child in transform)
            {
                SFXPart childPart = (SFXPart)child.GetComponent("SFXPart");

                // A child is checked against every entry, so a purpose listed twice puts the same
                // part in two groups.
                if(childPart.Purpose == SFXList[i])
                {
                    childPart.Volume = volumeSetting;
                    parts.Add(childPart);
                }
            }

            SFXParts.Add(parts);
        }
    }

    public void PlaySound(string purpose)
    {
        // If rune sound is turned off and the sound is a rune sound, return
        if (purpose == "Rune Click" || purpose == "Rune Drag" || purpose == "Rune Drag Fail")
        {
            if (!((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).userSettings.runeSoundOn)
            {
                return;
            }
        }

        for(int i = 0; i < SFXList.Length; i++)
        {
            List<SFXPart> parts = SFXParts[i];

            foreach(SFXPart part in parts)
            {
                // Only the first idle part with this purpose plays, searching groups in list
                // order; if every matching part is busy, the call does nothing.
                if(part.Purpose == purpose && !part.IsPlaying)
                {
                    part.Play(false);

                    return;
                }
            }
        }
    }

    public void PlaySound(string purpose, AudioClip soundClip, float cutoffTime = 0f)
    {
        // These purposes take the caller's clip and start every idle matching part, not just one,
        // each from its own startTime; any other purpose ignores the clip.
        if(purpose == "Gear" || purpose == "Spell" || purpose == "Boss Death" || purpose == "Wave")
        {
            for(int i = 0; i < SFXList.Length; i++)
            {
                List<SFXPart> parts = SFXParts[i];

                foreach(SFXPart part in parts)
                {
                    if(part.Purpose == purpose && !part.IsPlaying)
                    {
                        part.Clip = soundClip;
                        part.Play(false, part.startTime, cutoffTime);
                    }
                }
            }
        }
        else
        {
            PlaySound(purpose);
        }
    }

    public void PlayPrioritySound(AudioClip soundClip)
    {
        // One part serves every priority sound, so a call made while it is still playing is
        // dropped, not queued.
        SFXPart part = SFXParts[0][0];

        if(!part.IsPlaying)
        {
            part.Clip = soundClip;
            MuteByPriority(true, 1);
            // Report true makes the part call PriorityComplete with its own Priority once it stops
            // or passes its cutoff, restoring the volumes lowered just before.
            part.Play(true);
        }
    }

    public void PlayPrioritySound(AudioClip soundClip, float startTime)
    {
        SFXPart part = SFXParts[0][0];

        if(!part.IsPlaying)
        {
            part.Clip = soundClip;
            MuteByPriority(true, 1);
            part.Play(true, startTime);
        }
    }

    public void PlayPrioritySound(AudioClip soundClip, float startTime, float cutoffTime)
    {
        SFXPart part = SFXParts[0][0];

        if(!part.IsPlaying)
        {
            part.Clip = soundClip;
            MuteByPriority(true, 1);
            part.Play(true, startTime, cutoffTime);
        }
    }

    public void PriorityComplete(int priority)
    {
        MuteByPriority(false, priority);
    }

    public void PlayVoiceSound(AudioClip soundClip, float startTime, float cutoffTime)
    {
        // Unlike the priority methods, this skips the IsPlaying check, so a new call restarts the
        // part with the new clip.
        SFXPart part = SFXParts[1][0];

        part.Clip = soundClip;
        MuteByPriority(true, 1);
        part.Play(true, startTime, cutoffTime);
    }

    public void SetVolume(float volume)
    {
        // GameSettings is not updated here, so a later MuteByPriority resets volumes from the
        // saved setting rather than from this value.
        for(int i = 0; i < SFXList.Length; i++)
        {
            List<SFXPart> parts = SFXParts[i];

            foreach(SFXPart part in parts)
            {
                part.Volume = volume;
            }
        }
    }

    void MuteByPriority(bool mute, int priority)
    {
        float volumeSetting = ((GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings")).userSettings.soundEffectVolume;

        for(int i = 0; i < SFXList.Length; i++)
        {
            List<SFXPart> parts = SFXParts[i];

            foreach(SFXPart part in parts)
            {
                // Only parts with Priority strictly above the level change. Example: setting 0.5,
                // mute true, priority 1 asks parts of Priority 2 for 0.2, which each part scales
                // again by its maxVolume.
                if(part.Priority > priority)
                {
                    if(mute)
                        part.Volume = 0.4f * volumeSetting;
                    else
                        part.Volume = volumeSetting;
                }
            }
        }
    }
}
