/*
 * Runs the player's power-up stacks, health and weapon timing, and draws the matching HUD.
 * ActivatePowerUp pushes timed slots onto ActiveStack. Update moves the top slot between
 * ActiveStack and ReserveStack on input, ticks both, drops an expired top slot, sets
 * StepIntervalMs from the top non-Semaphore slot and refreshes the texts and progress bar.
 * UpdateFiring adds frame time to TickTimer and calls FireProjectile once the interval passes,
 * which picks the shot from the same top slot and queues it on the session's EntityManager. The
 * constructor lays out the HUD from Renderer.Device's viewport and textures, so Renderer must be
 * initialised first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Voxterium.Input;
using Voxterium.Entity.FriendlyWeapons;

public sealed class PowerUpStackManager
{

    /// <summary>
    /// Milliseconds between shots. It is recomputed on every Update and defaults to 200.
    /// </summary>
    public int StepIntervalMs;
    public int MaxHealth;
    public int CurrentHealth;

    /// <summary>
    /// Derived from health with no clamping. With MaxHealth 3 and CurrentHealth 1 it reads 2, and
    /// setting it to 1 makes CurrentHealth 2.
    /// </summary>
    public int Damage
    {
        get { return MaxHealth - CurrentHealth; }
        set { CurrentHealth = MaxHealth - value; }
    }

    #region xna attributes
    public PowerUpTray ActiveStack;
    public PowerUpTray ReserveStack;
    public ProgressBar ProgressBar;
    private TextLine bonusText;
    private TextLine bytesPerSecondText;
    private TextLine bytesText;
    private Point bonusTextPosition;
    private Point bytesPerSecondTextPosition;
    private Point bytesTextPosition;
    private Rectangle middleHealthRect;
    private Rectangle leftHealthRect;
    private Rectangle rightHealthRect;
    #endregion

    /// <summary>
    /// Time accumulated toward the next shot, also used for the progress bar fill. It is reset when
    /// the top slot expires or a power-up is activated.
    /// </summary>
    public TimeSpan TickTimer;
    private TimeSpan timeElapsed;

    private CursorOverlay cursorOverlay;
    
    public PowerUpStackManager()
    {
        StepIntervalMs = 200;
        timeElapsed = TimeSpan.Zero;
        TickTimer = TimeSpan.Zero;
        cursorOverlay = new CursorOverlay();
        ActiveStack = new PowerUpTray();
        ReserveStack = new PowerUpTray();
        // Places the reserve tray at the right edge: viewport width minus the icon width minus one
        // slot spacing.
        ReserveStack.Margin = Renderer.Device.Viewport.Width - Renderer.ThroughputIcon.Width - ReserveStack.SlotSpacing;
        MaxHealth = 3;
        CurrentHealth = MaxHealth;

        int healthBoxSize = Renderer.HealthBoxTexture.Width;
        // Spans from the left health box's left edge to the right box's right edge, so the w/2
        // terms cancel. With a 64-pixel health texture the boxes are 32 wide, the width is
        // (w/2+90)-(w/2-90)=180, and the bar starts at w/2-90.
        int fireBarWidth = Renderer.Device.Viewport.Width / 2 + healthBoxSize / 2 / 2 + healthBoxSize / 2 + 10 +
            healthBoxSize / 2 - ( Renderer.Device.Viewport.Width / 2 - healthBoxSize/2/2 - healthBoxSize - 10);
        int fireBarX = Renderer.Device.Viewport.Width/2 - fireBarWidth / 2;
        Rectangle fireBarRect = new Rectangle(fireBarX, Renderer.Device.Viewport.Height - 20,
            fireBarWidth , 10);
        ProgressBar = new ProgressBar(fireBarRect);
        // Each box is half the texture size and sits 10 pixels above the bar. With a 64-pixel
        // texture, the middle X is w/2-16 so the box is centred, the left X is w/2-90 and the
        // right X is w/2+58, leaving 42-pixel gaps on both sides.
        middleHealthRect = new Rectangle(Renderer.Device.Viewport.Width / 2 - healthBoxSize / 2/2, fireBarRect.Top - healthBoxSize / 2 - 10, healthBoxSize / 2, healthBoxSize / 2);
        leftHealthRect = new Rectangle(Renderer.Device.Viewport.Width / 2 - healthBoxSize / 2 / 2 - healthBoxSize - 10, fireBarRect.Top - healthBoxSize / 2 - 10, healthBoxSize / 2, healthBoxSize / 2);
        rightHealthRect = new Rectangle(Renderer.Device.Viewport.Width / 2 + healthBoxSize / 2 / 2 + healthBoxSize / 2 + 10, fireBarRect.Top - healthBoxSize / 2 - 10, healthBoxSize / 2, healthBoxSize / 2);

        // The initial text is used to measure the glyph of its first character when placing the
        // texts below; the shown values are later set from the session stats in Update.
        bonusText = new TextLine("recursion");
        bytesPerSecondText = new TextLine("recursion");
        bytesText = new TextLine("recursion");

        // The bonus text ends 10 pixels left of the left box, with room for 8 glyph widths plus
        // spacing, and sits two rows of glyph height plus 10 above the bottom. The
        // bytes-per-second text below gets room for 12 widths on the bottom row.
        int xPos = leftHealthRect.X - 10 - ( LocaleLoader.GetGlyphSprite(bonusText.GetText()[0]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot) ) * 8;
        int yPos = Renderer.Device.Viewport.Height - (LocaleLoader.GetGlyphSprite(bonusText.GetText()[0]).GetHeight() + 10) * 2;
        bonusTextPosition = new Point(xPos, yPos);

        xPos = leftHealthRect.X - 10 - (LocaleLoader.GetGlyphSprite(bonusText.GetText()[0]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot)) * 12;
        yPos = Renderer.Device.Viewport.Height - (LocaleLoader.GetGlyphSprite(bonusText.GetText()[0]).GetHeight() + 10) ;
        bytesPerSecondTextPosition = new Point(xPos, yPos);

        //kilobyte
        xPos = rightHealthRect.X + rightHealthRect.Width + LocaleLoader.GetGlyphSprite(bonusText.GetText()[0]).GetWidth()*2;
        yPos = Renderer.Device.Viewport.Height - (LocaleLoader.GetGlyphSprite(bonusText.GetText()[0]).GetHeight() + 10);
        // The bytes text starts two glyph widths right of the right health box, on the bottom row.
        bytesTextPosition = new Point(xPos, yPos);
    }

    /// <summary>
    /// Restores the starting values and empties both trays; the HUD layout from the constructor is
    /// kept.
    /// </summary>
    public void Reset()
    {
        ActiveStack.Clear();
        ReserveStack.Clear();
        StepIntervalMs = 200;
        timeElapsed = TimeSpan.Zero;
        TickTimer = TimeSpan.Zero;
        MaxHealth = 3;
        CurrentHealth = MaxHealth;
    }

    /// <summary>
    /// True only when the top of ActiveStack is a Semaphore slot; EntityManager.UpdateAll passes
    /// this result to every entity's Update.
    /// </summary>
    public bool IsTopSemaphore()
    {
        if (ActiveStack.Items.Count == 0)
            return false;
        else if (ActiveStack.Items[ActiveStack.Items.Count - 1].Kind == PowerUpType.Semaphore)
        {
            return true;
        }
        return false;
    }

    public void Update(GameTime gameTime, InputState input)
    {
        timeElapsed += gameTime.ElapsedGameTime;

        //MOVE ATTRIBUTES
        if (input.WasPrimaryMouseButtonPressed() 
            || input.IsGamePadActionPressed(GameAction.Push)
            || input.WasActionKeyPressed(GameAction.Push) 
            )
        {
            // Push moves the top active slot onto the reserve tray, and pop below moves the top
            // reserve slot back. Push runs first, so pressing both in one frame with a non-empty
            // ActiveStack moves a slot out and straight back, leaving both trays as they were.
            if (ActiveStack.Items.Count > 0)
            {
                ReserveStack.Add(ActiveStack.Items[ActiveStack.Items.Count - 1]);
                ActiveStack.RemoveAt(ActiveStack.Items.Count - 1);
            }
        }
        if (input.WasMiddleMouseButtonPressed()
            || input.IsGamePadActionPressed(GameAction.Pop)
            || input.WasActionKeyPressed(GameAction.Pop)
            )
        {
            if (ReserveStack.Items.Count > 0)
            {
                ActiveStack.Add(ReserveStack.Items[ReserveStack.Items.Count - 1]);
                ReserveStack.RemoveAt(ReserveStack.Items.Count - 1);
            }
        }

        //ATTRIBUTE DECREASE--------------------------------------------------------
        ActiveStack.Tick(gameTime, true);
        ReserveStack.Tick(gameTime, false);
        // Only the top active slot is checked for expiry, once per frame, and removing it also
        // restarts the shot timer.
        if (ActiveStack.Items.Count > 0)
        {
            int lastIndex = ActiveStack.Items.Count - 1;
            if (ActiveStack.Items[lastIndex].Remaining < 0)
            {
                ActiveStack.RemoveAt(lastIndex);
                TickTimer = TimeSpan.Zero;
            }
        }
        //UPDATE POWEUP FIRE DIFFICULTY
        StepIntervalMs = 200;
        if (ActiveStack.Items.Count > 0)
        {
            int index = ActiveStack.Items.Count - 1;
            if (ActiveStack.Items[index].Kind == PowerUpType.Semaphore)
            {
                // Skips Semaphore slots downward but stops at index 0. A stack holding only
                // Semaphores therefore leaves index 0 on a Semaphore, which matches no branch and
                // keeps 200. Example: bottom-to-top [Recursion, Semaphore, Semaphore] ends at
                // index 0 and gives 400.
                while (index > 0 && ActiveStack.Items[index].Kind == PowerUpType.Semaphore)
                {
                    index--;
                }
            }
            // Kilobyte and Injection give 1000 ms, Recursion 400 and Throughput 10; any other kind
            // keeps 200.
            if (ActiveStack.Items[index].Kind == PowerUpType.Kilobyte ||
                ActiveStack.Items[index].Kind == PowerUpType.Injection)
            {
                StepIntervalMs = 1000;
            }
            else if(ActiveStack.Items[index].Kind == PowerUpType.Recursion)
            {
                StepIntervalMs = 400;
            }
            else if (ActiveStack.Items[index].Kind == PowerUpType.Throughput)
            {
                StepIntervalMs = 10;
            }
        }

		// Draw shows the bonus and bytes-per-second texts only for the First render type, so only
		// then are they refreshed.
		if (SessionManager.Current.RenderType == RenderType.First)
		{
			bonusText.SetText(
                SessionManager.Current.GetStats().GetBonusText()
                );
            bytesPerSecondText.SetText(
                SessionManager.Current.GetStats().GetBytesPerSecondText()
                );
            bytesText.SetText(
                    SessionManager.Current.GetStats().GetBytesText()
                );
		}
		else
		{
            bytesText.SetText(
                    SessionManager.Current.GetStats().GetBytesText()
                );
        }
        // The fill is the fraction of the interval elapsed; for example, 100 ms into a 400 ms
        // interval gives 0.25.
        ProgressBar.SetProgress((float)TickTimer.TotalMilliseconds / (float)(StepIntervalMs));
    }

    /// <summary>
    /// Chooses the shot from the top non-Semaphore slot. Recursion fires a homing missile and
    /// Kilobyte and Throughput fire their own shots, while an empty stack, a stack of only
    /// Semaphores or any other kind fires plasma. Each path plays a sound, queues the entity on the
    /// session's EntityManager, where it appears after the next UpdateAll, and registers a shot.
    /// </summary>
    public void FireProjectile(Matrix playerMatrix)
    {
        Vector3 playerForward = playerMatrix.Backward;
        playerForward.Normalize();
        Vector3 spawnFiringVector = new Vector3(0,-1,0);
        // Transforming the local point (0,-1,0) by the full matrix includes the matrix's
        // translation, giving a world position one unit along the player's own negative Y axis.
        Vector3 globalFiringVector = Vector3.Transform(spawnFiringVector, playerMatrix);

        //determine top attribute
        int attributeIndex = ActiveStack.Items.Count - 1;
        if (ActiveStack.Items.Count > 0)
        {
            if (ActiveStack.Items[attributeIndex].Kind == PowerUpType.Semaphore)
            {
                // Unlike the interval loop in Update, this loop can go past index 0 to -1, which
                // is how a stack of only Semaphores is detected.
                while (attributeIndex >= 0 && ActiveStack.Items[attributeIndex].Kind == PowerUpType.Semaphore)
                {
                    attributeIndex--;
                }
                if (attributeIndex < 0)
                {
                    SoundPlayer.Play(Sound.WeaponPlasma);
                    SessionManager.Current.Entities.QueueAdd(
                        new Projectile(EntityKind.Plasma,
                            globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
                    SessionManager.Current.GetStats().RegisterShot();
                    return;
                }
            }

            if (ActiveStack.Items[attributeIndex].Kind == PowerUpType.Recursion)
            {
                SoundPlayer.Play(Sound.WeaponPlasma);
                SessionManager.Current.Entities.QueueAdd(
                    new HomingMissile(EntityKind.RecursionMissile, globalFiringVector, playerForward, playerForward, Renderer.Camera.GetOrientation(), 1));
                SessionManager.Current.GetStats().RegisterShot();
                return;
            }
            else if (ActiveStack.Items[attributeIndex].Kind == PowerUpType.Kilobyte)
            {
                SoundPlayer.Play(Sound.WeaponInjection);
                SessionManager.Current.Entities.QueueAdd(
                    new Projectile(EntityKind.KilobyteShot, globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
                SessionManager.Current.GetStats().RegisterShot();
                return;
            }
            else if (ActiveStack.Items[attributeIndex].Kind == PowerUpType.Throughput)
            {
                SoundPlayer.Play(Sound.WeaponCursor);
                SessionManager.Current.Entities.QueueAdd(
                    new Projectile(EntityKind.ThroughputShot, globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
                SessionManager.Current.GetStats().RegisterShot();
                return;
            }
            else
            {
                SoundPlayer.Play(Sound.WeaponPlasma);
                SessionManager.Current.Entities.QueueAdd(
                    new Projectile(EntityKind.Plasma, globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
                SessionManager.Current.GetStats().RegisterShot();
                return;
            }
        }
        else
        {
            SoundPlayer.Play(Sound.WeaponPlasma);
            SessionManager.Current.Entities.QueueAdd(
                new Projectile(EntityKind.Plasma, globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
            SessionManager.Current.GetStats().RegisterShot();
            return;
        }
    }

    /// <summary>
    /// Fires at most once per call and keeps the remainder. With a 10 ms interval and a 16.7 ms
    /// frame, the timer reaches 16.7, fires once and keeps 6.7. The comparison is strict, so a
    /// timer exactly equal to the interval waits one more frame.
    /// </summary>
    public void UpdateFiring(Matrix playerMatrix, GameTime gameTime)
    {
        TickTimer += gameTime.ElapsedGameTime;
        if(TickTimer > TimeSpan.FromMilliseconds(StepIntervalMs))
        {
            TickTimer = TimeSpan.FromTicks(TickTimer.Ticks % TimeSpan.FromMilliseconds(StepIntervalMs).Ticks);
            FireProjectile(playerMatrix);
        }
    }

    public void ResetTickTimer()
    {
        TickTimer = TimeSpan.Zero;
    }

    public void Draw()
    {
        // The HUD is drawn only in NormalGame, and every draw goes through
        // Renderer.MainSpriteBatch.
        if (Renderer.Camera.State == GameMode.NormalGame)
        {
            cursorOverlay.DrawCursor();

            ActiveStack.DrawAll();
            ReserveStack.DrawAll();
            ProgressBar.Draw();

            // The boxes light from left to right with health: the left needs more than 0, the
            // middle more than 1 and the right more than 2, so health 2 lights the left and middle
            // boxes. Lit boxes use the noise frame in the HealthOn colour, and unlit ones use the
            // box texture in HealthOff.
            if (CurrentHealth > 2)
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.NoiseFrame, rightHealthRect,
                    Renderer.Palette[PaletteSlot.HealthOn]);
            }
            else
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.HealthBoxTexture, rightHealthRect,
                    Renderer.Palette[PaletteSlot.HealthOff]);
            }

            if (CurrentHealth > 1)
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.NoiseFrame, middleHealthRect,
                    Renderer.Palette[PaletteSlot.HealthOn]);
            }
            else
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.HealthBoxTexture, middleHealthRect,
                    Renderer.Palette[PaletteSlot.HealthOff]);
            }

            if (CurrentHealth > 0)
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.NoiseFrame, leftHealthRect,
                    Renderer.Palette[PaletteSlot.HealthOn]);
            }
            else
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.HealthBoxTexture, leftHealthRect,
                    Renderer.Palette[PaletteSlot.HealthOff]);
            }

            if (SessionManager.Current.RenderType == RenderType.First)
            {
                bonusText.DrawText(bonusTextPosition);
                bytesPerSecondText.DrawText(bytesPerSecondTextPosition);
            }
            bytesText.DrawText(bytesTextPosition);
        }
    }

    /// <summary>
    /// Every type triggers the camera reaction and a half bonus. Recursion and Throughput push
    /// slots of 15000, and Kilobyte and Semaphore slots of 10000. Health raises CurrentHealth by
    /// one, up to MaxHealth, without adding a slot, and any other type adds nothing. The shot timer
    /// restarts in every case, so the next shot waits a full interval.
    /// </summary>
    public void ActivatePowerUp(PowerUpType type)
    {
        CameraRig.ReactToPowerUp(type);
        SessionManager.Current.GetStats().AddHalfBonus();
        PowerUpSlot slot;
        switch (type)
        {
            case PowerUpType.Recursion:
                slot = new PowerUpSlot(ActiveStack, PowerUpType.Recursion, 15000);
                ActiveStack.Add(slot);
                break;
            case PowerUpType.Throughput:
                slot = new PowerUpSlot(ActiveStack, PowerUpType.Throughput, 15000);
                ActiveStack.Add(slot);
                break;
            case PowerUpType.Kilobyte:
                slot = new PowerUpSlot(ActiveStack, PowerUpType.Kilobyte, 10000);
                ActiveStack.Add(slot);
                break;
            case PowerUpType.Semaphore:
                slot = new PowerUpSlot(ActiveStack, PowerUpType.Semaphore, 10000);
                ActiveStack.Add(slot);
                break;
            case PowerUpType.Health:
                if (CurrentHealth < MaxHealth)
                    CurrentHealth++;
                break;
        }
        this.TickTimer = TimeSpan.Zero;
    }

    /// <summary>
    /// Lists each tray top first as Kind: Remaining lines, or [] when the tray is empty.
    /// </summary>
    public String DescribeStacks()
    {
        String printString ="// Current || Potential" + System.Environment.NewLine + "---//---" + System.Environment.NewLine;
        if (ActiveStack.Items.Count == 0)
            printString += "[]" + System.Environment.NewLine;
        else
        {
            for (int index = ActiveStack.Items.Count - 1; index >= 0; index--)
            {
                printString += ActiveStack.Items[index].Kind +
                    ": " + ActiveStack.Items[index].Remaining + System.Environment.NewLine;
            }
        }
        printString += System.Environment.NewLine + "Potential" + System.Environment.NewLine + "---//---" + System.Environment.NewLine;
        if (ReserveStack.Items.Count == 0)
            printString += "[]" + System.Environment.NewLine;
        else
        {
            for (int index = ReserveStack.Items.Count - 1; index >= 0; index--)
            {
                printString += ReserveStack.Items[index].Kind +
                    ": " + ReserveStack.Items[index].Remaining + System.Environment.NewLine;
            }
        }
        return printString;
    }
}
