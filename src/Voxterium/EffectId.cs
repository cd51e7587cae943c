public enum EffectId
{
}
