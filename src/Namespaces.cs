// The game's own namespaces that scripts name in a using; their types sit in the global namespace.
namespace Define
{
}

namespace Global
{
}

namespace CibaLib
{
}

namespace CibaLibs
{
}

namespace DataLife
{
}

namespace com.ciba.utility
{
}
