/*
 * Keeps the current and previous snapshots of the keyboard, the mouse and the first gamepad,
 * refreshed by UpdateStates, and answers held and just-pressed queries from them. Just-pressed
 * checks compare the two snapshots, so UpdateStates should run once per frame before any query. A
 * second call in the same frame leaves current and previous equal, and a press would be missed.
 * Several stick and button queries consult SettingsFile flags to swap sides, and action queries
 * map a GameAction to a key or button through InputBindings. The constructor and ResetInputStates
 * read the viewport through Renderer.Device, so that device must exist first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Voxterium.Input;

public sealed class InputState{
	/// <summary>
	/// Window midpoint that CenterMouse moves the cursor to; it is recomputed from the viewport in
	/// the constructor and in ResetInputStates.
	/// </summary>
	public Point ScreenCenter;
	/// <summary>
	/// Built from the current mouse snapshot, so it gives the position read at the last
	/// UpdateStates rather than the live cursor.
	/// </summary>
	public Point CursorPosition => new Point(currentMouseState.X, currentMouseState.Y);
	
	//Input states
	private GamePadState currentGamepadState, previousGamepadState;
	private MouseState currentMouseState, previousMouseState, lastMouseState;
	private KeyboardState currentKeyboardState, previousKeyboardState;

	/// <summary>
	/// Create a new instance of the InputState class
	/// </summary>
	public InputState(){
		// Computed before CenterMouse, which reads it. Integer division floors odd sizes, so a
		// 1281x720 viewport gives (640, 360).
		ScreenCenter = new Point(
			Renderer.Device.Viewport.Width/2, 
			Renderer.Device.Viewport.Height/2);
		
		CenterMouse();
		
		//Get the first states
		currentGamepadState = GamePad.GetState(PlayerIndex.One);
		previousGamepadState = GamePad.GetState(PlayerIndex.One);
		
		previousKeyboardState = Keyboard.GetState();
		currentKeyboardState = Keyboard.GetState();
		
		CenterMouse();
					
		// Mouse snapshots are read after centering. Every pair of snapshots starts from the same
		// moment, so nothing reads as just pressed on the first frame.
		lastMouseState = Mouse.GetState();
		previousMouseState = Mouse.GetState();	
		currentMouseState = Mouse.GetState();
	}

	/// <summary>
	/// Reset the input states
	/// </summary>
	public void ResetInputStates(){
		// Recomputed from the current viewport before recentering, so a changed viewport size
		// moves the center.
		ScreenCenter = new Point(
			Renderer.Device.Viewport.Width/2, 
			Renderer.Device.Viewport.Height/2);
		
		CenterMouse();
		
		//reset inputs states
		lastMouseState = Mouse.GetState();
		previousMouseState = Mouse.GetState();
		currentMouseState = Mouse.GetState();
		
		// Setting current and previous to the same reading clears any pending edge, so a button
		// held across the reset does not report as newly pressed.
		currentGamepadState = GamePad.GetState(PlayerIndex.One);
		previousGamepadState = GamePad.GetState(PlayerIndex.One);
		
		previousKeyboardState = Keyboard.GetState();
		currentKeyboardState = Keyboard.GetState();
	}
	
	///<summary>
	///return the current GamepadState
	///</summary>
	public GamePadState GetGamePad(){
		return currentGamepadState;
	}
	
	///<summary>
	///return the last GamepadState
	///</summary>
	public GamePadState GetPreviousGamePad(){
		return previousGamepadState;
	}
	
	///<summary>
	///return the current mouse state
	///</summary>
	public MouseState GetMouse(){
		return currentMouseState;
	}
	
	///<summary>
	///return the last mouse state
	///</summary>
	public MouseState GetPreviousMouse(){
		return previousMouseState;
	}
	
	///<summary>
	///return the mouse state before the last one
	///</summary>
	public MouseState GetMouseBeforePrevious(){
		return lastMouseState;
	}
	
	///<summary>
	///Get a list of the pressed keys
	///</summary>
	public Keys[] GetPressedKeys(){
		return currentKeyboardState.GetPressedKeys();
	}
	
	///<summary>
	///Center the mouse in the window
	///</summary>
	public void CenterMouse(){
		Mouse.SetPosition(ScreenCenter.X, ScreenCenter.Y);
	}
			
	/// <summary>
	/// Shifts each current snapshot into previous before reading a new one. Reading first would
	/// make the two equal and lose every press edge.
	/// </summary>
	public void UpdateStates(){
		previousKeyboardState = currentKeyboardState;
		previousMouseState = currentMouseState;
		currentKeyboardState = Keyboard.GetState();
		currentMouseState = Mouse.GetState();
		
		previousGamepadState = currentGamepadState;
		currentGamepadState = GamePad.GetState(PlayerIndex.One);		
	}
	
	/// <summary>
	/// With FlipSticks set, the physical right stick serves as the left one; GetRightStickPosition
	/// mirrors this.
	/// </summary>
	public Vector2 GetLeftStickPosition(){
		if (SettingsFile.FlipSticks){
			return GetGamePad().ThumbSticks.Right;
		}else{
			return GetGamePad().ThumbSticks.Left;
		}				
	}
	
	public Vector2 GetRightStickPosition(){
		if (SettingsFile.FlipSticks){
			return GetGamePad().ThumbSticks.Left;
		}else{
			return GetGamePad().ThumbSticks.Right;
		}				
	}
	
	/// <summary>
	/// The trigger is fixed here rather than read from InputBindings: the left trigger normally,
	/// the right trigger when FlipSticks is set.
	/// </summary>
	public bool IsPrimaryButtonDown(){
		if (SettingsFile.FlipSticks){
			return currentGamepadState.IsButtonDown(Buttons.RightTrigger);
		}else{
			return currentGamepadState.IsButtonDown(Buttons.LeftTrigger);
		}
	}
	
	/// <summary>
	/// True only on the frame the trigger goes down, that is, down in the current snapshot and up
	/// in the previous one. Holding it returns false from the second frame on.
	/// </summary>
	public bool IsPrimaryButtonPressed(){
		if (SettingsFile.FlipSticks){
			return currentGamepadState.IsButtonDown(Buttons.RightTrigger) && previousGamepadState.IsButtonUp(Buttons.RightTrigger);
		}else{
			return currentGamepadState.IsButtonDown(Buttons.LeftTrigger) && previousGamepadState.IsButtonUp(Buttons.LeftTrigger);
		}
	}
		
	/// <summary>
	/// GetButtonBinding indexes a dictionary, so an action with no gamepad binding throws
	/// KeyNotFoundException. With the built-in defaults only Fire, Push and Pop have one.
	/// </summary>
	public bool IsGamePadActionHeld(GameAction action){
		return currentGamepadState.IsButtonDown(InputBindings.GetButtonBinding(action));
	}
	
	public bool IsGamePadActionPressed(GameAction action){
		return currentGamepadState.IsButtonDown(InputBindings.GetButtonBinding(action)) 
		       && previousGamepadState.IsButtonUp(InputBindings.GetButtonBinding(action));			
	}
	
	/// <summary>
	/// As with the gamepad, an action with no key binding makes the lookup throw.
	/// </summary>
	public bool IsActionKeyDown(GameAction action){
		return currentKeyboardState.IsKeyDown(InputBindings.GetKeyBinding(action));
	}
	
	public bool WasActionKeyPressed(GameAction action){
		return currentKeyboardState.IsKeyDown(InputBindings.GetKeyBinding(action)) 
			&& previousKeyboardState.IsKeyUp(InputBindings.GetKeyBinding(action));			
	}
			
	public bool WasKeyPressed(Keys key){
		return currentKeyboardState.IsKeyDown(key) && previousKeyboardState.IsKeyUp(key);			
	}
	
	/// <summary>
	/// Without FlipMouseButtons the primary button is the right mouse button and the secondary is
	/// the left; the flag swaps them. The pressed variants below follow the same mapping.
	/// </summary>
	public bool IsPrimaryMouseButtonDown(){
	  	if (SettingsFile.FlipMouseButtons){
			return currentMouseState.LeftButton == ButtonState.Pressed;
		}else{
			return currentMouseState.RightButton == ButtonState.Pressed;				
		}		
	}
	
	public bool IsSecondaryMouseButtonDown(){
	  	if (SettingsFile.FlipMouseButtons){
			return currentMouseState.RightButton == ButtonState.Pressed;
		}else{
			return currentMouseState.LeftButton == ButtonState.Pressed;				
		}	
	}
	
	public bool IsMiddleMouseButtonDown(){
		return currentMouseState.MiddleButton == ButtonState.Pressed;				
	}

	public bool WasPrimaryMouseButtonPressed(){
	  	if (SettingsFile.FlipMouseButtons){
			return currentMouseState.LeftButton == ButtonState.Pressed && previousMouseState.LeftButton == ButtonState.Released;				
		}else{
			return currentMouseState.RightButton == ButtonState.Pressed && previousMouseState.RightButton == ButtonState.Released;				
		}					
	}
	
	public bool WasSecondaryMouseButtonPressed(){
	  	if (SettingsFile.FlipMouseButtons){
			return currentMouseState.RightButton == ButtonState.Pressed && previousMouseState.RightButton == ButtonState.Released;				
		}else{
			return currentMouseState.LeftButton == ButtonState.Pressed && previousMouseState.LeftButton == ButtonState.Released;				
		}
	}
	
	public bool WasMiddleMouseButtonPressed(){
		return currentMouseState.MiddleButton == ButtonState.Pressed && previousMouseState.MiddleButton == ButtonState.Released;				
	}
	
	/// <summary>
	/// Any of three press edges counts: the secondary mouse button (left unless flipped), the
	/// keyboard Fire binding, or the primary trigger. Holding does not repeat, and the keyboard
	/// check throws if Fire has no key.
	/// </summary>
	public bool IsFireRequested(){
		return WasSecondaryMouseButtonPressed() || WasActionKeyPressed(GameAction.Fire) || IsPrimaryButtonPressed();		
	}
	
	/// <summary>
	/// Previous minus current, so the sign is opposite to the change in ScrollWheelValue: going
	/// from 120 to 240 gives -120.
	/// </summary>
	public float GetScrollDelta(){
		return previousMouseState.ScrollWheelValue - currentMouseState.ScrollWheelValue;
	}
	
	/// <summary>
	/// Uses the enum name, so Keys.Space gives "SPACE" and Keys.D1 gives "D1".
	/// </summary>
	public String KeyToUpperString(Keys key){
		return key.ToString().ToUpper();
	}
}
