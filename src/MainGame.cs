/*
 * Sets up the game window and device from SettingsFile, then hands every frame to SceneManager.
 * The constructor loads settings and chooses multisampling. LoadContent sets the back-buffer size
 * and full-screen mode, applies them, and only then initialises the renderer, audio, font and
 * scenes, which need the configured device. Exceptions caught in the constructor, LoadContent,
 * Update and Draw are appended to error.log through LogError. Loading errors also request exit,
 * while frame errors are logged and the next frame runs as normal.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class MainGame : Game
{
    private GraphicsDeviceManager graphics;

    private SpriteBatch spriteBatch;
    /// <summary>
    /// Set elsewhere to end the game; it is checked at the start of each Update.
    /// </summary>
    public bool ExitRequested;

    public MainGame()
    {
        try
        {
            SettingsFile.Load();
            ExitRequested = false;
            graphics = new GraphicsDeviceManager(this);
            // Runs when device settings are prepared and reads SettingsFile at that moment. With
            // multisampling preferred, AA4 gives 4 samples and any other setting gives 2;
            // otherwise it gives 0. For example, AA2 sets PreferMultiSampling to true below, so
            // the handler picks 2.
            graphics.PreparingDeviceSettings += (sender, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = graphics.PreferMultiSampling ? (SettingsFile.AntiAliasing == AntiAliasing.AA4 ? 4 : 2) : 0;

            //settings
            switch (SettingsFile.AntiAliasing)
            {
                case AntiAliasing.Off:
                    graphics.PreferMultiSampling = false;
                    break;
                case AntiAliasing.AA2:
                    graphics.PreferMultiSampling = true;
                    break;
                case AntiAliasing.AA4:
                    graphics.PreferMultiSampling = true;
                    break;
            }
            // Applies the preference so that the handler above takes effect.
            graphics.ApplyChanges();
        }
        catch (Exception ex)
        {
            // Logs the message with the current stack and requests exit. The content root below is
            // still set, because it lies outside the try.
            LogError("error loading InputController Keys: " + Environment.NewLine + ex.Message + Environment.NewLine);
            Exit();
        }
        Content.RootDirectory = "Content";
    }

    /// <summary>
    /// Flips full-screen mode and applies it at once; SettingsFile.IsWindowed is left unchanged.
    /// </summary>
    public void ToggleFullScreen()
    {
        graphics.IsFullScreen = !graphics.IsFullScreen;
        graphics.ApplyChanges();
    }

    protected override void Initialize()
    {
        base.Initialize();
    }

    protected override void LoadContent()
    {
        try
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Starts from 2 samples. The switch below overrides this for AA2 and AA4 and leaves it
            // for Off, where PreferMultiSampling is false and the constructor's handler gives 0
            // when settings are next prepared.
            GraphicsDevice.PresentationParameters.MultiSampleCount = 2;


            //SETTINGS
            switch (SettingsFile.AntiAliasing)
            {
                case AntiAliasing.Off:
                    graphics.PreferMultiSampling = false;
                    break;
                case AntiAliasing.AA2:
                    graphics.PreferMultiSampling = true;
                    GraphicsDevice.PresentationParameters.MultiSampleCount = 2;
                    break;
                case AntiAliasing.AA4:
                    graphics.PreferMultiSampling = true;
                    GraphicsDevice.PresentationParameters.MultiSampleCount = 4;
                    break;
            }

            switch (SettingsFile.Resolution)
            {
                case ScreenResolution.R800X600:
                    graphics.PreferredBackBufferWidth = 800;
                    graphics.PreferredBackBufferHeight = 600;
                    break;
                case ScreenResolution.R1024X768:
                    graphics.PreferredBackBufferWidth = 1024;
                    graphics.PreferredBackBufferHeight = 768;
                    break;
                case ScreenResolution.R1280X720:
                    graphics.PreferredBackBufferWidth = 1280;
                    graphics.PreferredBackBufferHeight = 720;
                    break;
                case ScreenResolution.R1280X768:
                    graphics.PreferredBackBufferWidth = 1280;
                    graphics.PreferredBackBufferHeight = 768;
                    break;
                case ScreenResolution.R1280X800:
                    graphics.PreferredBackBufferWidth = 1280;
                    graphics.PreferredBackBufferHeight = 800;
                    break;
                case ScreenResolution.R1280X960:
                    graphics.PreferredBackBufferWidth = 1280;
                    graphics.PreferredBackBufferHeight = 960;
                    break;
                case ScreenResolution.R1280X1024:
                    graphics.PreferredBackBufferWidth = 1280;
                    graphics.PreferredBackBufferHeight = 1024;
                    break;
                case ScreenResolution.R1360X768:
                    graphics.PreferredBackBufferWidth = 1360;
                    graphics.PreferredBackBufferHeight = 768;
                    break;
                case ScreenResolution.R1366X768:
                    graphics.PreferredBackBufferWidth = 1366;
                    graphics.PreferredBackBufferHeight = 768;
                    break;
                case ScreenResolution.R1440X900:
                    graphics.PreferredBackBufferWidth = 1440;
                    graphics.PreferredBackBufferHeight = 900;
                    break;
                case ScreenResolution.R1600X900:
                    graphics.PreferredBackBufferWidth = 1600;
                    graphics.PreferredBackBufferHeight = 900;
                    break;
                case ScreenResolution.R1600X1200:
                    graphics.PreferredBackBufferWidth = 1600;
                    graphics.PreferredBackBufferHeight = 1200;
                    break;
                case ScreenResolution.R1680X1050:
                    graphics.PreferredBackBufferWidth = 1680;
                    graphics.PreferredBackBufferHeight = 1050;
                    break;
                case ScreenResolution.R1920X1080:
                    graphics.PreferredBackBufferWidth = 1920;
                    graphics.PreferredBackBufferHeight = 1080;
                    break;
                case ScreenResolution.R1920X1200:
                    graphics.PreferredBackBufferWidth = 1920;
                    graphics.PreferredBackBufferHeight = 1200;
                    break;
                case ScreenResolution.R2560X1440:
                    graphics.PreferredBackBufferWidth = 2560;
                    graphics.PreferredBackBufferHeight = 1440;
                    break;
                // Any resolution not listed falls back to 1024x768.
                default:
                    graphics.PreferredBackBufferWidth = 1024;
                    graphics.PreferredBackBufferHeight = 768;
                    break;
            }
            // Full screen is the inverse of the windowed setting. The single ApplyChanges call
            // commits size, mode and multisampling together.
            graphics.IsFullScreen = !SettingsFile.IsWindowed;
            graphics.ApplyChanges();
            
            // Initialised after ApplyChanges so the renderer gets the device at its final size.
            // Code that reads Renderer.Device.Viewport, such as the PowerUpStackManager
            // constructor, depends on that.
            Renderer.Initialize(GraphicsDevice, graphics, Content);
            SoundPlayer.Load(Content);
            AudioPlayer.Load(Content);

            StatusOverlay.Font = Content.Load<SpriteFont>("smallFont");
            // Started last, once the renderer, audio and font are loaded.
            SceneManager.Start(this);
        }
        catch (Exception ex)
        {
            LogError("error loadcontent: " + Environment.NewLine + ex.Message + Environment.NewLine);
            Exit();
        }
    }

    protected override void UnloadContent()
    {
        this.Content.Unload();
    }

    protected override void Update(GameTime gameTime)
    {
        // Exit only requests that the game stop; this frame's tick below still runs.
        if (ExitRequested)
        {
            Exit();
        }
        try
        {
            SceneManager.Tick(gameTime);
            base.Update(gameTime);
        }
        catch (Exception ex)
        {
            // The exception is swallowed after logging, so one failing frame does not stop the
            // loop; Draw handles errors the same way.
            LogError("error in update game jt: " + Environment.NewLine + ex.Message + Environment.NewLine);
        }
    }

    protected override void Draw(GameTime gameTime)
    {
        try
        {
            SceneManager.Render(gameTime);
            base.Draw(gameTime);
        }
        catch (Exception ex)
        {
            LogError("error in draw game jt: " + Environment.NewLine + ex.Message + Environment.NewLine);
        }
    }

    /// <summary>
    /// Appends to error.log inside ReplaysFolder, creating the folder first. The stack written is
    /// Environment.StackTrace, which is the stack of this call rather than the exception's. The
    /// path is a plain concatenation, so ReplaysFolder must end with a directory separator.
    /// </summary>
    public void LogError(String message)
    {
        ContentLoader.EnsureDirectory(ContentLoader.ReplaysFolder);
        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(ContentLoader.ReplaysFolder + "error.log", true))
        {
            writer.WriteLine(message + System.Environment.NewLine + System.Environment.StackTrace);
        }
    }
}
