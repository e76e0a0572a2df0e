// Stand-in for the game server's and the analytics tracker's storage (not part of the game): what the
// clients sent, kept in memory while the server runs. Users by id (name, bound sign-in profile, install
// attribution), each event's scores by user (the best one sent), the reward claims made, and the tracker's
// records. Leaderboards are computed from the scores: the higher unit part first, then the higher number
// part (as the client's BigNumber compares), a tie going to the score sent first; ranks start at 1.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace StandIns
{
    public class ServerUser
    {
        public string Id;
        public string Name;
        public string SnsName;
        public string SnsProfile;
        public string Category;
        public JsonNode AppsFlyerInfo;

        public JsonObject ToJson()
        {
            var user = new JsonObject { ["user_id"] = Id };
            if (Name != null) user["user_name"] = Name;
            if (SnsName != null) user["sns_name"] = SnsName;
            if (SnsProfile != null) user["sns_profile"] = SnsProfile;
            if (Category != null) user["category"] = Category;
            return user;
        }
    }

    public class ServerScore
    {
        public string UserId;
        public string NumberPart;
        public string UnitPart;
        public double Number;
        public int Unit;
        public long Updated;
        public long Sequence;

        public bool IsBetterThan(ServerScore other)
        {
            return Unit != other.Unit ? Unit > other.Unit : Number > other.Number;
        }
    }

    public class GameServerData
    {
        public readonly Dictionary<string, ServerUser> Users = new Dictionary<string, ServerUser>();
        public readonly Dictionary<string, Dictionary<string, ServerScore>> Scores = new Dictionary<string, Dictionary<string, ServerScore>>();
        public readonly HashSet<string> Claims = new HashSet<string>();
        public readonly List<JsonObject> TrackerRecords = new List<JsonObject>();
        private long mSequence;

        public ServerUser User(string id)
        {
            ServerUser user;
            if (!Users.TryGetValue(id, out user))
            {
                user = new ServerUser { Id = id };
                Users[id] = user;
            }
            return user;
        }

        // Keeps the score if it is the user's first in the event or beats the one kept; true when kept.
        public bool PostScore(string eventId, ServerScore score)
        {
            Dictionary<string, ServerScore> scores;
            if (!Scores.TryGetValue(eventId, out scores))
            {
                scores = new Dictionary<string, ServerScore>();
                Scores[eventId] = scores;
            }
            ServerScore kept;
            if (scores.TryGetValue(score.UserId, out kept) && !score.IsBetterThan(kept))
            {
                return false;
            }
            score.Sequence = ++mSequence;
            scores[score.UserId] = score;
            return true;
        }

        public ServerScore Score(string eventId, string userId)
        {
            Dictionary<string, ServerScore> scores;
            ServerScore score;
            if (Scores.TryGetValue(eventId, out scores) && scores.TryGetValue(userId, out score))
            {
                return score;
            }
            return null;
        }

        // The event's scores, best first: index + 1 is the rank.
        public List<ServerScore> Ranking(string eventId)
        {
            var list = new List<ServerScore>();
            Dictionary<string, ServerScore> scores;
            if (Scores.TryGetValue(eventId, out scores))
            {
                list.AddRange(scores.Values);
            }
            list.Sort((a, b) => a.IsBetterThan(b) ? -1 : b.IsBetterThan(a) ? 1 : a.Sequence.CompareTo(b.Sequence));
            return list;
        }

        // Marks the user's claim of the event's reward; false when it was claimed before.
        public bool Claim(string eventId, string userId)
        {
            return Claims.Add(eventId + "\n" + userId);
        }
    }
}
