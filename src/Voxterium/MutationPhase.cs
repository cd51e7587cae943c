public enum MutationPhase
{
}
