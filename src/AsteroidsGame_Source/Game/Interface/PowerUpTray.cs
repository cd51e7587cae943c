/*
 * A bottom-left HUD stack of timed power-up slots. Add starts a new slot at the top of the screen
 * and gives it a target y one row above those already present. RemoveAt drops a slot and Reflow
 * gives every remaining slot a fresh target, so gaps close. Tick slides every slot toward its
 * target and refreshes its Remaining and Progress. It adds time only to the last slot, and only
 * when onScreen is true, so only the newest power-up counts down.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Voxterium.Entity.FriendlyWeapons;

public sealed class PowerUpSlot
{
    public TimeSpan Elapsed;
    public float Progress;
    public int Remaining;
    public int Duration;
    public PowerUpType Kind;

    private PowerUpTray tray;
    private Rectangle bounds;

    public Vector2 position;
    public Vector2 targetPosition;
    public bool moveDown;

    public PowerUpSlot(PowerUpTray owner, PowerUpType type, int duration)
    {
        this.Remaining = duration;
        this.Kind = type;
        this.tray = owner;
        this.Duration = duration;
        this.Remaining = duration;
    }
    
    public void Draw()
    {
        // The cover shrinks as time passes: with Progress 0.25 and BarMaxWidth 80 it is 60 pixels
        // wide. The bar starts TextOffset pixels right of the slot and 10 pixels below its top.
        int coverWidth = (int)((1 - Progress) * tray.BarMaxWidth);
        Rectangle coverRect = new Rectangle(bounds.X + tray.TextOffset, bounds.Y + 10,
            coverWidth, 12);

        Renderer.MainSpriteBatch.Draw(Renderer.GetPowerUpIcon(Kind), bounds, Renderer.GetPowerUpColor(Kind));
        Renderer.MainSpriteBatch.Draw(Renderer.FillTexture, coverRect, Renderer.GetPowerUpColor(Kind));
    }   

    public void Advance(GameTime gameTime)
    {
        this.Elapsed += gameTime.ElapsedGameTime;

    }

    public void Update(GameTime gameTime, bool onScreen)
    {
        // Both values come from the elapsed time and Duration, both in milliseconds. With Duration
        // 5000 and 1200 ms elapsed, Remaining is 3800 and Progress is 0.24. Nothing clamps them,
        // so past Duration Remaining goes negative and Progress goes above 1.
        Remaining = Duration - (int)this.Elapsed.TotalMilliseconds;
        Progress = (float)this.Elapsed.TotalMilliseconds / Duration;

        if (position != targetPosition)
        {
            Vector2 dir = new Vector2(0, 1);
            if (!moveDown) { dir.Y = -1f; }

            position += dir * tray.SlideSpeed;

            // The snap window is twice the step, 12 pixels at the default speed of 6, so a step
            // can never carry the slot past its target and back.
            if (Vector2.Distance(position, targetPosition) <= tray.SlideSpeed * 2)
            {
                position = targetPosition;
            }

            bounds = new Rectangle((int)position.X, (int)position.Y, tray.SlotWidth, tray.SlotHeight);
        }
    }
}

public sealed class PowerUpTray
{
    public List<PowerUpSlot> Items;
    public float SlideSpeed = 6f;
    public int SlotWidth = 132;
    public int SlotHeight = 32;
    public int TextOffset = 32;
    public int BarMaxWidth = 80;
    public int SlotSpacing = 10;
    public int Margin = 10;

    public PowerUpTray()
    {
        Items = new List<PowerUpSlot>();
    }

    public void Clear()
    {
        Items.Clear();
    }

    public int ComputeTargetY()
    {
        // Each row takes SlotHeight plus SlotSpacing, 42 pixels by default. On a 720-pixel
        // viewport an empty tray gives 678 and one slot gives 636. Add calls this before
        // inserting, so Count equals the new slot's index, as in Reflow's formula.
        int yOffset = Renderer.Device.Viewport.Height - ((Items.Count + 1) * SlotHeight + (Items.Count + 1) * SlotSpacing);
        return yOffset;
    }

    public void Add(PowerUpSlot slot)
    {
        slot.position = new Vector2(Margin, 0);
        slot.moveDown = true;
        slot.targetPosition = new Vector2(Margin, ComputeTargetY());
        Items.Add(slot);
    }

    public void RemoveAt(int index)
    {
        Items.RemoveAt(index);
        Reflow();
    }

    public void Tick(GameTime gameTime, bool onScreen)
    {
        foreach(PowerUpSlot slot in Items)
        {
            slot.Update(gameTime, onScreen);
        }
        // Only the most recently added slot gains elapsed time. Earlier slots keep their time
        // while a newer one is on top.
        if(onScreen && Items.Count > 0)
        {
            Items[Items.Count-1].Advance(gameTime);
        }
    }

    public void DrawAll()
    {
        foreach(PowerUpSlot slot in Items)
        {
            slot.Draw();
        }
    }

    //Call after any changes in an index
    public void Reflow()
    {
        for(int i = 0; i < Items.Count; i++)
        {
            PowerUpSlot slot = Items[i];
            slot.moveDown = true;

            int yOffset = Renderer.Device.Viewport.Height - ((i + 1) * SlotHeight + (i + 1) * SlotSpacing);
            slot.targetPosition = new Vector2(Margin, yOffset);
        }
    }
}
