/*
 * Holds the game options in public static fields, reads them from an XML file in the save folder
 * and writes them back. Load reads each setting from a child element of the root and falls back
 * per field on unparsable text; if the file is absent it derives a resolution from the current
 * display mode, fills in defaults and calls Save, so the file exists afterwards. Volumes and
 * sensitivities are stored in the file as whole percentages and held in memory as fractions from 0
 * to 1. Glow goes through SetGlowEnabled, which keeps it off while IsGlowUnsupported is set.
 * Element names come from string table entries, and Load and Save use the same entry for each
 * setting.
 */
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
    /// the holder for the glow enabled boolean
    /// </summary>
    private static bool glowEnabled;

    /// <summary>
    /// the anti aliasing mode
    /// </summary>
    public static AntiAliasing AntiAliasing;

    /// <summary>
    /// whether the glow is unsupported (then it stays off)
    /// </summary>
    public static bool IsGlowUnsupported;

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
    /// the mouse sensitivity
    /// </summary>
    public static float MouseSensitivity;

    /// <summary>
    /// the keyboard sensitivity
    /// </summary>
    public static float KeyboardSensitivity;

    /// <summary>
    /// the game pad sensitivity
    /// </summary>
    public static float PadSensitivity;

    /// <summary>
    /// whether the pad sticks are swapped
    /// </summary>
    public static bool FlipSticks;

    /// <summary>
    /// whether the mouse buttons are swapped
    /// </summary>
    public static bool FlipMouseButtons;

    /// <summary>
    /// whether the mouse Y axis is inverted
    /// </summary>
    public static bool InvertY;

    /// <summary>
    /// whether the mouse X axis is inverted
    /// </summary>
    public static bool InvertX;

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
    public static BackgroundSpeed BackgroundSpeed;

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
    /// whether the glow is enabled
    /// </summary>
    public static bool GetGlowEnabled()
    {
        return glowEnabled;
    }

    /// <summary>
    /// Sets whether the glow is enabled; it stays off while unsupported.
    /// </summary>
    /// <param name="value">
    /// </param>
    public static void SetGlowEnabled(bool value)
    {
        // While IsGlowUnsupported is set any request is stored as false, so GetGlowEnabled reports
        // off whatever was asked.
        if (IsGlowUnsupported)
        {
            glowEnabled = false;
            return;
        }
        glowEnabled = value;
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
            // Parsing happens only when the file exists; otherwise the else branch creates it.
            // With XmlResolver null, external references in the document, such as a DTD, are not
            // fetched while loading.
            doc.XmlResolver = null;
            doc.Load(ContentLoader.SaveFolder + StringTable.Get(1909444720));

            // Each setting is a direct child of the root, selected by the same string table entry
            // Save writes it under. SelectSingleNode returns null for a missing element, so a
            // missing element outside the two try blocks makes InnerText throw and ends Load with
            // the remaining fields unchanged.
            XmlNode docXml = doc.DocumentElement;
            XmlNode node = docXml.SelectSingleNode(StringTable.Get(1909444706));
            // Enum.TryParse leaves the enum's default on failure, so the explicit R1024X768 is
            // what an unknown value becomes.
            if (!Enum.TryParse(node.InnerText, out Resolution)) { Resolution = ScreenResolution.R1024X768; }

            node = docXml.SelectSingleNode(StringTable.Get(1909444691));
            // A boolean is true only when the upper-cased text equals one string table entry;
            // anything else, including an empty element, reads as false.
            IsWindowed = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            node = docXml.SelectSingleNode(StringTable.Get(1909444796));
            // The name read from the file is upper-cased, so a name saved in mixed case comes back
            // in capitals.
            PlayerName = node.InnerText.ToUpper();

            node = docXml.SelectSingleNode(StringTable.Get(1909444787));
            // Glow is set before this file's unsupported flag is read, so SetGlowEnabled checks
            // the flag's previous value here.
            SetGlowEnabled(node.InnerText.ToUpper() == StringTable.Get(1909442746));

            node = docXml.SelectSingleNode(StringTable.Get(1909444774));
            // Unknown anti aliasing names fall back to Off.
            if (!Enum.TryParse(node.InnerText, out AntiAliasing)) { AntiAliasing = AntiAliasing.Off; }

            node = docXml.SelectSingleNode(StringTable.Get(1909444767));
            IsGlowUnsupported = node.InnerText.ToUpper() == StringTable.Get(1909442746);
            // Turns glow off again now that the stored flag is known, covering the earlier call
            // that ran with the old flag.
            if (IsGlowUnsupported)
            {
                SetGlowEnabled(false);
            }

            // Sound Settings
            node = docXml.SelectSingleNode(StringTable.Get(1909442108));
            // The file holds percentages: 0, or any value from 1 to 100, is divided by 100, so 75
            // becomes 0.75 and 0 stays 0. Values strictly between 0 and 1 (such as 0.5),
            // negatives, values above 100 and unparsable text fall back to 0.5.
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
            // Sound volume and the three sensitivities below follow the same percentage rule as
            // music volume.
            if (!float.TryParse(node.InnerText, out SoundVolume)) { SoundVolume = 0.5f; }
            if (SoundVolume < 1 && SoundVolume != 0 || SoundVolume > 100)
            {
                SoundVolume = 0.5f; // not a 0-100 value
            }
            else
            {
                SoundVolume = SoundVolume / 100;
            }

            // Control settings: scheme and mouse/keyboard/pad sensitivities
            node = docXml.SelectSingleNode(StringTable.Get(1909444747));
            // An unknown scheme name falls back to Mouse.
            if (!Enum.TryParse(node.InnerText, out ControlScheme)) { ControlScheme = InputDevice.Mouse; }

            node = docXml.SelectSingleNode(StringTable.Get(1909444857));
            // A saved minimum of 1 percent reads back as 0.01, the lowest value
            // DecreaseMouseSensitivity leaves.
            if (!float.TryParse(node.InnerText, out MouseSensitivity)) { MouseSensitivity = 0.5f; }
            if (MouseSensitivity < 1 && MouseSensitivity != 0 || MouseSensitivity > 100)
            {
                MouseSensitivity = 0.5f; // not a 0-100 value
            }
            else
            {
                MouseSensitivity = MouseSensitivity / 100;
            }

            node = docXml.SelectSingleNode(StringTable.Get(1909444832));
            if (!float.TryParse(node.InnerText, out KeyboardSensitivity)) { KeyboardSensitivity = 0.5f; }
            if (KeyboardSensitivity < 1 && KeyboardSensitivity != 0 || KeyboardSensitivity > 100)
            {
                KeyboardSensitivity = 0.5f; // not a 0-100 value
            }
            else
            {
                KeyboardSensitivity = KeyboardSensitivity / 100;
            }

            node = docXml.SelectSingleNode(StringTable.Get(1909444810));
            if (!float.TryParse(node.InnerText, out PadSensitivity)) { PadSensitivity = 0.5f; }
            if (PadSensitivity < 1 && PadSensitivity != 0 || PadSensitivity > 100)
            {
                PadSensitivity = 0.5f; // not a 0-100 value
            }
            else
            {
                PadSensitivity = PadSensitivity / 100;
            }

            node = docXml.SelectSingleNode(StringTable.Get(1909444910));
            // Unparsable particle density falls back to Normal, although a new file starts at
            // Lots.
            if (!Enum.TryParse(node.InnerText, out ParticleDensity)) { ParticleDensity = ParticleAmount.Normal; }

            node = docXml.SelectSingleNode(StringTable.Get(1909444894));
            // The language code is taken exactly as written, with no check and no fallback.
            LanguageCode = node.InnerText;

            // Control settings: stick and button flips, X/Y inversions
            node = docXml.SelectSingleNode(StringTable.Get(1909444877));
            // Stick and button flips and both inversions use the same match rule as the other
            // booleans.
            FlipSticks = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            node = docXml.SelectSingleNode(StringTable.Get(1909444986));
            FlipMouseButtons = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            node = docXml.SelectSingleNode(StringTable.Get(1909444964));
            InvertY = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            node = docXml.SelectSingleNode(StringTable.Get(1909444954));
            InvertX = node.InnerText.ToUpper() == StringTable.Get(1909442746);

            // These two reads are wrapped so a missing element, which makes node null and
            // InnerText throw, falls back to Fast or ColorShift instead of ending Load.
            try
            {
                node = docXml.SelectSingleNode(StringTable.Get(1909444936));
                if (!Enum.TryParse(node.InnerText, out BackgroundSpeed)) { BackgroundSpeed = BackgroundSpeed.Fast; }
            }
            catch
            {
                // assume fast is wanted if the settings are off
                BackgroundSpeed = BackgroundSpeed.Fast;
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
            DisplayMode displayMode = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
            // Without a file the resolution comes from the desktop's current display mode: width
            // picks the entry, and height too for 1280, 1600 and 1920 wide modes. For example 1920
            // by 1200 gives R1920X1200, 1920 by 1440 gives R1920X1080, and an unlisted width such
            // as 3840 gives R1024X768.
            int width = displayMode.Width;
            int height = displayMode.Height;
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
                        // Unlisted 1280-wide heights fall back to 960.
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

            // Glow is requested on, but SetGlowEnabled still checks whatever IsGlowUnsupported
            // held before the next lines reset it to false.
            SetGlowEnabled(true);
            AntiAliasing = AntiAliasing.Off;
            IsGlowUnsupported = false;
            IsWindowed = false;

            // sound defaults
            MusicVolume = 0.9f;
            // New files start at 0.9 volume, higher than the 0.5 fallback used for bad stored
            // values.
            SoundVolume = 0.9f;
            // control defaults
            ControlScheme = InputDevice.Mouse;
            FlipMouseButtons = false;
            InvertX = false;
            InvertY = false;
            MouseSensitivity = 0.5f;
            KeyboardSensitivity = 0.5f;
            PadSensitivity = 0.5f;
            ParticleDensity = ParticleAmount.Lots;

            // An empty name means BuildNameEntry shows no prefilled name.
            PlayerName = string.Empty;
            LanguageCode = StringTable.Get(1909445031);
            BackgroundSpeed = BackgroundSpeed.Fast;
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
        // Glow is forced off before writing, so with the unsupported flag set the file records
        // glow as off.
        if (IsGlowUnsupported)
        {
            SetGlowEnabled(false);
        }
        XmlDocument doc = new XmlDocument();

        // Version and encoding of the declaration come from string table entries; a null
        // standalone leaves that attribute out.
        XmlDeclaration dec = doc.CreateXmlDeclaration(StringTable.Get(1909444643), StringTable.Get(1909444629), null);
        // DocumentElement is still null here, so the declaration is appended as the first node,
        // ahead of the root added next.
        doc.InsertBefore(dec, doc.DocumentElement);

        XmlElement root = doc.CreateElement(StringTable.Get(1909445013));
        doc.AppendChild(root);

        // Each setting becomes one child element of the root holding its value as text; enums are
        // written by name with ToString, which Load's Enum.TryParse reads back.
        XmlElement element = doc.CreateElement(StringTable.Get(1909444706));
        XmlText text = doc.CreateTextNode(Resolution.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444691));
        text = doc.CreateTextNode(IsWindowed.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444796));
        // The name is written as held, not upper-cased; Load upper-cases it on reading.
        text = doc.CreateTextNode(PlayerName);
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444787));
        text = doc.CreateTextNode(GetGlowEnabled().ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444774));
        text = doc.CreateTextNode(AntiAliasing.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444767));
        text = doc.CreateTextNode(IsGlowUnsupported.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        // Sound Settings
        int percent = (int)(MusicVolume * 100);
        // Fractions are written as whole percentages truncated by the int cast: 0.5 becomes 50 and
        // 0.257 becomes 25, so fractional parts below one percent are lost on each save and
        // reload.
        element = doc.CreateElement(StringTable.Get(1909442108));
        text = doc.CreateTextNode(percent.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        percent = (int)(SoundVolume * 100);
        element = doc.CreateElement(StringTable.Get(1909440517));
        text = doc.CreateTextNode(percent.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        // Control settings: scheme, sensitivities, flips and X/Y inversions
        element = doc.CreateElement(StringTable.Get(1909444747));
        text = doc.CreateTextNode(ControlScheme.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        // A sensitivity of 1, the upper clamp, is written as 100, the top of the range Load
        // accepts.
        percent = (int)(MouseSensitivity * 100);
        element = doc.CreateElement(StringTable.Get(1909444857));
        text = doc.CreateTextNode(percent.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        percent = (int)(KeyboardSensitivity * 100);
        element = doc.CreateElement(StringTable.Get(1909444832));
        text = doc.CreateTextNode(percent.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        percent = (int)(PadSensitivity * 100);
        element = doc.CreateElement(StringTable.Get(1909444810));
        text = doc.CreateTextNode(percent.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444877));
        text = doc.CreateTextNode(FlipSticks.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444986));
        text = doc.CreateTextNode(FlipMouseButtons.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        // X is written before Y, the reverse of Load's order; Load selects by element name, so
        // order in the file has no effect.
        element = doc.CreateElement(StringTable.Get(1909444954));
        text = doc.CreateTextNode(InvertX.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909444964));
        text = doc.CreateTextNode(InvertY.ToString());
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
        text = doc.CreateTextNode(BackgroundSpeed.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        element = doc.CreateElement(StringTable.Get(1909445046));
        text = doc.CreateTextNode(ColorEffect.ToString());
        root.AppendChild(element);
        element.AppendChild(text);

        // Written to the same save folder path that Load checks and reads.
        doc.Save(ContentLoader.SaveFolder + StringTable.Get(1909444720));
    }

    /// <summary>
    /// Increases the mouse sensitivity by 1%
    /// </summary>
    public static void IncreaseMouseSensitivity()
    {
        // Steps up by 0.01 and clamps at 1, so repeated calls stop at 1, saved as 100.
        MouseSensitivity += 0.01f;
        if (MouseSensitivity > 1)
        {
            MouseSensitivity = 1;
        }
    }

    /// <summary>
    /// Decreases the mouse sensitivity by 1%
    /// </summary>
    public static void DecreaseMouseSensitivity()
    {
        MouseSensitivity -= 0.01f;
        // From 0.01 a step gives 0, which is reset to 0.01, while 0.015 steps to 0.005 and is
        // kept; this method never leaves the value at zero or below.
        if (MouseSensitivity <= 0) // no hitting 0.
        {
            MouseSensitivity = 0.01f;
        }
    }
}
