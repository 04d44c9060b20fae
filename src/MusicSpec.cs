using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A music track and the moods of the hero for which MusicManager fades it in.
/// </summary>
[Serializable]
public class MusicSpec
{
    public AudioSource source;
    public List<Mood> moods;
}
