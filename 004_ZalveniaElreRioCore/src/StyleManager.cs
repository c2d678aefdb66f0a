using IOPath = System.IO.Path;

namespace Zalvenia.ElreRio.Core
{
}
