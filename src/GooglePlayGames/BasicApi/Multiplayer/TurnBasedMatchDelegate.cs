/*
 * Callback signature that receives a turn-based match and a flag for whether it should launch
 * automatically.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(TurnBasedMatch match,
                                       bool shouldAutoLaunch);
}
