public abstract class ParticleEffect
{
	protected virtual void Configure(EmitterSettings settings)
	{
	}
}
