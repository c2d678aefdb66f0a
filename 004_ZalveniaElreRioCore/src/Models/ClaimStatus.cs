/*
 * Claim states valued in declaration order: Pending 0, Progress 1, Completed 2, Rejected 3.
 * Reordering the members changes the numeric value of each moved member.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core.Services;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Services.Request;

namespace Zalvenia.ElreRio.Core.Models
{
    public enum ClaimStatus
    {
        Pending,
        Progress,
        Completed,
        Rejected,
    }
}
