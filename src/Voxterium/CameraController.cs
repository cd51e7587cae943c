/*
 * An orbit camera around a target that also drives the game-state clock, player health and weapon
 * firing. Update steers yaw, pitch and zoom from input only during normal play, when not released
 * and not in a view mode or menu level; in a view mode or menu level it slowly turns the view
 * instead. It then eases currentDistance toward distance, rebuilds view, projection and frustum in
 * Refresh, and advances the state clock. A timed state ends after GetDuration seconds and hands
 * over to SessionManager, except Coupling, which restores the state saved by StartCoupling. Each
 * transition also pushes the matching atmosphere to MenuManager.
 */
using System;
using Microsoft.Xna.Framework;
using Voxterium.Entity.FriendlyWeapons;
using Voxterium.Input;

public class CameraController
{
    /// <summary>
    /// Changed through SetState so that the state timer and the done flag reset with it.
    /// </summary>
    public GameMode State;
    public bool IsMenuLevel;
    public Difficulty Difficulty;
    public PowerUpStackManager PowerUps;
    public Vector3 YAxis = Vector3.Up;
    public Vector3 BaseVectorX = Vector3.Right;
    public Vector3 BaseVectorZ = Vector3.Backward;
    public float MinDistance = 20f;
    public float MaxDistance = 100f;

    /// <summary>
    /// When not None, steering is off and the camera just turns slowly; SetTarget clears it.
    /// </summary>
    private GameMode viewMode;
    /// <summary>
    /// State restored when a Coupling period ends.
    /// </summary>
    private GameMode resumeState;
    private float stateTime;
    private float couplingTime;
    /// <summary>
    /// Keeps a timed state from running its end transition more than once.
    /// </summary>
    private bool stateDone;
    /// <summary>
    /// Set by Release; it blocks steering and is what IsPaused reports.
    /// </summary>
    private bool released;
    private bool steering;
    private Vector3 target;
    /// <summary>
    /// distance is the wanted zoom, and currentDistance eases toward it and is what Refresh uses.
    /// </summary>
    private float distance;
    private float currentDistance;
    private float yaw;
    private float pitch;
    private float fov = MathHelper.PiOver4;
    private Vector3 position;
    private Quaternion orientation;
    private Matrix view;
    private Matrix projection;
    private BoundingFrustum frustum = new BoundingFrustum(Matrix.Identity);
    private float mouseSensitivity;
    private float padSensitivity;
    private float keySensitivity;
    private bool invertX;
    private bool invertY;

    public CameraController()
    {
        State = GameMode.None;
        PowerUps = new PowerUpStackManager();
        target = Player.StartPosition;
        distance = 50f;
        currentDistance = distance;
        ApplyInputSettings();
        // Refresh reads Renderer.Device for the aspect ratio, so the device must exist before
        // construction.
        Refresh();
    }

    public void SetTarget(Vector3 target)
    {
        this.target = target;
        viewMode = GameMode.None;
        released = false;
    }

    public void SetMode(GameMode mode)
    {
        viewMode = mode;
    }

    public void SetDistance(float distance)
    {
        this.distance = distance;
    }

    /// <summary>
    /// Resets the state timer. Entering ShipTransitionEntranceInitialize also resets power-ups and
    /// starts fully zoomed out, so the eased distance pulls in from MaxDistance. Entering
    /// NormalGame sets Difficulty to Normal if it is still None.
    /// </summary>
    public void SetState(GameMode state)
    {
        State = state;
        stateTime = 0f;
        stateDone = false;
        if (state == GameMode.ShipTransitionEntranceInitialize)
        {
            PowerUps.Reset();
            currentDistance = MaxDistance;
        }
        else if (state == GameMode.NormalGame)
        {
            if (Difficulty == Difficulty.None)
            {
                Difficulty = Difficulty.Normal;
            }
        }
    }

    /// <summary>
    /// Ignored outside NormalGame. StartCoupling(4, X) holds Coupling for 4 seconds, after which
    /// UpdateState sets X.
    /// </summary>
    public void StartCoupling(int seconds, GameMode next)
    {
        if (State != GameMode.NormalGame)
        {
            return;
        }
        resumeState = next;
        couplingTime = seconds;
        SetState(GameMode.Coupling);
        MenuManager.SetState(GetAtmosphere(), false);
    }

    public void Update(GameTime gameTime, InputState input)
    {
        float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;
        bool wasSteering = steering;
        // All four conditions are needed, and wasSteering marks the first steering frame.
        steering = viewMode == GameMode.None && !IsMenuLevel && State == GameMode.NormalGame && !released;
        if (viewMode != GameMode.None || IsMenuLevel)
        {
            yaw += 0.1f * seconds;
        }
        else if (steering)
        {
            if (wasSteering)
            {
                Steer(input, seconds);
            }
            else
            {
                // On the first steering frame the mouse is only centred, so any offset left over
                // from menus or a release is not read as a turn.
                input.CenterMouse();
            }
            PowerUps.Update(gameTime, input);
            if (input.IsSecondaryMouseButtonDown() || input.IsActionKeyDown(GameAction.Fire) || input.IsPrimaryButtonDown())
            {
                // The firing frame sits at the camera position, with forward as position − target
                // and up taken from the camera orientation.
                PowerUps.UpdateFiring(Matrix.CreateWorld(position, position - target, Vector3.Transform(Vector3.Up, orientation)), gameTime);
            }
            else
            {
                PowerUps.ResetTickTimer();
            }
        }
        // Closes 5% of the gap each update: going from 100 toward 20, the first step gives 96.
        currentDistance = MathHelper.Lerp(currentDistance, distance, 0.05f);
        Refresh();
        UpdateState(seconds);
    }

    private void Steer(InputState input, float seconds)
    {
        // The pixel offset from screen centre times sensitivity × 0.01 is taken as radians; a
        // 50-pixel move at sensitivity 1 turns 0.5.
        Vector2 turn = new Vector2(input.GetMouse().X - input.ScreenCenter.X, input.GetMouse().Y - input.ScreenCenter.Y) * mouseSensitivity * 0.01f;
        // Re-centring after each read makes every frame's offset a fresh delta.
        input.CenterMouse();
        Vector2 stick = input.GetRightStickPosition();
        turn += new Vector2(stick.X, -stick.Y) * padSensitivity * 3f * seconds;
        float keyTurn = keySensitivity * 3f * seconds;
        // Positive zoom moves the camera out: scrolling with a positive delta zooms out, and
        // pushing the left stick up zooms in.
        float zoom = input.GetScrollDelta() * 0.05f - input.GetLeftStickPosition().Y * padSensitivity * 60f * seconds;
        if (input.IsActionKeyDown(GameAction.MoveLeft)) turn.X -= keyTurn;
        if (input.IsActionKeyDown(GameAction.MoveRight)) turn.X += keyTurn;
        if (input.IsActionKeyDown(GameAction.MoveUp)) turn.Y -= keyTurn;
        if (input.IsActionKeyDown(GameAction.MoveDown)) turn.Y += keyTurn;
        if (input.IsActionKeyDown(GameAction.MoveForward)) zoom -= keySensitivity * 60f * seconds;
        if (input.IsActionKeyDown(GameAction.MoveBackward)) zoom += keySensitivity * 60f * seconds;
        yaw -= invertX ? -turn.X : turn.X;
        // Pitch is held within ±1.5 radians, just short of ±π/2 (about 1.571).
        pitch = MathHelper.Clamp(pitch - (invertY ? -turn.Y : turn.Y), -1.5f, 1.5f);
        // 20 to 100 with the default limits.
        distance = MathHelper.Clamp(distance + zoom, MinDistance, MaxDistance);
    }

    private void UpdateState(float seconds)
    {
        // TitleCard's 3-second clock does not start counting until the dialog is complete.
        if (State == GameMode.TitleCard && !MenuManager.IsDialogComplete())
        {
            return;
        }
        stateTime += seconds;
        float duration = GetDuration();
        // States with duration −1 never end here, and a finished state waits until SetState clears
        // stateDone.
        if (stateDone || duration < 0f || stateTime < duration)
        {
            return;
        }
        stateDone = true;
        if (State == GameMode.Coupling)
        {
            SetState(resumeState);
        }
        else
        {
            SessionManager.OnStateChanged(State);
        }
        // GetAtmosphere reads State after the transition above, so after Coupling it reflects the
        // restored state.
        MenuManager.SetState(GetAtmosphere(), false);
    }

    /// <summary>
    /// Seconds each state lasts; −1 marks states such as NormalGame that only change through
    /// outside calls.
    /// </summary>
    private float GetDuration()
    {
        switch (State)
        {
            case GameMode.TitleCard:
                return 3f;
            case GameMode.ShipTransitionEntranceInitialize:
                return 0.5f;
            case GameMode.StartingSong:
                return 1f;
            case GameMode.ShipTransitionEntrance:
            case GameMode.LevelCleared:
                return 2f;
            case GameMode.ClearingScreen:
                return 1f;
            case GameMode.ShowingResults:
                return 5f;
            case GameMode.DyingReload:
                return 3f;
            case GameMode.Coupling:
                return couplingTime;
            default:
                return -1f;
        }
    }

    private AtmosphereState GetAtmosphere()
    {
        switch (State)
        {
            case GameMode.TitleCard:
                return AtmosphereState.Story;
            case GameMode.ShipTransitionEntranceInitialize:
            case GameMode.StartingSong:
            case GameMode.ShipTransitionEntrance:
                return AtmosphereState.Loading;
            case GameMode.NormalGame:
            case GameMode.LevelCleared:
                return AtmosphereState.Running;
            case GameMode.Coupling:
                return AtmosphereState.DrizzyPause;
            case GameMode.ShowingResults:
                return AtmosphereState.Briefing;
            case GameMode.EnteringHighScore:
                return AtmosphereState.VictoryEntry;
            case GameMode.DyingReload:
                return AtmosphereState.Defeat;
            default:
                return AtmosphereState.None;
        }
    }

    /// <summary>
    /// Returns true when the hit is ignored (menu level or not in normal play) and false when
    /// damage was taken; EnemyBullet removes itself only on false. Health at 0 or below starts
    /// DyingReload.
    /// </summary>
    public bool ApplyHit(int damage, Vector3 from)
    {
        if (IsMenuLevel || State != GameMode.NormalGame)
        {
            return true;
        }
        PowerUps.CurrentHealth -= damage;
        if (PowerUps.CurrentHealth <= 0)
        {
            SetState(GameMode.DyingReload);
            MenuManager.SetState(AtmosphereState.Defeat, false);
        }
        return false;
    }

    public void AddPowerUp(PowerUpType type, int points)
    {
        PowerUps.ActivatePowerUp(type);
        SessionManager.Current.GetStats().TotalScore += points;
    }

    /// <summary>
    /// Places the camera currentDistance units along the rotated +Z axis from the target, looking
    /// back at it. With yaw and pitch at 0 and a distance of 50, it sits at target + (0, 0, 50).
    /// </summary>
    public void Refresh()
    {
        orientation = Quaternion.CreateFromYawPitchRoll(yaw, pitch, 0f);
        position = target + Vector3.Transform(new Vector3(0f, 0f, currentDistance), orientation);
        view = Matrix.CreateLookAt(position, target, Vector3.Transform(Vector3.Up, orientation));
        projection = Matrix.CreatePerspectiveFieldOfView(fov, Renderer.Device.Viewport.AspectRatio, 0.5f, 20000f);
        // The same frustum object is updated in place, so anything already holding GetFrustum sees
        // the new matrix.
        frustum.Matrix = view * projection;
    }

    public void ApplyInputSettings()
    {
        mouseSensitivity = SettingsFile.MouseSensitivity;
        invertX = SettingsFile.InvertX;
        invertY = SettingsFile.InvertY;
        padSensitivity = SettingsFile.PadSensitivity;
        keySensitivity = SettingsFile.KeyboardSensitivity;
    }

    public void ResetMouse()
    {
        ApplyInputSettings();
        SceneManager.GetInput().CenterMouse();
    }

    public bool IsPaused()
    {
        return released;
    }

    public void Release()
    {
        released = true;
    }

    public void Resume()
    {
        released = false;
        ResetMouse();
    }

    public Vector3 GetPosition()
    {
        return position;
    }

    /// <summary>
    /// Points from the camera toward the target and is not normalized.
    /// </summary>
    public Vector3 GetLightDirection()
    {
        return target - position;
    }

    public Quaternion GetOrientation()
    {
        return orientation;
    }

    public Matrix GetViewMatrix()
    {
        return view;
    }

    public Matrix GetProjectionMatrix()
    {
        return projection;
    }

    public BoundingFrustum GetFrustum()
    {
        return frustum;
    }

    public BoundingSphere GetBoundingSphere()
    {
        return new BoundingSphere(position, 1f);
    }

    public BoundingSphere GetPickupSphere()
    {
        // The pickup reach grows with zoom: at distance 50 the radius is 25.
        return new BoundingSphere(position, currentDistance / 2f);
    }

    public float GetFov()
    {
        return fov;
    }

    public string GetDescription()
    {
        return State + " " + Difficulty + Environment.NewLine + PowerUps.DescribeStacks();
    }

    public bool IsOutOfPlay()
    {
        return State != GameMode.NormalGame;
    }

    public void RefreshMenuState()
    {
        // The same atmosphere push as on state changes, but passing true instead of false.
        MenuManager.SetState(GetAtmosphere(), true);
    }
}
