/*
 * Marital status with implicit values: Single 0 and Married 1.
 */
using System;
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
    public enum MaritalStatus
    {
        Single,
        Married,
    }
}
