// Namespaces the scripts name in using lines only; nothing is taken from them.
namespace Platform.GameData.SaveData { }
namespace Platform.GarveNo.Analytic { }
namespace Framework.EventSystems { }
namespace Function { }
namespace DragonDance { }
namespace BattleScence { }
namespace MiniJSON { }
