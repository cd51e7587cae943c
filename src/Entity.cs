/*
 * Base for world objects. It holds public position, direction, orientation, kind and motion state,
 * and takes a fresh id from the current session's entity set at construction. Update and Draw do
 * nothing here.
 */
using Microsoft.Xna.Framework;

public abstract class Entity
{
	public Vector3 position;
	public Vector3 direction;
	public Quaternion orientation = Quaternion.Identity;
	public EntityKind type;
	public int entityID;
	public float trailLeftover;
	public bool hasLighting;
	public bool movingAway;
	public Vector3 velocity;

	protected Entity(EntityKind type, Vector3 position, Vector3 direction)
	{
		this.type = type;
		this.position = position;
		this.direction = direction;
		this.entityID = SessionManager.Current.Entities.AllocateId();
	}

	public Vector3 GetPosition()
	{
		return position;
	}

	public virtual void Draw(int vertexCount, int indexCount)
	{
	}

	public virtual void Update(GameTime gameTime, bool paused = false)
	{
	}
}
