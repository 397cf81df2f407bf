// Namespaces that the family screens import and of which they use no type that the tree holds.
// Declared here so those using lines stand; a type written later into one of them joins it.
namespace App { }
namespace CSProto { }
namespace Stage { }
namespace Family.FamilyWelfare { }
namespace Family.FamilyFight { }
namespace Family.FamilyPermissionChamber { }
namespace EVDEFEN.MarqueeSys { }
