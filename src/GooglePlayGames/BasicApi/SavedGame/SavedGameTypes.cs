/*
 * Types for saved-game handling: a conflict callback and resolver, conflict and data-source
 * choices, read-only metadata, and status codes for requests and the selection UI.
 */
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Receives both conflicting versions, each as metadata plus bytes, and a resolver whose
    /// ChooseMetadata takes the chosen metadata.
    /// </summary>
    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData,
        ISavedGameMetadata unmerged, byte[] unmergedData);

    public enum ConflictResolutionStrategy
    {
        UseLongestPlaytime,
        UseOriginal,
        UseUnmerged,
    }

    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly,
    }

    public interface IConflictResolver
    {
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    public interface ISavedGameMetadata
    {
        bool IsOpen { get; }

        string Filename { get; }

        string Description { get; }

        string CoverImageURL { get; }

        TimeSpan TotalTimePlayed { get; }

        DateTime LastModifiedTimestamp { get; }
    }

    /// <summary>
    /// Success is the only positive value; every error is negative.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        Success = 1,
        TimeoutError = -1,
        InternalError = -2,
        AuthenticationError = -3,
        BadInputError = -4,
    }

    /// <summary>
    /// Two values are positive, and UserClosedUI is one of them, so a value above 0 does not by
    /// itself mean a game was selected.
    /// </summary>
    public enum SelectUIStatus
    {
        SavedGameSelected = 1,
        UserClosedUI = 2,
        InternalError = -1,
        TimeoutError = -2,
        AuthenticationError = -3,
        BadInputError = -4,
    }
}
