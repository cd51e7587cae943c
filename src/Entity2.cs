using Microsoft.Xna.Framework;

public abstract class Entity2
{
	public virtual void Draw(int vertexCount, int indexCount)
	{
	}

	public virtual void Update(GameTime gameTime, bool paused = false)
	{
	}
}
