// The game's namespaces that its files import (several parts each: the start, tables, screens of
// more than one area) and of which they use no type that the tree holds. Declared here so those
// using lines stand; a type written later into one of them joins it. Protocol holds
// OperatingActivities (OperatingActivities.cs). Network shadows the engine's Network class in
// code outside a class, so its users write UnityEngine.Network.
namespace ProtoTable { }
namespace ProtoObject { }
namespace DataTable { }
namespace Proto { }
namespace Network { }
namespace Module.Log { }
namespace Engine.Utility { }
namespace Engine.Graphic { }
namespace TG.Utils { }
namespace Games.Events { }
namespace Games.GlobalDefine { }
namespace Games.GlobeData { }
namespace Games.GlobeDefine { }
namespace Games.Guide { }
namespace Games.Item { }
namespace Games.LogicObj { }
namespace Games.RunTime { }
namespace Games.Scene { }
namespace Games.ShareResource { }
namespace Games.SoulData { }
namespace Utility { }
namespace Utils { }
namespace Table { }
namespace DataCenter { }
namespace UI { }
namespace Att { }
namespace CSProtocol { }
namespace ClientServerCommon { }
namespace ClientService { }
namespace GameLoader.Utils { }
namespace GamePlayer { }
namespace GF { }
namespace TCommonEvent { }
namespace GCGame { }
namespace GCGame.Table { }
namespace Scripts.UI { }
namespace Logic { }
namespace PDP { }
namespace Carriage.UIBasicInterface.View { }
namespace TsiU3DLib { }
