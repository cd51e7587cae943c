/*
 * Holds one aim emitter with an id, a position, per-update rotation angles in degrees, and an
 * accumulated orientation. Unless previewing, UpdateAim turns the orientation about the camera's Y
 * axis and base X axis by those angles. It then casts a ray from the position along the
 * orientation's up vector. If the ray meets the camera's bounding sphere, the camera takes a hit,
 * and outside title mode the id is added to the field's expired list.
 */
using Microsoft.Xna.Framework;

public sealed class PlayerAim
{
    int _id;
    public Vector3 Position;
    public Vector2 AimAngles;
    public Quaternion Orientation;

    public PlayerAim(int id, Vector3 position, Vector2 aimAngles, Quaternion orientation)
    {
        this._id = id;
        this.Position = position;
        this.AimAngles = aimAngles;
        this.Orientation = orientation;
    }

    public void UpdateAim(LaserField field, bool preview)
    {
        float radianX, radianY;
        Quaternion rotation;

        #region Set Orientation.

        if (!preview)
        {
            radianX = MathHelper.ToRadians(AimAngles.X);
            radianY = MathHelper.ToRadians(AimAngles.Y);
            rotation = Quaternion.Identity;
            if (radianX != 0)
            {
                Quaternion.CreateFromAxisAngle(ref Renderer.Camera.YAxis, radianX, out rotation);
                // Yaw and pitch are concatenated with opposite operand order, so they compose on
                // different sides of the current orientation. Swapping the order changes the
                // resulting aim.
                Quaternion.Concatenate(ref rotation, ref Orientation, out Orientation);
            }
            if (radianY != 0)
            {
                Quaternion.CreateFromAxisAngle(ref Renderer.Camera.BaseVectorX, radianY, out rotation);
                Quaternion.Concatenate(ref Orientation, ref rotation, out Orientation);
            }
        }

        Matrix rotationMatrix = Matrix.CreateFromQuaternion(Orientation);
        Vector3 direction = rotationMatrix.Up;
        direction.Normalize();

        #endregion

        Ray aimRay = new Ray(Position, direction);
        if (aimRay.Intersects(Renderer.Camera.GetBoundingSphere()).HasValue)
        {
            Renderer.Camera.ApplyHit(1, Position);
            if (SessionManager.Current.GetLevel().Mode != GameMode2.Title)
                field.ExpiredIds.Add(_id);
        }
    }
}
