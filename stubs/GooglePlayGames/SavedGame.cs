// Stand-in for the Google Play Games saved game API (GooglePlayGames.BasicApi.SavedGame): saved
// games kept in memory per signed-in player, by file name; a commit writes (or makes) the slot. The select UI is not drawn: it prints the list
// and picks the most recently saved game, or reports the UI closed when there is none.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SelectUIStatus { SavedGameSelected, UserClosedUI, AuthenticationError }
    public enum SavedGameRequestStatus { Success, AuthenticationError, BadInputError }

    public interface ISavedGameMetadata
    {
        string Filename { get; }
        string Description { get; }
        TimeSpan TotalTimePlayed { get; }
        DateTime LastModifiedTimestamp { get; }
    }

    public interface ISavedGameClient
    {
        void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
    }

    /// <summary>The changes a commit makes to a saved game's metadata (null: unchanged).</summary>
    public class SavedGameMetadataUpdate
    {
        public string UpdatedDescription { get; private set; }
        public TimeSpan? UpdatedPlayedTime { get; private set; }
        public byte[] UpdatedPngCoverImage { get; private set; }

        public class Builder
        {
            private readonly SavedGameMetadataUpdate m_update = new SavedGameMetadataUpdate();

            public Builder WithUpdatedDescription(string description) { m_update.UpdatedDescription = description; return this; }
            public Builder WithUpdatedPlayedTime(TimeSpan playedTime) { m_update.UpdatedPlayedTime = playedTime; return this; }
            public Builder WithUpdatedPngCoverImage(byte[] pngData) { m_update.UpdatedPngCoverImage = pngData; return this; }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate
                {
                    UpdatedDescription = m_update.UpdatedDescription,
                    UpdatedPlayedTime = m_update.UpdatedPlayedTime,
                    UpdatedPngCoverImage = m_update.UpdatedPngCoverImage,
                };
            }
        }
    }

    internal class SavedGameEntry : ISavedGameMetadata
    {
        public string Filename { get; set; }
        public string Description { get; set; }
        public TimeSpan TotalTimePlayed { get; set; }
        public DateTime LastModifiedTimestamp { get; set; }
        public byte[] CoverImage { get; set; }
        public byte[] Data { get; set; }
        public string OwnerId { get; set; }
    }

    internal class PlayGamesSavedGameClient : ISavedGameClient
    {
        private readonly PlayGamesLocalUser m_user;
        /// <summary>
        /// Saved games live only in this dictionary, so they are gone when the process ends, while
        /// the real client keeps them in the cloud.
        /// </summary>
        private readonly Dictionary<string, SavedGameEntry> m_games = new Dictionary<string, SavedGameEntry>();

        internal PlayGamesSavedGameClient(PlayGamesLocalUser user) { m_user = user; }

        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            if (!m_user.authenticated)
            {
                callback(SelectUIStatus.AuthenticationError, null);
                return;
            }
            // showCreateSaveUI and showDeleteSaveUI are ignored, so nothing can be made or deleted
            // here as on the real screen, and no player choice is awaited.
            SavedGameEntry[] games = m_games.Values.Where(g => g.OwnerId == m_user.id)
                .OrderByDescending(g => g.LastModifiedTimestamp).Take((int)Math.Min(maxDisplayedSavedGames, int.MaxValue)).ToArray();
            Console.WriteLine("[Play Games] " + uiTitle + ":" + (games.Length == 0 ? " (no saved games)" : string.Empty));
            foreach (SavedGameEntry g in games)
                Console.WriteLine("  " + g.Filename + " - " + g.Description + " (" + g.Data.Length + " bytes, played " + g.TotalTimePlayed + ")");
            if (games.Length == 0)
                callback(SelectUIStatus.UserClosedUI, null);
            else
                callback(SelectUIStatus.SavedGameSelected, games[0]);
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            SavedGameEntry entry;
            if (!m_user.authenticated)
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (metadata == null || string.IsNullOrEmpty(metadata.Filename) || updateForMetadata == null || updatedBinaryData == null)
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            // A commit writes the game under the metadata's file name, making the slot if it is new.
            string key = m_user.id + "/" + metadata.Filename;
            // Any metadata with a file name is accepted, while the real client answers
            // BadInputError unless the metadata comes from an opened saved game.
            if (!m_games.TryGetValue(key, out entry))
                m_games[key] = entry = new SavedGameEntry { Filename = metadata.Filename, OwnerId = m_user.id, Description = metadata.Description };
            entry.Data = (byte[])updatedBinaryData.Clone();
            if (updateForMetadata.UpdatedDescription != null)
                entry.Description = updateForMetadata.UpdatedDescription;
            if (updateForMetadata.UpdatedPlayedTime.HasValue)
                entry.TotalTimePlayed = updateForMetadata.UpdatedPlayedTime.Value;
            if (updateForMetadata.UpdatedPngCoverImage != null)
                entry.CoverImage = updateForMetadata.UpdatedPngCoverImage;
            entry.LastModifiedTimestamp = DateTime.Now;
            Console.WriteLine("[Play Games] saved game " + entry.Filename + " written (" + entry.Data.Length + " bytes)");
            callback(SavedGameRequestStatus.Success, entry);
        }
    }
}
