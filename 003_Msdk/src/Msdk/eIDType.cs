namespace Msdk
{
    /// <summary>
    /// 要上传的证件类型参数
    /// </summary>
    public enum eIDType
    {
        /// <summary>
        /// Values are explicit 0-4 in the order listed here.
        /// </summary>
        eIDType_IDCards = 0, //身份证
        eIDType_HKMacaoPass = 1, // 港澳通行证
        eIDType_HKMacaoTaiwanID = 2, // 港澳台版本二代身份证
        eIDType_Passport = 3, // 护照
        eIDType_PoliceCertificate = 4, // 户口本
    }
}
