public enum MeshId
{
}
