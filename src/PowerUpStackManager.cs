using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Voxterium.Input;
using Voxterium.Entity.FriendlyWeapons;

public sealed class PowerUpStackManager
{

    public int StepIntervalMs;
    public int MaxHealth;
    public int CurrentHealth;

    public int Damage
    {
        get { return MaxHealth - CurrentHealth; }
        set { CurrentHealth = MaxHealth - value; }
    }

    #region xna attributes
    public PowerUpTray ActiveStack;
    public PowerUpTray ReserveStack;
    public ProgressBar ProgressBar;
    private TextLine textBlockAttributeDescriptionRecursion;
    private TextLine textBlockAttributeDescriptionThroughput;
    private TextLine textBlockAttributeDescriptionKilobyte;
    private Point recursionTextPosition;
    private Point throughputTextPosition;
    private Point kilobyteTextPosition;
    private Rectangle recursionRect;
    private Rectangle throughputRect;
    private Rectangle kilobyteRect;
    #endregion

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
        ReserveStack.Margin = Renderer.Device.Viewport.Width - Renderer.ThroughputIcon.Width - ReserveStack.SlotSpacing;
        MaxHealth = 3;
        CurrentHealth = MaxHealth;

        int intAttritbuteBoxSides = Renderer.HealthBoxTexture.Width;
        int intHealthBarWidth = Renderer.Device.Viewport.Width / 2 + intAttritbuteBoxSides / 2 / 2 + intAttritbuteBoxSides / 2 + 10 +
            intAttritbuteBoxSides / 2 - ( Renderer.Device.Viewport.Width / 2 - intAttritbuteBoxSides/2/2 - intAttritbuteBoxSides - 10);
        int intHealthBarXPos = Renderer.Device.Viewport.Width/2 - intHealthBarWidth / 2;
        Rectangle healthBarRect = new Rectangle(intHealthBarXPos, Renderer.Device.Viewport.Height - 20,
            intHealthBarWidth , 10);
        ProgressBar = new ProgressBar(healthBarRect);
        recursionRect = new Rectangle(Renderer.Device.Viewport.Width / 2 - intAttritbuteBoxSides / 2/2, healthBarRect.Top - intAttritbuteBoxSides / 2 - 10, intAttritbuteBoxSides / 2, intAttritbuteBoxSides / 2);
        throughputRect = new Rectangle(Renderer.Device.Viewport.Width / 2 - intAttritbuteBoxSides / 2 / 2 - intAttritbuteBoxSides - 10, healthBarRect.Top - intAttritbuteBoxSides / 2 - 10, intAttritbuteBoxSides / 2, intAttritbuteBoxSides / 2);
        kilobyteRect = new Rectangle(Renderer.Device.Viewport.Width / 2 + intAttritbuteBoxSides / 2 / 2 + intAttritbuteBoxSides / 2 + 10, healthBarRect.Top - intAttritbuteBoxSides / 2 - 10, intAttritbuteBoxSides / 2, intAttritbuteBoxSides / 2);

        textBlockAttributeDescriptionRecursion = new TextLine("recursion");
        textBlockAttributeDescriptionThroughput = new TextLine("recursion");
        textBlockAttributeDescriptionKilobyte = new TextLine("recursion");

        int xPos = throughputRect.X - 10 - ( LocaleLoader.GetGlyphSprite(textBlockAttributeDescriptionRecursion.GetText()[0]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot) ) * 8;
        int yPos = Renderer.Device.Viewport.Height - (LocaleLoader.GetGlyphSprite(textBlockAttributeDescriptionRecursion.GetText()[0]).GetHeight() + 10) * 2;
        recursionTextPosition = new Point(xPos, yPos);

        xPos = throughputRect.X - 10 - (LocaleLoader.GetGlyphSprite(textBlockAttributeDescriptionRecursion.GetText()[0]).GetWidth() + BitmapFont.GetSpacing(Renderer.CenterSlot)) * 12;
        yPos = Renderer.Device.Viewport.Height - (LocaleLoader.GetGlyphSprite(textBlockAttributeDescriptionRecursion.GetText()[0]).GetHeight() + 10) ;
        throughputTextPosition = new Point(xPos, yPos);

        //kilobyte
        xPos = kilobyteRect.X + kilobyteRect.Width + LocaleLoader.GetGlyphSprite(textBlockAttributeDescriptionRecursion.GetText()[0]).GetWidth()*2;
        yPos = Renderer.Device.Viewport.Height - (LocaleLoader.GetGlyphSprite(textBlockAttributeDescriptionRecursion.GetText()[0]).GetHeight() + 10);
        kilobyteTextPosition = new Point(xPos, yPos);
    }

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
                while (index > 0 && ActiveStack.Items[index].Kind == PowerUpType.Semaphore)
                {
                    index--;
                }
            }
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

		if (SessionManager.Current.GetState().RenderType == RenderType.First)
		{
			textBlockAttributeDescriptionRecursion.SetText(
                SessionManager.Current.GetStats().GetRecursionText()
                );
            textBlockAttributeDescriptionThroughput.SetText(
                SessionManager.Current.GetStats().GetThroughputText()
                );
            textBlockAttributeDescriptionKilobyte.SetText(
                    SessionManager.Current.GetStats().GetKilobyteText()
                );
		}
		else
		{
            textBlockAttributeDescriptionKilobyte.SetText(
                    SessionManager.Current.GetStats().GetKilobyteText()
                );
        }
        ProgressBar.SetProgress((float)TickTimer.TotalMilliseconds / (float)(StepIntervalMs));
    }

    public void FireProjectile(Matrix playerMatrix)
    {
        Vector3 playerForward = playerMatrix.Backward;
        playerForward.Normalize();
        Vector3 spawnFiringVector = new Vector3(0,-1,0);
        Vector3 globalFiringVector = Vector3.Transform(spawnFiringVector, playerMatrix);

        //determine top attribute
        int attributeIndex = ActiveStack.Items.Count - 1;
        if (ActiveStack.Items.Count > 0)
        {
            if (ActiveStack.Items[attributeIndex].Kind == PowerUpType.Semaphore)
            {
                while (attributeIndex >= 0 && ActiveStack.Items[attributeIndex].Kind == PowerUpType.Semaphore)
                {
                    attributeIndex--;
                }
                if (attributeIndex < 0)
                {
                    Sound2.Play(SoundEffect.WeaponPlasma);
                    SessionManager.Current.Entities.QueueAdd(
                        new Projectile(EntityKind.Plasma,
                            globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
                    SessionManager.Current.GetStats().RegisterShot();
                    return;
                }
            }

            if (ActiveStack.Items[attributeIndex].Kind == PowerUpType.Recursion)
            {
                Sound2.Play(SoundEffect.WeaponPlasma);
                SessionManager.Current.Entities.QueueAdd(
                    new HomingMissile(EntityKind.RecursionMissile, globalFiringVector, playerForward, playerForward, Renderer.Camera.GetOrientation(), 1));
                SessionManager.Current.GetStats().RegisterShot();
                return;
            }
            else if (ActiveStack.Items[attributeIndex].Kind == PowerUpType.Kilobyte)
            {
                Sound2.Play(SoundEffect.WeaponInjection);
                SessionManager.Current.Entities.QueueAdd(
                    new Projectile(EntityKind.KilobyteShot, globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
                SessionManager.Current.GetStats().RegisterShot();
                return;
            }
            else if (ActiveStack.Items[attributeIndex].Kind == PowerUpType.Throughput)
            {
                Sound2.Play(SoundEffect.WeaponCursor);
                SessionManager.Current.Entities.QueueAdd(
                    new Projectile(EntityKind.ThroughputShot, globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
                SessionManager.Current.GetStats().RegisterShot();
                return;
            }
            else
            {
                Sound2.Play(SoundEffect.WeaponPlasma);
                SessionManager.Current.Entities.QueueAdd(
                    new Projectile(EntityKind.Plasma, globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
                SessionManager.Current.GetStats().RegisterShot();
                return;
            }
        }
        else
        {
            Sound2.Play(SoundEffect.WeaponPlasma);
            SessionManager.Current.Entities.QueueAdd(
                new Projectile(EntityKind.Plasma, globalFiringVector, playerForward, Renderer.Camera.GetOrientation(), true));
            SessionManager.Current.GetStats().RegisterShot();
            return;
        }
    }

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
        if (Renderer.Camera.State == GameMode.NormalGame)
        {
            cursorOverlay.DrawCursor();

            ActiveStack.DrawAll();
            ReserveStack.DrawAll();
            ProgressBar.Draw();

            if (CurrentHealth > 2)
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.NoiseFrame, kilobyteRect,
                    Renderer.Palette[PaletteSlot.HealthOn]);
            }
            else
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.HealthBoxTexture, kilobyteRect,
                    Renderer.Palette[PaletteSlot.HealthOff]);
            }

            if (CurrentHealth > 1)
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.NoiseFrame, recursionRect,
                    Renderer.Palette[PaletteSlot.HealthOn]);
            }
            else
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.HealthBoxTexture, recursionRect,
                    Renderer.Palette[PaletteSlot.HealthOff]);
            }

            if (CurrentHealth > 0)
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.NoiseFrame, throughputRect,
                    Renderer.Palette[PaletteSlot.HealthOn]);
            }
            else
            {
                Renderer.MainSpriteBatch.Draw(
                    Renderer.HealthBoxTexture, throughputRect,
                    Renderer.Palette[PaletteSlot.HealthOff]);
            }

            if (SessionManager.Current.GetState().RenderType == RenderType.First)
            {
                textBlockAttributeDescriptionRecursion.DrawText(recursionTextPosition);
                textBlockAttributeDescriptionThroughput.DrawText(throughputTextPosition);
            }
            textBlockAttributeDescriptionKilobyte.DrawText(kilobyteTextPosition);
        }
    }

    public void ActivatePowerUp(PowerUpType type)
    {
        CameraRig.ReactToPowerUp(type);
        SessionManager.Current.GetStats().AddHalfBonus();
        PowerUpSlot multiplier;
        switch (type)
        {
            case PowerUpType.Recursion:
                multiplier = new PowerUpSlot(ActiveStack, PowerUpType.Recursion, 15000);
                ActiveStack.Add(multiplier);
                break;
            case PowerUpType.Throughput:
                multiplier = new PowerUpSlot(ActiveStack, PowerUpType.Throughput, 15000);
                ActiveStack.Add(multiplier);
                break;
            case PowerUpType.Kilobyte:
                multiplier = new PowerUpSlot(ActiveStack, PowerUpType.Kilobyte, 10000);
                ActiveStack.Add(multiplier);
                break;
            case PowerUpType.Semaphore:
                multiplier = new PowerUpSlot(ActiveStack, PowerUpType.Semaphore, 10000);
                ActiveStack.Add(multiplier);
                break;
            case PowerUpType.Health:
                if (CurrentHealth < MaxHealth)
                    CurrentHealth++;
                break;
        }
        this.TickTimer = TimeSpan.Zero;
    }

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
