/*
 * Group query result callback, delivered as a GroupRet value.
 */
namespace Msdk
{
    public delegate void QueryGroupDelegate (GroupRet ret);
}
