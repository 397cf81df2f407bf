/*
 * Two item kinds: Banner is 0 and Post is 1.
 */
using ProtoObject;

public enum ERegressPackItemType
{
    ERegressPackItemType_Banner,
    ERegressPackItemType_Post,
}
