/*
 * Data holders for server and user records that LitJson maps to and from JSON through
 * ZalmeviaBase. They also include implicit conversions that turn an iOS login payload into the
 * shapes used elsewhere. ZalmeviaServerIOSInfo converts to ZalmeviaUser, and its nested
 * ZalmeviaServer converts to ZalmeviaServerInfo, so iOS results can go through code written for
 * those two types.
 */
using System.Runtime.CompilerServices;
namespace Msdk{
	public class ZalmeviaServerInfo : ZalmeviaBase
	{	
		public string serverid;
		public string name;
		public string address;
		public string port;
		public string game;
		public string type;
		public string iswalled;
		public string vers;
		public string md5;
		public string status;
		public string info;
		public string noticeAlt; 
		public bool isHistory = false;
	}
	public class ZalmeviaServerRet : ZalmeviaBase
	{
		public int resultCode;
		public string message;
		public string noticeAlt;
	}
	public class ZalmeviaServerIOSInfo : ZalmeviaBase
	{
		public string ck;
		public string password;
		public ZalmeviaServer server;
		public string userid;
		//将ios的登录信息转换为android的登录信息
		public static implicit operator ZalmeviaUser(ZalmeviaServerIOSInfo info)
		{
			ZalmeviaUser user = new ZalmeviaUser();

			user.loginId =info.userid ;
			user.value = info.ck;
			//游客判断，对于游客登录显示绑定按钮
			if(WGPlatform.IsVisitor()){
				user.userType = "yes";
				user.state = "1";
			}else{
				user.userType = "no";
				user.state = "0";
			}

			return user;
		}

		public class ZalmeviaServer
		{
			public string address;
			public string game;
			public string info;
			public string iswalled;
			public string md5;
			public string name;
			public string port;
			public string server_code;
			public string server_name;
			public string server_type;
			public string serverid;
			public string type;
			public string vers;
			/// <summary>
			/// server_code, server_name and server_type have no counterpart and are dropped;
			/// noticeAlt stays null and isHistory stays false.
			/// </summary>
			public static implicit operator ZalmeviaServerInfo(ZalmeviaServer server)
			{
				ZalmeviaServerInfo info = new ZalmeviaServerInfo
				{
					address = server.address,
					game = server.game,
					info = server.info,
					iswalled = server.iswalled,
					md5 = server.md5,
					name = server.name,
					port = server.port,
					serverid = server.serverid,
					type = server.type,
					vers = server.vers,
					//IOS服务器无状态量,
					status = "0"

				};

				return info;
			}
		}
	}
}
