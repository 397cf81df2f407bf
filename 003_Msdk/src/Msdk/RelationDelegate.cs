/*
 * Relation query result callback, delivered as a RelationRet value.
 */
namespace Msdk
{
    public delegate void RelationDelegate (RelationRet ret);
}
