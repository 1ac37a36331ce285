namespace GooglePlayGames.BasicApi.Nearby
{
    /// <summary>
    /// Callback interface for endpoint discovery events.
    /// </summary>
    public interface IDiscoveryListener
    {
        /// <summary>
        /// Handles the event where a new remote endpoint is discovered.
        /// </summary>
        /// <param name="discoveredEndpoint">Endpoint details for the newly
        /// discovered endpoint, including endpoint id and service
        /// identifier.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Handles the event where a previously discovered remote endpoint
        /// is no longer reachable.
        /// </summary>
        /// <param name="lostEndpointId">The endpoint id of the lost
        /// endpoint.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
