using System;
using Microsoft.Xna.Framework;

public sealed class InterpolatedEmitter
{
    private ParticleEffect Particles;
    private float TimeBetweenParticles;
    private Vector3 PreviousPosition;
    private float MoveMetric;

    public InterpolatedEmitter(ParticleEffect particles, float particlesPerSecond, Vector3 position) {
        Particles = particles;
        TimeBetweenParticles = 1f / particlesPerSecond;
        PreviousPosition = position;
    }

    public void Advance(GameTime gameTime, Vector3 newPosition)
    {
        if (gameTime == null)
            throw new ArgumentNullException(StringTable.Get(1909452370));
        float time = (float)gameTime.ElapsedGameTime.TotalSeconds;

        if (time > 0.0f)
        {
            Vector3 velocity = (newPosition - PreviousPosition) / time;
            float supposedMovement = MoveMetric + time;
            float leftoverMoveMetric = -MoveMetric;
            while (supposedMovement > TimeBetweenParticles)
            {
                leftoverMoveMetric += TimeBetweenParticles;
                supposedMovement -= TimeBetweenParticles;
                float proportion = leftoverMoveMetric / time;
                Vector3 emittingPosition = Vector3.Lerp(PreviousPosition, newPosition, proportion);
                Particles.AddParticle(emittingPosition, velocity);

            }
            MoveMetric = supposedMovement;
        }
        PreviousPosition = newPosition;
    }
}
