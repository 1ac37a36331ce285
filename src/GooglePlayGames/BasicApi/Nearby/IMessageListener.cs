namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Callback interface for message events.
    /// </summary>
    public interface IMessageListener
    {
        /// <summary>
        /// Client callback indicating a message from the specified
        /// endpoint has arrived.
        /// <param name="remoteEndpointId">
        /// Remote endpoint id of the message sender.</param>
        /// <param name=" data">The payload bytes from the message.</param>
        /// <param name="isReliableMessage">
        /// A boolean that specifies whether this message was sent reliably.
        /// </param>
        /// </summary>
        void OnMessageReceived(string remoteEndpointId, byte[] data,
            bool isReliableMessage);

        /// <summary>
        /// Indicates that a remote endpoint has become disconnected or
        /// otherwise unreachable.
        /// </summary>
        /// <param name="remoteEndpointId">The id of the remote
        /// endpoint.</param>
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
