/// <summary>
/// Names three input device kinds, with values 0 to 2 in declaration order.
/// </summary>
public enum InputDevice
{
  Mouse,
  Keyboard,
  Controller,
}
