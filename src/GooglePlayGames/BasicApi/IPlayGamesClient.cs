namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// These leaderboard enums start at 1, so a zero-valued field matches no member and must be set
    /// explicitly.
    /// </summary>
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly,
        AllTime
    }

    public enum LeaderboardCollection
    {
        Public = 1,
        Social
    }

    public enum DataSource
    {
        /// <summary>
        /// ReadCacheOrNetwork is 0, so an unset field reads from the cache or the network.
        /// </summary>
        ReadCacheOrNetwork = 0, ReadNetworkOnly
    }

    // Video capture mode.
    public enum VideoCaptureMode
    {
        // Unknown / uninitialized.
        Unknown = -1,

        // File capture.
        File,

        // Streaming capture.
        Stream,
    }

    // Video quality levels.
    public enum VideoQualityLevel
    {
        // Unknown / uninitialized.
        Unknown = -1,

        // 480p SD.
        SD,

        // 720p HD.
        HD,

        // 1080p XHD.
        XHD,

        // 2160p Full HD.
        FullHD,
    }

    // Video capture overlay UI states.
    public enum VideoCaptureOverlayState
    {
        // Unknown / uninitialized.
        Unknown = -1,

        // UI Shown.
        Shown = 1,

        // Capture started. (could've started from the overlay UI, a
        // notification, or through an API call).
        Started,

        // Capture stopped. (could be from the overlay UI, or through an API
        // call, or if the capture was interrupted).
        Stopped,

        // Overlay UI dismissed (recording or streaming may still be active at
        // this point).
        Dismissed,
    }

    /// <summary>
    /// Values are Android Gravity bit flags, so they can be combined with |, e.g. TOP |
    /// CENTER_HORIZONTAL gives 0x31; the enum has no Flags attribute, so combined values print as
    /// numbers.
    /// </summary>
    public enum Gravity
    {
        /**
    * Constant indicating that gravity has been set on the bottom.
    */
        BOTTOM = 0x50,

        /**
    * Constant indicating that gravity has been set on the left side.
    */
        LEFT = 0x03,

        /**
    * Constant indicating that gravity has been set on the right side.
    */
        RIGHT = 0x05,

        /**
    * Constant indicating that gravity has been set as central horizontally.
    */
        CENTER_HORIZONTAL = 0x01,

        /**
    * Constant indicating that gravity has been set to the top.
    */
        TOP = 0x30,
    }

    /// <summary>
    /// The handler also receives whether the invitation should be accepted without asking the
    /// player.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
        bool shouldAutoAccept);
}
