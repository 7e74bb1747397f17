/// <summary>The actions of an entity that a SimpleRPC package carries to the other side.</summary>
public enum SimpleRPCType : byte
{
    OnRespawn
}
