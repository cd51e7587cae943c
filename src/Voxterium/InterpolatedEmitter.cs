/*
 * Emits particles at a steady rate along the path an object moved during each frame, instead of
 * all at its current position. Each call to Advance spreads emissions evenly over the elapsed time
 * and places each one by interpolating between the previous and new positions. Fractional time
 * left over is carried into the next call, so the rate holds however long the frames are.
 */
using System;
using Microsoft.Xna.Framework;

public sealed class InterpolatedEmitter
{
    private ParticleEffect Particles;
    private float TimeBetweenParticles;
    private Vector3 PreviousPosition;
    private float TimeLeftOver;

    public InterpolatedEmitter(ParticleEffect particles, float particlesPerSecond, Vector3 position) {
        Particles = particles;
        // A rate of zero makes this +Infinity in float arithmetic, so the emission loop in Advance
        // never runs.
        TimeBetweenParticles = 1f / particlesPerSecond;
        PreviousPosition = position;
    }

    public void Advance(GameTime gameTime, Vector3 newPosition)
    {
        if (gameTime == null)
            throw new ArgumentNullException(StringTable.Get(1909452370));
        float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

        if (elapsedTime > 0.0f)
        {
            // Every particle emitted this frame gets the same velocity: the average movement over
            // the frame.
            Vector3 velocity = (newPosition - PreviousPosition) / elapsedTime;
            float timeToSpend = TimeLeftOver + elapsedTime;
            // Starting at minus the carried time lets the first emission land where the previous
            // frame's leftover ran out. With a 0.1 s interval, 0.03 s carried over and a 0.2 s
            // frame, particles are placed at 0.07 s and 0.17 s (lerp amounts 0.35 and 0.85), and
            // 0.03 s is carried again.
            float currentTime = -TimeLeftOver;
            while (timeToSpend > TimeBetweenParticles)
            {
                currentTime += TimeBetweenParticles;
                timeToSpend -= TimeBetweenParticles;
                float amount = currentTime / elapsedTime;
                Vector3 emitPosition = Vector3.Lerp(PreviousPosition, newPosition, amount);
                Particles.AddParticle(emitPosition, velocity);

            }
            TimeLeftOver = timeToSpend;
        }
        // Stored even when no time elapsed, so the next frame's interpolation starts from here.
        PreviousPosition = newPosition;
    }
}
