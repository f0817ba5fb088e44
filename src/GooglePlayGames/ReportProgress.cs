/*
 * Callback signature reporting progress as a double for a string id, answering through an
 * Action<bool>.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
