/*
 * Loads one-shot sound effects and plays each one as its own instance, kept in Playing until it
 * finishes. Load must run before Play. LoadAll maps every value of an enum to a .wav file named
 * after the enum type and value, and AudioPlayer reuses LoadAll and FromFile. Update disposes
 * stopped instances and drops them from the list, and SetVolume changes both the stored volume and
 * every live instance.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Voxterium.Entity.FriendlyWeapons;

public enum Sound
{
    ButtonHover,
    MenuHover,
    Hover,
    Typing,
    Explosion,
    ExplodeSpacebrick,
    NodeShot,
    MissileSplit,
    FlakBurst,
    WeaponPlasma,
    WeaponInjection,
    WeaponCursor
}

public static class SoundPlayer
{
    public static readonly List<SoundEffectInstance> Playing = new List<SoundEffectInstance>();
    static Dictionary<Sound, SoundEffect> effects;
    static Dictionary<PowerUpType, SoundEffect> powerUps;
    static float volume;

    public static void Load(ContentManager content)
    {
        effects = LoadAll<Sound>(content);
        powerUps = LoadAll<PowerUpType>(content);
        volume = SettingsFile.SoundVolume;
    }

    /// <summary>
    /// Example: Sound.Typing maps to Sounds/Sound/Typing.wav under the content root.
    /// </summary>
    internal static Dictionary<T, SoundEffect> LoadAll<T>(ContentManager content) where T : struct, Enum
    {
        Dictionary<T, SoundEffect> sounds = new Dictionary<T, SoundEffect>();
        foreach (T value in Enum.GetValues<T>())
        {
            sounds[value] = FromFile(content, typeof(T).Name + "/" + value);
        }
        return sounds;
    }

    internal static SoundEffect FromFile(ContentManager content, string name)
    {
        // The file is read straight from the application directory rather than through the
        // ContentManager's pipeline; only its RootDirectory is used.
        return SoundEffect.FromFile(AppContext.BaseDirectory + content.RootDirectory + "/Sounds/" + name + ".wav");
    }

    public static void Update()
    {
        // Disposing inside the loop and removing afterwards keeps the list unchanged while it is
        // being enumerated.
        foreach (SoundEffectInstance instance in Playing)
        {
            if (instance.State == SoundState.Stopped)
            {
                instance.Dispose();
            }
        }
        Playing.RemoveAll(instance => instance.IsDisposed);
    }

    public static void Play(Sound effect)
    {
        Play(effects[effect]);
    }

    public static void Play(PowerUpType kind)
    {
        Play(powerUps[kind]);
    }

    /// <summary>
    /// Each call makes a new instance, so the same effect can overlap with itself.
    /// </summary>
    static void Play(SoundEffect sound)
    {
        SoundEffectInstance instance = sound.CreateInstance();
        instance.Volume = volume;
        instance.Play();
        Playing.Add(instance);
    }

    public static void SetVolume(float value)
    {
        volume = value;
        foreach (SoundEffectInstance instance in Playing)
        {
            instance.Volume = volume;
        }
    }
}
