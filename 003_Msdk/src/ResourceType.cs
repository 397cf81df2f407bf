/// <summary>
/// Byte resource categories numbered 0–13, with Count at 14. HeroSkillCamera aliases
/// CameraAnimResource (0) and is declared after Count, so Count stays 14.
/// </summary>
public enum ResourceType : byte
{
    CameraAnimResource = 0,
    ParentCameraAnim,
    ZeroAnimation,
    CameraHeroResource,
    GamePlayerResource,
    Controller,
    HeroTexture,
    ParticleResource,
    AudioResource,
    Weather,
    CameraMask,
    UIParticle,
    Animation,
    OperaResource,
    Count,
    HeroSkillCamera = CameraAnimResource, // TGCameraMgr's name for the camera's animations
}
