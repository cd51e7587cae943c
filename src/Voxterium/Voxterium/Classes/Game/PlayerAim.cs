using Microsoft.Xna.Framework;

public sealed class PlayerAim
{
    int _id;
    public Vector3 Position;
    public Vector2 AimAngles;
    public Quaternion Orientation;

    public PlayerAim(int Id, Vector3 Position, Vector2 AimAngles, Quaternion Orientation)
    {
        this._id = Id;
        this.Position = Position;
        this.AimAngles = AimAngles;
        this.Orientation = Orientation;
    }

    public void UpdateAim(LaserField Field, bool Preview)
    {
        float RadianX, RadianY;
        Quaternion RotationFactor;

        #region Set Orientation.

        if (!Preview)
        {
            RadianX = MathHelper.ToRadians(AimAngles.X);
            RadianY = MathHelper.ToRadians(AimAngles.Y);
            RotationFactor = Quaternion.Identity;
            if (RadianX != 0)
            {
                Quaternion.CreateFromAxisAngle(ref Renderer.Camera.YAxis, RadianX, out RotationFactor);
                Quaternion.Concatenate(ref RotationFactor, ref Orientation, out Orientation);
            }
            if (RadianY != 0)
            {
                Quaternion.CreateFromAxisAngle(ref Renderer.Camera.BaseVectorX, RadianY, out RotationFactor);
                Quaternion.Concatenate(ref Orientation, ref RotationFactor, out Orientation);
            }
        }

        Matrix RotationMatrix = Matrix.CreateFromQuaternion(Orientation);
        Vector3 Direction = RotationMatrix.Up;
        Direction.Normalize();

        #endregion

        Ray AimRay = new Ray(Position, Direction);
        if (AimRay.Intersects(Renderer.Camera.GetBoundingSphere()).HasValue)
        {
            Renderer.Camera.ApplyHit(1, Position);
            if (SessionManager.Current.GetLevel().Mode != GameMode2.Title)
                Field.ExpiredIds.Add(_id);
        }
    }
}
