/*
 * Plays one music track or cue at a time through the single Song instance. Load must run first: it
 * fills the per-Track sounds, two named cues and the starting volume. Play(Track) remembers the
 * track, so that PlaySong can resume it and Update can restart it once it stops while music is on.
 * Play(string) plays a cue once and leaves that remembered track unchanged.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

public enum Track
{
    Menu,
    Pause,
    Level,
    Idle
}

public static class AudioPlayer
{
    public static SoundEffectInstance Song;
    static Dictionary<Track, SoundEffect> tracks;
    static readonly Dictionary<string, SoundEffect> cues = new Dictionary<string, SoundEffect>();
    static SoundEffect songSound;
    static Track current;
    static bool musicOn = true;
    static float volume;

    public static void Load(ContentManager content)
    {
        tracks = SoundPlayer.LoadAll<Track>(content);
        // Each cue name comes from StringTable by id and serves both as the dictionary key and as
        // the file name under Cue/.
        foreach (int id in new[] { 1909441674, 1909441741 })
        {
            cues[StringTable.Get(id)] = SoundPlayer.FromFile(content, "Cue/" + StringTable.Get(id));
        }
        volume = SettingsFile.MusicVolume;
    }

    public static void Update()
    {
        // A cue is not looped, so when it ends this restarts the last Track.
        if (musicOn && Song != null && Song.State == SoundState.Stopped)
        {
            Play(current);
        }
    }

    public static void Play(Track track)
    {
        current = track;
        Start(tracks[track], true);
    }

    public static void Play(string cue)
    {
        Start(cues[cue], false);
    }

    static void Start(SoundEffect sound, bool loop)
    {
        // Asking for the sound that is already playing leaves it running instead of starting it
        // over.
        if (sound == songSound && Song != null && Song.State == SoundState.Playing)
        {
            return;
        }
        // The old instance is disposed before the musicOn check, so with music off any current
        // sound still stops.
        StopSong();
        if (!musicOn)
        {
            return;
        }
        songSound = sound;
        Song = sound.CreateInstance();
        Song.IsLooped = loop;
        Song.Volume = volume;
        Song.Play();
    }

    public static void ToggleMusic()
    {
        PlaySong(!musicOn);
    }

    public static void PlaySong(bool on)
    {
        musicOn = on;
        if (on)
        {
            Play(current);
        }
        else
        {
            StopSong();
        }
    }

    public static void StopSong()
    {
        if (Song != null)
        {
            Song.Dispose();
        }
        Song = null;
    }

    public static void SetVolume(float value)
    {
        volume = value;
        if (Song != null)
        {
            Song.Volume = volume;
        }
    }
}
