/*
 * Keeps a session's live entities in several indexes at once: by id, by mesh group for drawing,
 * and a collidable subset of hazards and power-ups. Adds and removals are queued and only applied
 * at the end of UpdateAll, after every entity has been updated. That lets changes be requested
 * while the dictionaries are being enumerated, as TestCollision does when it queues a hit. DrawAll
 * binds each group's mesh buffers once and draws its members. TestCollision checks a sphere
 * against the collidable set and queues the first entity it hits for removal.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public sealed class EntityManager
{
    /// <summary>
    /// Holds the last id handed out. It starts at 0, so AllocateId returns 1 first, then 2, 3 and
    /// so on.
    /// </summary>
    public int NextId;

    /// <summary>
    /// Only the five mesh groups registered in the constructor exist. UpdateAll indexes this
    /// dictionary directly, so an entity whose kind maps to any other mesh throws
    /// KeyNotFoundException when its add is applied.
    /// </summary>
    public Dictionary<
            MeshId,
            Dictionary<int, Entity>>
            EntitiesByGroup = new Dictionary<MeshId, Dictionary<int, Entity>>();

    public Dictionary<int, Entity> EntitiesById = new Dictionary<int, Entity>();
    
    /// <summary>
    /// Filled by QueueRemove and TestCollision and drained by UpdateAll. Ids that are not present
    /// are ignored, because Dictionary.Remove on a missing key just returns false.
    /// </summary>
    public List<int> PendingRemovals = new List<int>();
    public List<Entity> PendingAdds = new List<Entity>();

    /// <summary>
    /// Holds only Hazard and PowerUp entities, and is what TestCollision and CountHazards read.
    /// </summary>
    public Dictionary<int, Entity> CollidableEntities = new Dictionary<int, Entity>();

    public EntityManager()
    {
        EntitiesByGroup.Add(MeshId.Missile, new Dictionary<int, Entity>());
        EntitiesByGroup.Add(MeshId.World, new Dictionary<int, Entity>());
        EntitiesByGroup.Add(MeshId.SemaphoreDrone, new Dictionary<int, Entity>());
        EntitiesByGroup.Add(MeshId.ProtectOrb, new Dictionary<int, Entity>());
        EntitiesByGroup.Add(MeshId.Player, new Dictionary<int, Entity>());
    }

    public int AllocateId()
    {
        NextId++;
        return NextId;
    }

    /// <summary>
    /// Counts only hazards whose add has already been applied; a hazard still waiting in
    /// PendingAdds is not counted.
    /// </summary>
    public int CountHazards()
    {
        int returnCount = 0;
        foreach(KeyValuePair<int,Entity> entityKeyValue in CollidableEntities)
        {
            if (entityKeyValue.Value.type == EntityKind.Hazard)
            {
                returnCount++;
            }
        }
        return returnCount;
    }

    public void ClearAll()
    {
        EntitiesById.Clear();

        PendingRemovals.Clear();
        PendingAdds.Clear();
        CollidableEntities.Clear();

        foreach (KeyValuePair<MeshId, Dictionary<int, Entity>> entityFilterDict in EntitiesByGroup)
        {
            entityFilterDict.Value.Clear();
        }
    }

    public void QueueAdd(Entity obj)
    {
        PendingAdds.Add(obj);
    }

    public void QueueRemove(int entityId)
    {
        PendingRemovals.Add(entityId);
    }

    /// <summary>
    /// Updates first, then applies removals, then adds. Because removals run before adds, an id
    /// queued for both in the same frame ends up present. Entities added during this call get their
    /// first update on the next call.
    /// </summary>
    public void UpdateAll(GameTime gameTime)
    {
        // Adding or removing entries during this loop would make the enumerator throw, which is
        // why every change goes through the pending lists.
        foreach (KeyValuePair<int, Entity> obj in EntitiesById)
        {
            if (Renderer.Camera.PowerUps.IsTopSemaphore())
            {
                obj.Value.Update(gameTime, true);
            }
            else
            {
                obj.Value.Update(gameTime, false);
            }
        }

        //DELETE OBJECTS
        foreach (int deleteID in PendingRemovals)
        {
            EntitiesById.Remove(deleteID);
            foreach (KeyValuePair<MeshId, Dictionary<int, Entity>> entityFilterDict in EntitiesByGroup)
            {
                if (entityFilterDict.Value.ContainsKey(deleteID))
                {
                    entityFilterDict.Value.Remove(deleteID);
                }
            }
            if (CollidableEntities.ContainsKey(deleteID))
            {
                CollidableEntities.Remove(deleteID);
            }
        }
        PendingRemovals.Clear();

        //ADD OBJECTS
        foreach (Entity obj in PendingAdds)
        {
            // Dictionary.Add throws ArgumentException if the id is already present, so each queued
            // entity needs a fresh id, for example from AllocateId.
            EntitiesById.Add(obj.entityID, obj);
            // Triggers get no mesh group, so they are updated but never drawn.
            if (obj.type != EntityKind.Trigger)
            {
                EntitiesByGroup[Models.ByKind[obj.type].mesh].Add(obj.entityID, obj);
            }
            //collision check
            if (obj.type == EntityKind.Hazard || obj.type == EntityKind.PowerUp)
            {
                CollidableEntities.Add(obj.entityID, obj);
            }
        }

        PendingAdds.Clear();
    }

    /// <summary>
    /// Returns true on the first intersection only, after playing the effect, updating stats and
    /// queuing that entity's removal. The entity stays in CollidableEntities until the next
    /// UpdateAll. Each entity's radius comes from its kind's collidableRange.
    /// </summary>
    public bool TestCollision(BoundingSphere boundingSphere, Vector3 velocity)
    {
        foreach (KeyValuePair<int, Entity> collidable in CollidableEntities)
        {
            BoundingSphere collidableSphere = new BoundingSphere(collidable.Value.GetPosition(), Models.ByKind[collidable.Value.type].collidableRange);

            if (boundingSphere.Intersects(collidableSphere))
            {
                if (collidable.Value.type == EntityKind.Hazard)
                {
                    Renderer.Particles.PlayFlashEffect(collidable.Value.GetPosition());
                    SessionManager.Current.GetStats().RegisterHit();
                }
                else if (collidable.Value.type == EntityKind.PowerUp)
                {
                    Renderer.Particles.PlayChainEffect(collidable.Value.GetPosition());
                    SessionManager.Current.GetStats().AddFullBonus();
                }
                PendingRemovals.Add(collidable.Key);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The vertex and index buffers are set once per group and shared by every entity drawn in it,
    /// with the group's vertex and index counts passed to each Draw.
    /// </summary>
    public void DrawAll()
    {
        foreach (KeyValuePair<MeshId, Dictionary<int, Entity>> entityFilterDict in EntitiesByGroup)
        {
            Renderer.Device.SetVertexBuffer(MeshCache.MeshesByKind[entityFilterDict.Key].Vertices);
            Renderer.Device.Indices = MeshCache.MeshesByKind[entityFilterDict.Key].Indices;
            foreach (KeyValuePair<int, Entity> obj in entityFilterDict.Value)
            {
                obj.Value.Draw(
                    MeshCache.MeshesByKind[entityFilterDict.Key].VertexCount,
                    MeshCache.MeshesByKind[entityFilterDict.Key].IndexCount);
            }
        }
    }

    public String DescribeCount()
    {
        return "OBJECTS: " + EntitiesById.Count.ToString() + System.Environment.NewLine;
    }
}
