/*
 * User login record, parsed from the Java SDK's JSON or built from the iOS login info.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
namespace Msdk
{
public class ZalmeviaUser : ZalmeviaBase
{
    public string loginId;
    public string userType;
    public string value;
    public string sessionid;
    //新增判断是否已绑定的状态
    public string state;
}
}
