using System.Collections.Generic;

/// <summary>
/// Puts another player's cards, sent by sid, into the places of a team (a sid with no card, or
/// past the sids sent, leaves the place empty).
/// </summary>
public static class CardTeamPlaces
{
    public static void Fill<T>(List<CardInfo> _places, List<long> _sids, Dictionary<long, T> _cards) where T : CardInfo
    {
        for (int i = 0; i < _places.Count; i++)
        {
            T card = null;
            if (i < _sids.Count)
                _cards.TryGetValue(_sids[i], out card);
            _places[i] = card;
        }
    }
}
