/// <summary>
/// Result kinds for the login, share, pay and group callbacks. The numbers follow declaration order
/// from LoginRet = 0.
/// </summary>
public enum MSDKEvent
{
	LoginRet,
	ShareRet,
	WakeupRet,
	RelationRet,
	LocationRet,
	ADRet,
	JsonData,
	LoginCheckWakeUp,
	RealNameAuth,
	QueryGroupEvent,
	CreateWXGroupEvent,
	JoinWXGroupEvent,
	BindUser,
	CheckServer,
	PayFinsh,
	ChangeServer,
	BindGroupEvent,
	QueryQQGroupKeyEvent,
	UnbindGroupEvent,
	RateApp,

	/// <summary>
	/// The SDK's sign-in notice (LoginRet) is what LoginSys waits for to pick a server.
	/// </summary>
	InitMSDK = LoginRet,
}
