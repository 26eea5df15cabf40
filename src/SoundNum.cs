/// <summary>
/// Rival battle effect sounds: the index into RivalManager.audioClip, in the order the battle plays them.
/// </summary>
public enum SoundNum
{
    EFF_VS,
    EFF_ROUND,
    EFF_SUCC,
    EFF_LIGHTON,
    EFF_ROUNDON,
    EFF_WIN,
    EFF_LOSE
}
