using System;
using System.Xml;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Class handling Settings file I/O and Operations
/// </summary>
public static class SettingsFile
{
    /// <summary>
    /// the name of the current player
    /// </summary>
    public static string PlayerName;

    /// <summary>
    /// The Resolution
    /// </summary>
    public static ScreenResolution Resolution;

    /// <summary>
    /// whether the game runs in a window
    /// </summary>
    public static bool IsWindowed;

    /// <summary>
    /// the holder for the music enabled boolean
    /// </summary>
    private static bool musicEnabled;

    /// <summary>
    /// the anti aliasing mode
    /// </summary>
    public static AntiAliasing AntiAliasing;

    /// <summary>
    /// whether the music is locked off
    /// </summary>
    public static bool IsLocked;

    /// <summary>
    /// the music volume
    /// </summary>
    public static float MusicVolume;

    /// <summary>
    /// the sound volume
    /// </summary>
    public static float SoundVolume;

    /// <summary>
    /// the control scheme
    /// </summary>
    public static InputDevice ControlScheme;

    /// <summary>
    /// the ambient volume
    /// </summary>
    public static float AmbientVolume;

    /// <summary>
    /// the voice volume
    /// </summary>
    public static float VoiceVolume;

    /// <summary>
    /// the interface volume
    /// </summary>
    public static float UiVolume;

    /// <summary>
    /// whether to show tooltips
    /// </summary>
    public static bool ShowTooltips;

    /// <summary>
    /// whether to show subtitles
    /// </summary>
    public static bool ShowSubtitles;

    /// <summary>
    /// whether to save automatically
    /// </summary>
    public static bool AutoSave;

    /// <summary>
    /// whether to show the frame rate
    /// </summary>
    public static bool ShowFps;

    /// <summary>
    /// the amount of particles
    /// </summary>
    public static ParticleAmount ParticleDensity;

    /// <summary>
    /// the color mode
    /// </summary>
    public static ColorMode ColorEffect;

    /// <summary>
    /// the background speed
    /// </summary>
    public static BackgroundSpeed TransitionSpeed;

    /// <summary>
    /// the code of the current language
    /// </summary>
    public static string LanguageCode;

    /// <summary>
    /// the text speed
    /// </summary>
    public static float TextSpeed = 1f;

    /// <summary>
    /// the scroll speed
    /// </summary>
    public static float ScrollSpeed = 10f;

    /// <summary>
    /// whether the music is enabled
    /// </summary>
    public static bool GetMusicEnabled()
    {
        return musicEnabled;
    }

    /// <summary>
    /// Sets whether the music is enabled; it stays off while locked.
    /// </summary>
    /// <param name="value">
    /// </param>
    public static void SetMusicEnabled(bool value)
    {
        if (IsLocked)
        {
            musicEnabled = false;
            return;
        }
        musicEnabled = value;
    }

    /// <summary>
    /// Read the Settings from the settings file.
    /// </summary>
    public static void Load()
    {
        // if the settings file is there
        if (ContentLoader.FileExists(ContentLoader.SaveFolder + StringTable.Get(1909444720)))
        {
            // parse out the game settings from the settings file
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(ContentLoader.SaveFolder + StringTable.Get(1909444720));

            XmlNode docXml = doc.DocumentElement;
            XmlNode node = docXml.SelectSingleNode(StringTable.Get(1909444706));
            if (!Enum.TryParse(node.InnerText, out Resolution)) { Resolution = ScreenResolution.R1024X768; }

            node = docXml.SelectSingleNode(StringTable.Get(1909444691));
            IsWindowed = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            node = docXml.SelectSingleNode(StringTable.Get(1909444796));
            PlayerName = node.InnerText.ToUpper();

            node = docXml.SelectSingleNode(StringTable.Get(1909444787));
            SetMusicEnabled(node.InnerText.ToUpper() == StringTable.Get(1909442746));

            node = docXml.SelectSingleNode(StringTable.Get(1909444774));
            if (!Enum.TryParse(node.InnerText, out AntiAliasing)) { AntiAliasing = AntiAliasing.Off; }

            node = docXml.SelectSingleNode(StringTable.Get(1909444767));
            IsLocked = node.InnerText.ToUpper() == StringTable.Get(1909442746);
            if (IsLocked)
            {
                SetMusicEnabled(false);
            }

            // Sound Settings
            node = docXml.SelectSingleNode(StringTable.Get(1909442108));
            if (!float.TryParse(node.InnerText, out MusicVolume)) { MusicVolume = 0.5f; }
            if (MusicVolume < 1 && MusicVolume != 0 || MusicVolume > 100)
            {
                MusicVolume = 0.5f; // not a 0-100 value
            }
            else
            {
                MusicVolume = MusicVolume / 100;
            }

            node = docXml.SelectSingleNode(StringTable.Get(1909440517));
            if (!float.TryParse(node.InnerText, out SoundVolume)) { SoundVolume = 0.5f; }
            if (SoundVolume < 1 && SoundVolume != 0 || SoundVolume > 100)
            {
                SoundVolume = 0.5f; // not a 0-100 value
            }
            else
            {
                SoundVolume = SoundVolume / 100;
            }

            node = docXml.SelectSingleNode(StringTable.Get(1909444747));
            if (!Enum.TryParse(node.InnerText, out ControlScheme)) { ControlScheme = InputDevice.Mouse; }

            node = docXml.SelectSingleNode(StringTable.Get(1909444857));
            if (!float.TryParse(node.InnerText, out AmbientVolume)) { AmbientVolume = 0.5f; }
            if (AmbientVolume < 1 && AmbientVolume != 0 || AmbientVolume > 100)
            {
                AmbientVolume = 0.5f; // not a 0-100 value
            }
            else
            {
                AmbientVolume = AmbientVolume / 100;
            }

            node = docXml.SelectSingleNode(StringTable.Get(1909444832));
            if (!float.TryParse(node.InnerText, out VoiceVolume)) { VoiceVolume = 0.5f; }
            if (VoiceVolume < 1 && VoiceVolume != 0 || VoiceVolume > 100)
            {
                VoiceVolume = 0.5f; // not a 0-100 value
            }
            else
            {
                VoiceVolume = VoiceVolume / 100;
            }

            node = docXml.SelectSingleNode(StringTable.Get(1909444810));
            if (!float.TryParse(node.InnerText, out UiVolume)) { UiVolume = 0.5f; }
            if (UiVolume < 1 && UiVolume != 0 || UiVolume > 100)
            {
                UiVolume = 0.5f; // not a 0-100 value
            }
            else
            {
                UiVolume = UiVolume / 100;
            }

            node = docXml.SelectSingleNode(StringTable.Get(1909444910));
            if (!Enum.TryParse(node.InnerText, out ParticleDensity)) { ParticleDensity = ParticleAmount.Normal; }

            node = docXml.SelectSingleNode(StringTable.Get(1909444894));
            LanguageCode = node.InnerText;

            node = docXml.SelectSingleNode(StringTable.Get(1909444877));
            ShowTooltips = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            node = docXml.SelectSingleNode(StringTable.Get(1909444986));
            ShowSubtitles = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            node = docXml.SelectSingleNode(StringTable.Get(1909444964));
            AutoSave = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            node = docXml.SelectSingleNode(StringTable.Get(1909444954));
            ShowFps = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            try
            {
                node = docXml.SelectSingleNode(StringTable.Get(1909444936));
                if (!Enum.TryParse(node.InnerText, out TransitionSpeed)) { TransitionSpeed = BackgroundSpeed.Fast; }
            }
            catch
            {
                // assume fast is wanted if the settings are off
                TransitionSpeed = BackgroundSpeed.Fast;
            }
            try
            {
                node = docXml.SelectSingleNode(StringTable.Get(1909445046));
                if (!Enum.TryParse(node.InnerText, out ColorEffect)) { ColorEffect = ColorMode.ColorShift; }
            }
            catch
            {
                // assume Color Shift if the settings are off
                ColorEffect = ColorMode.ColorShift;
            }
        }
        else
        {
            // Create the settings file and populate it with the default settings.
            // Find the current resolution
            DisplayMode dm = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
            int width = dm.Width;
            int height = dm.Height;
            switch (width)
            {
                case 800: Resolution = ScreenResolution.R800X600; break;
                case 1024: Resolution = ScreenResolution.R1024X768; break;
                case 1280:
                    switch (height)
                    {
                        case 720: Resolution = ScreenResolution.R1280X720; break;
                        case 768: Resolution = ScreenResolution.R1280X768; break;
                        case 800: Resolution = ScreenResolution.R1280X800; break;
                        case 960: Resolution = ScreenResolution.R1280X960; break;
                        case 1024: Resolution = ScreenResolution.R1280X1024; break;
                        default: Resolution = ScreenResolution.R1280X960; break;
                    }
                    break;
                case 1360: Resolution = ScreenResolution.R1360X768; break;
                case 1366: Resolution = ScreenResolution.R1366X768; break;
                case 1440: Resolution = ScreenResolution.R1440X900; break;
                case 1600: switch (height)
                    {
                        case 900: Resolution = ScreenResolution.R1600X900; break;
                        case 1200: Resolution = ScreenResolution.R1600X1200; break;
                        default: Resolution = ScreenResolution.R1600X900; break;
                    }
                    break;
                case 1680: Resolution = ScreenResolution.R1680X1050; break;
                case 1920:
                    switch (height)
                    {
                        case 1080: Resolution = ScreenResolution.R1920X1080; break;
                        case 1200: Resolution = ScreenResolution.R1920X1200; break;
                        default: Resolution = ScreenResolution.R1920X1080; break;
                    }
                    break;
                case 2560: Resolution = ScreenResolution.R2560X1440; break;
                default: Resolution = ScreenResolution.R1024X768; break;
            }

            SetMusicEnabled(true);
            AntiAliasing = AntiAliasing.Off;
            IsLocked = false;
            IsWindowed = false;

            // sound defaults
            MusicVolume = 0.9f;
            SoundVolume = 0.9f;
            ControlScheme = InputDevice.Mouse;
            ShowSubtitles = false;
            ShowFps = false;
            AutoSave = false;
            AmbientVolume = 0.5f;
            VoiceVolume = 0.5f;
            UiVolume = 0.5f;
            ParticleDensity = ParticleAmount.Lots;

            PlayerName = string.Empty;
            LanguageCode = StringTable.Get(1909445031);
            TransitionSpeed = BackgroundSpeed.Fast;
            ColorEffect = ColorMode.ColorShift;

            // write to the settings file
            Save();
        }
    }

    /// <summary>
    /// Write the current Settings to the settings file.
    /// </summary>
    public static void Save()
    {
        if (IsLocked)
        {
            SetMusicEnabled(false);
        }
        XmlDocument doc = new XmlDocument();

        XmlDeclaration dec = doc.CreateXmlDeclaration(StringTable.Get(1909444643), StringTable.Get(1909444629), null);
        doc.InsertBefore(dec, doc.DocumentElement);

        XmlElement root = doc.CreateElement(StringTable.Get(1909445013));
        doc.AppendChild(root);

        XmlElement element = doc.CreateElement(StringTable.Get(1909444706));
        XmlText text = doc.CreateTextNode(Resolution.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444691));
        text = doc.CreateTextNode(IsWindowed.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444796));
        text = doc.CreateTextNode(PlayerName);
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444787));
        text = doc.CreateTextNode(GetMusicEnabled().ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444774));
        text = doc.CreateTextNode(AntiAliasing.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444767));
        text = doc.CreateTextNode(IsLocked.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        // Sound Settings
        int amt = (int)(MusicVolume * 100);
        element = doc.CreateElement(StringTable.Get(1909442108));
        text = doc.CreateTextNode(amt.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        amt = (int)(SoundVolume * 100);
        element = doc.CreateElement(StringTable.Get(1909440517));
        text = doc.CreateTextNode(amt.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444747));
        text = doc.CreateTextNode(ControlScheme.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        amt = (int)(AmbientVolume * 100);
        element = doc.CreateElement(StringTable.Get(1909444857));
        text = doc.CreateTextNode(amt.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        amt = (int)(VoiceVolume * 100);
        element = doc.CreateElement(StringTable.Get(1909444832));
        text = doc.CreateTextNode(amt.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        amt = (int)(UiVolume * 100);
        element = doc.CreateElement(StringTable.Get(1909444810));
        text = doc.CreateTextNode(amt.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444877));
        text = doc.CreateTextNode(ShowTooltips.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444986));
        text = doc.CreateTextNode(ShowSubtitles.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444954));
        text = doc.CreateTextNode(ShowFps.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444964));
        text = doc.CreateTextNode(AutoSave.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444910));
        text = doc.CreateTextNode(ParticleDensity.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444894));
        text = doc.CreateTextNode(LanguageCode);
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444936));
        text = doc.CreateTextNode(TransitionSpeed.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909445046));
        text = doc.CreateTextNode(ColorEffect.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        doc.Save(ContentLoader.SaveFolder + StringTable.Get(1909444720));
    }

    /// <summary>
    /// Increases the ambient volume by 1%
    /// </summary>
    public static void IncreaseBrightness()
    {
        AmbientVolume += 0.01f;
        if (AmbientVolume > 1)
        {
            AmbientVolume = 1;
        }
    }

    /// <summary>
    /// Decreases the ambient volume by 1%
    /// </summary>
    public static void DecreaseBrightness()
    {
        AmbientVolume -= 0.01f;
        if (AmbientVolume <= 0) // no hitting 0.
        {
            AmbientVolume = 0.01f;
        }
    }
}
