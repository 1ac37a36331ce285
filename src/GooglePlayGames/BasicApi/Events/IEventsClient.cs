/*
 * Fetches one or all game events asynchronously, handing a ResponseStatus to the callback, and
 * increments an event by a step count.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// No member is 0, so a default EventVisibility matches neither Hidden nor Revealed.
    /// </summary>
    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2,
    }

    public interface IEventsClient
    {
        void FetchAllEvents(
            DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(
            DataSource source,
            string eventId,
            Action<ResponseStatus, IEvent> callback);

        void IncrementEvent(
            string eventId,
            uint stepsToIncrement);

    }
}
