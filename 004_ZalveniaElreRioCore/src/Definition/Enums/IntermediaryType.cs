/*
 * Intermediary categories numbered explicitly from Individual 0 through Others 6.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum IntermediaryType
    {
        Individual = 0,
        Corporate = 1,
        Broker = 2,
        Financial = 3,
        Planner = 4,
        BankInsurer = 5,
        Others = 6
    }
}
