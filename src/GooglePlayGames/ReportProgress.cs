/*
 * Delegate for reporting progress by id, with a callback that receives a bool result.
 */
using System;
namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress,
                                       Action<bool> callback);
}
