/*
 * Owns every particle effect the game draws and turns gameplay events into particle emission,
 * scaled by the particle density setting. One-shot effects go to a dictionary that holds a single
 * effect per kind. Continuous streams lay particles along the segment covered during a frame,
 * spaced by a time step, and return the unspent time for the caller to pass back on the next call.
 * The primary, secondary, trail and glow streams rotate through small pools of identical effects
 * using wrapping indices. Update, Draw, SetCamera and Dispose fan out to all pools and the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class ParticleManager : IDisposable
{

    /// <summary>
    /// One effect per kind, shared by every caller. The Emit and Play methods index it directly, so
    /// a kind the constructor never registered throws KeyNotFoundException.
    /// </summary>
    public Dictionary<EmitterKind, ParticleEffect> Emitters;
    /// <summary>
    /// Ten FireParticles fed in turn by EmitPrimaryStream, so each instance receives every tenth
    /// particle; SecondaryParticles does the same with SmokeEffect for EmitSecondaryStream.
    /// </summary>
    public List<ParticleEffect> PrimaryParticles;
    public List<ParticleEffect> SecondaryParticles;
    /// <summary>
    /// Two-instance pools that EmitTrailStream and EmitGlowStream alternate between.
    /// </summary>
    public List<ParticleEffect> TrailParticles;
    public List<ParticleEffect> GlowParticles;
    /// <summary>
    /// The next pool slot for each stream. These are fields, so rotation carries on from call to
    /// call instead of restarting at slot 0.
    /// </summary>
    int primaryIndex;
    int secondaryIndex;
    int trailIndex;
    int glowIndex;
    int SetHit = 3;
    /// <summary>
    /// The pool lists are built with these counts and the stream indices wrap at them, so each
    /// count must match its list's length.
    /// </summary>
    int TrailAndGlowPoolSize = 2;
    int StreamPoolSize = 10;

    /// <summary>
    /// The pools are filled first, then the dictionary effects are registered.
    /// </summary>
    public ParticleManager()
    {
        Emitters = new Dictionary<EmitterKind, ParticleEffect>();

        PrimaryParticles = new List<ParticleEffect>();
        for (int i = 0; i < StreamPoolSize; i++)
        {
            PrimaryParticles.Add(new FireParticles());
        }

        SecondaryParticles = new List<ParticleEffect>();
        for (int i = 0; i < StreamPoolSize; i++)
        {
            SecondaryParticles.Add(new SmokeEffect());
        }

        TrailParticles = new List<ParticleEffect>();
        for (int i = 0; i < TrailAndGlowPoolSize; i++)
        {
            TrailParticles.Add(new PinkMistEmitter());
        }


        GlowParticles = new List<ParticleEffect>();
        for (int i = 0; i < TrailAndGlowPoolSize; i++)
        {
            GlowParticles.Add(new PurpleMistEmitter());
        }

        // Dictionary.Add throws on a repeated key, so each kind may be registered only once.
        Emitters.Add(EmitterKind.SparkBurst, new SparkBurstPreset());
        Emitters.Add(EmitterKind.Smoke, new SmokeParticles());
        Emitters.Add(EmitterKind.Beam, new BeamParticles());
        Emitters.Add(EmitterKind.RedFlare, new RedFlareEmitter());
        Emitters.Add(EmitterKind.SmokeCloud, new SmokeCloudEffect());
        Emitters.Add(EmitterKind.Sparks, new SparkParticles());
        Emitters.Add(EmitterKind.Spark, new SparkEffect());
        Emitters.Add(EmitterKind.DustTrail, new DustTrailParticles());
        Emitters.Add(EmitterKind.SmokeTrail, new SmokeTrailPreset());
        // This Fire entry is separate from the ten pooled FireParticles; EmitFlameStream feeds
        // only this one.
        Emitters.Add(EmitterKind.Fire, new FireParticles());
        Emitters.Add(EmitterKind.GlowBurst, new GlowBurstPreset());
        Emitters.Add(EmitterKind.PinkMist, new PinkMistEmitter());
        Emitters.Add(EmitterKind.PurpleMist, new PurpleMistEmitter());
        Emitters.Add(EmitterKind.OrangeSpark, new OrangeSparkEffect());
        Emitters.Add(EmitterKind.Explosion, new ExplosionEffect());
        Emitters.Add(EmitterKind.Debris, new DebrisParticles());
        Emitters.Add(EmitterKind.Cloud, new CloudEmitter());
        Emitters.Add(EmitterKind.HeavySmoke, new SmokeEmitter());
        Emitters.Add(EmitterKind.Chain, new ChainParticles());
        Emitters.Add(EmitterKind.ChainSpark, new ChainSparkParticles());
        Emitters.Add(EmitterKind.Rubble, new DebrisEmitter());
        Emitters.Add(EmitterKind.Dust, new DustEffect());
        Emitters.Add(EmitterKind.Ember, new EmberEmitter());
    }

    /// <summary>
    /// Sets the minimum colour on the primary and secondary pools only; trail, glow and dictionary
    /// effects keep their configured colours.
    /// </summary>
    public void ApplyColor(Color color)
    {
        foreach (ParticleEffect particleSystem in PrimaryParticles)
        {
            particleSystem.SetMinColor(color);
        }
        foreach (ParticleEffect particleSystem in SecondaryParticles)
        {
            particleSystem.SetMinColor(color);
        }
    }

    /// <summary>
    /// The dictionary is cleared after its effects are disposed, while the four pool lists keep
    /// their disposed entries.
    /// </summary>
    public void Dispose()
    {
        foreach (KeyValuePair<EmitterKind, ParticleEffect> kv in Emitters)
        {
            kv.Value.Dispose();
        }
        Emitters.Clear();
        foreach (ParticleEffect system in PrimaryParticles)
        {
            system.Dispose();
        }
        foreach (ParticleEffect system in SecondaryParticles)
        {
            system.Dispose();
        }
        foreach (ParticleEffect system in TrailParticles)
        {
            system.Dispose();
        }
        foreach (ParticleEffect system in GlowParticles)
        {
            system.Dispose();
        }
    }

    /// <summary>
    /// Advances every effect once per call, in the order trail, glow, primary, secondary, then
    /// dictionary.
    /// </summary>
    public void Update(GameTime gameTime)
    {
        foreach (ParticleEffect system in TrailParticles)
        {
            system.Update(gameTime);
        }
        foreach (ParticleEffect system in GlowParticles)
        {
            system.Update(gameTime);
        }

        foreach (ParticleEffect system in PrimaryParticles)
        {
            system.Update(gameTime);
        }

        foreach (ParticleEffect system in SecondaryParticles)
        {
            system.Update(gameTime);
        }

        foreach (KeyValuePair<EmitterKind, ParticleEffect> kv in Emitters)
        {
            kv.Value.Update(gameTime);
        }
    }

    /// <summary>
    /// Draws in a different order from Update: the primary, secondary, trail and glow pools, then
    /// the dictionary effects last.
    /// </summary>
    public void Draw()
    {
        foreach (ParticleEffect system in PrimaryParticles)
        {
            system.Draw();
        }
        foreach (ParticleEffect system in SecondaryParticles)
        {
            system.Draw();
        }
        foreach (ParticleEffect system in TrailParticles)
        {
            system.Draw();
        }
        foreach (ParticleEffect system in GlowParticles)
        {
            system.Draw();
        }
        foreach (ParticleEffect system in Emitters.Values)
        {
            system.Draw();
        }
    }

    /// <summary>
    /// Forwards the call to each effect in the four pools and the dictionary.
    /// </summary>
    public void SetCamera()
    {
        foreach (ParticleEffect system in PrimaryParticles)
        {
            system.SetCamera();
        }

        foreach (ParticleEffect system in SecondaryParticles)
        {
            system.SetCamera();
        }

        foreach (ParticleEffect system in TrailParticles)
        {
            system.SetCamera();
        }

        foreach (ParticleEffect system in GlowParticles)
        {
            system.SetCamera();
        }

        foreach (KeyValuePair<EmitterKind, ParticleEffect> kv in Emitters)
        {
            kv.Value.SetCamera();
        }
    }

    /// <summary>
    /// Bonus blocks use Smoke, Static blocks use RedFlare and any other type uses SparkBurst.
    /// Normal and Lots add a second effect (Debris for Bonus, OrangeSpark otherwise), passing (1,
    /// 1, 1) as the third argument instead of (0.1, 0.1, 0.1).
    /// </summary>
    public void EmitBlockBurst(BlockType blockType, Vector3 position)
    {
        // None, or a density that matches no case, emits nothing.
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                break;
            case ParticleAmount.Some:
                if (blockType == BlockType.Bonus)
                {
                    Emitters[EmitterKind.Smoke].AddParticles(10, position, new Vector3(0.1f, 0.1f, 0.1f));
                }
                else if (blockType == BlockType.Static)
                {
                    Emitters[EmitterKind.RedFlare].AddParticles(10, position, new Vector3(0.1f, 0.1f, 0.1f));
                }
                else
                {
                    Emitters[EmitterKind.SparkBurst].AddParticles(10, position, new Vector3(0.1f, 0.1f, 0.1f));
                }
                break;
            case ParticleAmount.Normal:
                if (blockType == BlockType.Bonus)
                {
                    Emitters[EmitterKind.Smoke].AddParticles(20, position, new Vector3(0.1f, 0.1f, 0.1f));
                    Emitters[EmitterKind.Debris].AddParticles(5, position, new Vector3(1, 1, 1));
                }
                else if (blockType == BlockType.Static)
                {
                    Emitters[EmitterKind.RedFlare].AddParticles(10, position, new Vector3(0.1f, 0.1f, 0.1f));
                    Emitters[EmitterKind.OrangeSpark].AddParticles(5, position, new Vector3(1, 1, 1));
                }
                else
                {
                    Emitters[EmitterKind.SparkBurst].AddParticles(20, position, new Vector3(0.1f, 0.1f, 0.1f));
                    Emitters[EmitterKind.OrangeSpark].AddParticles(5, position, new Vector3(1, 1, 1));
                }
                break;
            case ParticleAmount.Lots:
                if (blockType == BlockType.Bonus)
                {
                    Emitters[EmitterKind.Smoke].AddParticles(30, position, new Vector3(0.1f, 0.1f, 0.1f));
                    Emitters[EmitterKind.Debris].AddParticles(10, position, new Vector3(1, 1, 1));
                }
                else if (blockType == BlockType.Static)
                {
                    // Static emits 10 RedFlare particles at every density; only its OrangeSpark
                    // count rises, from 5 to 10.
                    Emitters[EmitterKind.RedFlare].AddParticles(10, position, new Vector3(0.1f, 0.1f, 0.1f));
                    Emitters[EmitterKind.OrangeSpark].AddParticles(10, position, new Vector3(1, 1, 1));
                }
                else
                {
                    Emitters[EmitterKind.SparkBurst].AddParticles(30, position, new Vector3(0.1f, 0.1f, 0.1f));
                    Emitters[EmitterKind.OrangeSpark].AddParticles(10, position, new Vector3(1, 1, 1));
                }
                break;
        }
    }

    /// <summary>
    /// Passes the target as the third argument rather than a spread vector, with 3, 5 or 10
    /// particles by density.
    /// </summary>
    public void EmitBeam(Vector3 source, Vector3 target)
    {
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                break;
            case ParticleAmount.Some:
                Emitters[EmitterKind.Beam].AddParticles(3, source, target);
                break;
            case ParticleAmount.Normal:
                Emitters[EmitterKind.Beam].AddParticles(5, source, target);
                break;
            case ParticleAmount.Lots:
                Emitters[EmitterKind.Beam].AddParticles(10, source, target);
                break;
        }
    }

    /// <summary>
    /// Every nonzero density emits SmokeCloud plus a single Dust particle. Normal adds 20 Explosion
    /// particles, and Lots also doubles SmokeCloud to 20.
    /// </summary>
    public void EmitPulse(Vector3 position)
    {
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                break;
            case ParticleAmount.Some:
                Emitters[EmitterKind.SmokeCloud].AddParticles(10, position, new Vector3(0.1f, 0.1f, 0.1f));
                Emitters[EmitterKind.Dust].AddParticles(1, position, new Vector3(0.1f, 0.1f, 0.1f));
                break;
            case ParticleAmount.Normal:
                Emitters[EmitterKind.SmokeCloud].AddParticles(10, position, new Vector3(0.1f, 0.1f, 0.1f));
                Emitters[EmitterKind.Dust].AddParticles(1, position, new Vector3(0.1f, 0.1f, 0.1f));
                Emitters[EmitterKind.Explosion].AddParticles(20, position, new Vector3(0.1f, 0.1f, 0.1f));
                break;
            case ParticleAmount.Lots:
                Emitters[EmitterKind.SmokeCloud].AddParticles(20, position, new Vector3(0.1f, 0.1f, 0.1f));
                Emitters[EmitterKind.Dust].AddParticles(1, position, new Vector3(0.1f, 0.1f, 0.1f));
                Emitters[EmitterKind.Explosion].AddParticles(20, position, new Vector3(0.1f, 0.1f, 0.1f));
                break;
        }
    }

    /// <summary>
    /// Lays particles along the segment from start to end covered in elapsed time, one every step
    /// seconds. It returns the unspent time, which the caller passes back as leftover so spacing
    /// stays even across frames. The parameters list end before start.
    /// </summary>
    public float EmitPrimaryStream(Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        // Step defaults to 1/60 s, which also applies to a density that matches no case. A lower
        // density means a longer step and fewer particles.
        float step = 1f / 60f;
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                // None returns 0, so any carried time is dropped and the next call starts fresh.
                return 0f;
            case ParticleAmount.Some:
                step = 1f / 30f;
                break;
            case ParticleAmount.Normal:
                step = 1f / 60f;
                break;
            case ParticleAmount.Lots:
                step = 0.01f;
                break;
        }

        // Zero or negative elapsed emits nothing and returns leftover unchanged, which also keeps
        // travelled / elapsed from dividing by zero.
        if (elapsed > 0f)
        {
            float remaining = leftover + elapsed;
            // Starting at -leftover places the first particle step minus leftover into this frame,
            // keeping the spacing from the previous call's last particle. At step 1/60, elapsed
            // 0.05 and leftover 0.01 give remaining 0.06. Three loops then emit at t ≈ 0.133,
            // 0.467 and 0.8, and 0.01 is returned.
            float travelled = -leftover;
            // The strict comparison carries a remainder equal to step instead of emitting it, so
            // up to one full step can be returned.
            while (remaining > step)
            {
                travelled += step;
                remaining -= step;
                // A t of 0 gives start and a t of 1 gives end.
                Vector3 point = Vector3.Lerp(start, end, travelled / elapsed);
                PrimaryParticles[primaryIndex].AddParticles(1, point, new Vector3(0.01f, 0.01f, 0.01f));
                // Each particle goes to the next pool instance, wrapping from 9 back to 0.
                primaryIndex++;
                if (primaryIndex >= StreamPoolSize)
                {
                    primaryIndex = 0;
                }
            }
            return remaining;
        }
        return leftover;
    }

    /// <summary>
    /// Same scheme as EmitPrimaryStream with finer steps of 1/40, 1/70 and 1/110 s, feeding the
    /// SmokeEffect pool.
    /// </summary>
    public float EmitSecondaryStream(Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        float step = 1f / 60f;
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                return 0f;
            case ParticleAmount.Some:
                step = 1f / 40f;
                break;
            case ParticleAmount.Normal:
                step = 1f / 70f;
                break;
            case ParticleAmount.Lots:
                step = 1f / 110f;
                break;
        }

        if (elapsed > 0f)
        {
            float remaining = leftover + elapsed;
            float travelled = -leftover;
            while (remaining > step)
            {
                travelled += step;
                remaining -= step;
                Vector3 point = Vector3.Lerp(start, end, travelled / elapsed);
                SecondaryParticles[secondaryIndex].AddParticles(1, point, new Vector3(0.01f, 0.01f, 0.01f));
                secondaryIndex++;
                if (secondaryIndex >= StreamPoolSize)
                {
                    secondaryIndex = 0;
                }
            }
            return remaining;
        }
        return leftover;
    }

    /// <summary>
    /// Same spacing scheme, but every particle goes to the single dictionary effect for kind, with
    /// no pool rotation. Steps are 1/30, 1/60 and 1/120 s.
    /// </summary>
    public float EmitTrail(EmitterKind kind, Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        float step = 1f / 60f;
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                return 0f;
            case ParticleAmount.Some:
                step = 1f / 30f;
                break;
            case ParticleAmount.Normal:
                step = 1f / 60f;
                break;
            case ParticleAmount.Lots:
                step = 1f / 120f;
                break;
        }

        if (elapsed > 0f)
        {
            float remaining = leftover + elapsed;
            float travelled = -leftover;
            while (remaining > step)
            {
                travelled += step;
                remaining -= step;
                Vector3 point = Vector3.Lerp(start, end, travelled / elapsed);
                // The kind must be registered in the constructor, or this indexer throws on the
                // first particle.
                Emitters[kind].AddParticles(1, point, new Vector3(0.01f, 0.01f, 0.01f));
            }
            return remaining;
        }
        return leftover;
    }

    /// <summary>
    /// Like EmitTrail but with steps of 1/200, 1/300 and 1/400 s, which are far denser: at Normal,
    /// a 1/60 s frame yields about five particles where EmitTrail yields about one.
    /// </summary>
    public float EmitLinkedTrail(EmitterKind kind, Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        float step = 1f / 60f;
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                return 0f;
            case ParticleAmount.Some:
                step = 1f / 200f;
                break;
            case ParticleAmount.Normal:
                step = 1f / 300f;
                break;
            case ParticleAmount.Lots:
                step = 1f / 400f;
                break;
        }

        if (elapsed > 0f)
        {
            float remaining = leftover + elapsed;
            float travelled = -leftover;
            while (remaining > step)
            {
                travelled += step;
                remaining -= step;
                Vector3 point = Vector3.Lerp(start, end, travelled / elapsed);
                Emitters[kind].AddParticles(1, point, new Vector3(0.01f, 0.01f, 0.01f));
            }
            return remaining;
        }
        return leftover;
    }

    /// <summary>
    /// These wrappers fix the kind: Fire goes through EmitTrail here, and GlowBurst goes through
    /// the denser EmitLinkedTrail below.
    /// </summary>
    public float EmitFlameStream(Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        return EmitTrail(EmitterKind.Fire, end, start, elapsed, leftover);
    }

    public float EmitGlowBurstStream(Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        return EmitLinkedTrail(EmitterKind.GlowBurst, end, start, elapsed, leftover);
    }

    /// <summary>
    /// Steps of 0.01, 0.005 and 1/300 s alternate particles between the two PinkMistEmitter
    /// instances; EmitGlowStream does the same with the PurpleMistEmitter pool.
    /// </summary>
    public float EmitTrailStream(Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        float step = 1f / 60f;
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                return 0f;
            case ParticleAmount.Some:
                step = 0.01f;
                break;
            case ParticleAmount.Normal:
                step = 0.005f;
                break;
            case ParticleAmount.Lots:
                step = 1f / 300f;
                break;
        }

        if (elapsed > 0f)
        {
            float remaining = leftover + elapsed;
            float travelled = -leftover;
            while (remaining > step)
            {
                travelled += step;
                remaining -= step;
                Vector3 point = Vector3.Lerp(start, end, travelled / elapsed);
                // With a pool of two, consecutive particles land on alternate instances.
                TrailParticles[trailIndex].AddParticles(1, point, new Vector3(0.01f, 0.01f, 0.01f));
                trailIndex++;
                if (trailIndex >= TrailAndGlowPoolSize)
                {
                    trailIndex = 0;
                }
            }
            return remaining;
        }
        return leftover;
    }

    public float EmitGlowStream(Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        float step = 1f / 60f;
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                return 0f;
            case ParticleAmount.Some:
                step = 0.01f;
                break;
            case ParticleAmount.Normal:
                step = 0.005f;
                break;
            case ParticleAmount.Lots:
                step = 1f / 300f;
                break;
        }

        if (elapsed > 0f)
        {
            float remaining = leftover + elapsed;
            float travelled = -leftover;
            while (remaining > step)
            {
                travelled += step;
                remaining -= step;
                Vector3 point = Vector3.Lerp(start, end, travelled / elapsed);
                GlowParticles[glowIndex].AddParticles(1, point, new Vector3(0.01f, 0.01f, 0.01f));
                glowIndex++;
                if (glowIndex >= TrailAndGlowPoolSize)
                {
                    glowIndex = 0;
                }
            }
            return remaining;
        }
        return leftover;
    }

    /// <summary>
    /// The Spark, DustTrail and SmokeTrail streams all use EmitTrail's step table.
    /// </summary>
    public float EmitSparkStream(Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        return EmitTrail(EmitterKind.Spark, end, start, elapsed, leftover);
    }

    public float EmitDustStream(Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        return EmitTrail(EmitterKind.DustTrail, end, start, elapsed, leftover);
    }

    public float EmitSmokeTrailStream(Vector3 end, Vector3 start, float elapsed, float leftover)
    {
        return EmitTrail(EmitterKind.SmokeTrail, end, start, elapsed, leftover);
    }

    /// <summary>
    /// Queues 20 ShockwaveProjectile entities in random directions from position at every density.
    /// Only the Dust count depends on density: none at None or Some, 1 at Normal and 2 at Lots.
    /// </summary>
    public void SpawnRadialBurst(Vector3 position)
    {
        for (int i = 0; i < 20; i++)
        {
            // Each axis comes from Rng.Next(-100, 100), and the vector is then normalized to unit
            // length.
            Vector3 direction = new Vector3(Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100));
            direction.Normalize();
            ShockwaveProjectile projectile = new ShockwaveProjectile(position, direction, HomingMode.Normal);
            SessionManager.Current.Entities.QueueAdd(projectile);
        }

        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
            case ParticleAmount.Some:
                break;
            case ParticleAmount.Normal:
                Emitters[EmitterKind.Dust].AddParticles(1, position, new Vector3(0.01f, 0.01f, 0.01f));
                break;
            case ParticleAmount.Lots:
                Emitters[EmitterKind.Dust].AddParticles(2, position, new Vector3(0.01f, 0.01f, 0.01f));
                break;
        }
    }

    /// <summary>
    /// Identical to SpawnRadialBurst except that it passes HomingMode.Fast.
    /// </summary>
    public void SpawnRadialWave(Vector3 position)
    {
        for (int i = 0; i < 20; i++)
        {
            Vector3 direction = new Vector3(Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100));
            direction.Normalize();
            ShockwaveProjectile projectile = new ShockwaveProjectile(position, direction, HomingMode.Fast);
            SessionManager.Current.Entities.QueueAdd(projectile);
        }

        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
            case ParticleAmount.Some:
                break;
            case ParticleAmount.Normal:
                Emitters[EmitterKind.Dust].AddParticles(1, position, new Vector3(0.01f, 0.01f, 0.01f));
                break;
            case ParticleAmount.Lots:
                Emitters[EmitterKind.Dust].AddParticles(2, position, new Vector3(0.01f, 0.01f, 0.01f));
                break;
        }
    }

    /// <summary>
    /// Identical to SpawnRadialBurst except that it passes HomingMode.Heavy.
    /// </summary>
    public void SpawnRadialSpray(Vector3 position)
    {
        for (int i = 0; i < 20; i++)
        {
            Vector3 direction = new Vector3(Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100), Renderer.Rng.Next(-100, 100));
            direction.Normalize();
            ShockwaveProjectile projectile = new ShockwaveProjectile(position, direction, HomingMode.Heavy);
            SessionManager.Current.Entities.QueueAdd(projectile);
        }

        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
            case ParticleAmount.Some:
                break;
            case ParticleAmount.Normal:
                Emitters[EmitterKind.Dust].AddParticles(1, position, new Vector3(0.01f, 0.01f, 0.01f));
                break;
            case ParticleAmount.Lots:
                Emitters[EmitterKind.Dust].AddParticles(2, position, new Vector3(0.01f, 0.01f, 0.01f));
                break;
        }
    }

    /// <summary>
    /// Some emits Cloud alone. Normal adds 20 Beam particles with (1, 1, 1) as the third argument.
    /// Lots raises Cloud to 10 and Beam to 45, and adds 10 HeavySmoke and a single Rubble particle.
    /// </summary>
    public void PlayFlashEffect(Vector3 position)
    {
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                break;
            case ParticleAmount.Some:
                Emitters[EmitterKind.Cloud].AddParticles(3, position, new Vector3(1, 1, 1));
                break;
            case ParticleAmount.Normal:
                Emitters[EmitterKind.Cloud].AddParticles(5, position, new Vector3(1, 1, 1));
                Emitters[EmitterKind.Beam].AddParticles(20, position, new Vector3(1, 1, 1));
                break;
            case ParticleAmount.Lots:
                Emitters[EmitterKind.Cloud].AddParticles(10, position, new Vector3(1, 1, 1));
                Emitters[EmitterKind.HeavySmoke].AddParticles(10, position, new Vector3(1, 1, 1));
                Emitters[EmitterKind.Beam].AddParticles(45, position, new Vector3(1, 1, 1));
                Emitters[EmitterKind.Rubble].AddParticles(1, position, new Vector3(1, 1, 1));
                break;
        }
    }

    /// <summary>
    /// Some emits only 13 Chain particles, and Normal emits 25 Chain plus 20 Sparks. Lots splits
    /// its chain particles into 10 Chain and 15 ChainSpark, still 25 in all, and raises Sparks to
    /// 45.
    /// </summary>
    public void PlayChainEffect(Vector3 position)
    {
        switch (SettingsFile.ParticleDensity)
        {
            case ParticleAmount.None:
                break;
            case ParticleAmount.Some:
                Emitters[EmitterKind.Chain].AddParticles(13, position, new Vector3(1, 1, 1));
                break;
            case ParticleAmount.Normal:
                Emitters[EmitterKind.Chain].AddParticles(25, position, new Vector3(1, 1, 1));
                Emitters[EmitterKind.Sparks].AddParticles(20, position, new Vector3(1, 1, 1));
                break;
            case ParticleAmount.Lots:
                Emitters[EmitterKind.Chain].AddParticles(10, position, new Vector3(1, 1, 1));
                Emitters[EmitterKind.ChainSpark].AddParticles(15, position, new Vector3(1, 1, 1));
                Emitters[EmitterKind.Sparks].AddParticles(45, position, new Vector3(1, 1, 1));
                break;
        }
    }
}
