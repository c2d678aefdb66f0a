/*
 * Contract for a view that takes a Claim through one UpdateScreen call.
 */
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
    public interface IClaimScreen
    {
        void UpdateScreen(Claim claim);
    }
}
