/*
 * Page kinds as bit flags; every member except Normal is a distinct power of two, so pages combine
 * with OR, e.g. Price | Payment = 20.
 */
using System;

namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	[Flags]
    public enum QAPageType
    {
        /// <summary>
        /// Zero sets no bit, so HasFlag(Normal) is true for every value.
        /// </summary>
        Normal = 0,
        Register = 1,
        Profile = 2,
        Price = 4,
        Coverage = 8,
        Payment = 16,
        QuickQuote = 32,
        EditQuote = 64,
        FullQuote = 128,
        ClaimCreate = 256,
        ClaimCreateConfirm = 512,
        ClaimDetail = 1024,
        QuoteDetail = 2048,
        PolicyDetail = 4096,
        Product = 8192,
    }
}
