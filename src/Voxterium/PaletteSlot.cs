public enum PaletteSlot
{
}
