// Namespaces named by the game's `using` lines that hold none of the types these files use.
namespace Fenvivan.MatchFruit { }
namespace Fenvivan.Utilities { }
namespace NorvizoMiniProject.BackEnd { }
