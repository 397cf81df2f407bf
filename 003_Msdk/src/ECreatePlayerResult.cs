/// <summary>
/// The core's answer to a role creation (HandleCreatePlayerCmd's result): 0 is created, as the
/// adapter reads it; any other value is a refusal.
/// </summary>
public enum ECreatePlayerResult : byte
{
    PCR_Success = 0,
}
