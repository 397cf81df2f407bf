/*
 * Two toggle values, forge and quick, with max counting them as 2.
 */
using ProtoObject;

public enum ArtifaceToggleType
{
    forge,
    quick,
    max
}
