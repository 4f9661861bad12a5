using System;

/// <summary>
/// How strict a song's session is: how far from a beat, before or after, a move still hits it.
/// </summary>
[Serializable]
public class SessionDifficultySettings
{
    public float HitWindowInMs;
}
