// Stand-in for the game server's table of adventure events (not part of the game): the events the server
// was started with, read from a JSON file that holds an array of events in the shape the event feed sends
// them (stubs/GameServer/events.json is the plainest example): event_id, title (the client finds the
// event's looks by it in data/decoration.csv), desc, start_timestamp and deadline_timestamp (JSON numbers,
// milliseconds since 1970 UTC) and reward_config.reward_list, the rank tiers
// {order, upper_rank, floor_rank, reward: [{reward_type, reward_detail}]}.
// An event's status is not taken from the file: it follows from its times and the server's clock (UTC),
// as the client's own AdventureEventModel reckons it: waiting before start_timestamp, ongoing from then
// until deadline_timestamp, finished from deadline_timestamp on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace StandIns
{
    public class GameEvent
    {
        public const string Waiting = "waiting";
        public const string Ongoing = "ongoing";
        public const string Finished = "finished";

        public string Id;
        public string Title;
        public string Desc;
        public long Start;
        public long Deadline;
        public JsonArray Tiers;

        public string Status(long now)
        {
            if (now < Start)
            {
                return Waiting;
            }
            return now < Deadline ? Ongoing : Finished;
        }

        // The rewards of the tier whose ranks hold the given rank; null when no tier does.
        public JsonArray RewardsForRank(int rank)
        {
            foreach (JsonNode tier in Tiers)
            {
                if ((int)tier["upper_rank"] <= rank && rank <= (int)tier["floor_rank"])
                {
                    return tier["reward"].AsArray();
                }
            }
            return null;
        }

        // The event as the feed sends it, with its status as of now.
        public JsonObject ToFeedJson(long now)
        {
            return new JsonObject
            {
                ["event_id"] = Id,
                ["title"] = Title,
                ["desc"] = Desc,
                ["status"] = Status(now),
                ["start_timestamp"] = Start,
                ["deadline_timestamp"] = Deadline,
                ["reward_config"] = new JsonObject { ["reward_list"] = Tiers.DeepClone() },
            };
        }
    }

    public class GameEvents
    {
        public readonly List<GameEvent> All = new List<GameEvent>();

        public static GameEvents Load(string path)
        {
            var events = new GameEvents();
            foreach (JsonNode node in JsonNode.Parse(File.ReadAllText(path)).AsArray())
            {
                var item = new GameEvent
                {
                    Id = (string)node["event_id"],
                    Title = (string)node["title"],
                    Desc = (string)node["desc"] ?? string.Empty,
                    Start = (long)node["start_timestamp"],
                    Deadline = (long)node["deadline_timestamp"],
                    Tiers = node["reward_config"]?["reward_list"]?.AsArray() ?? new JsonArray(),
                };
                if (string.IsNullOrEmpty(item.Id) || string.IsNullOrEmpty(item.Title) || item.Deadline <= item.Start)
                {
                    throw new InvalidDataException(path + ": each event needs event_id, title and a deadline after its start");
                }
                events.All.Add(item);
            }
            return events;
        }

        public GameEvent Find(string id)
        {
            return All.Find(e => e.Id == id);
        }

        // The feed's current event: the ongoing one that started last, else the waiting one that starts
        // first; null when there is neither.
        public GameEvent Current(long now)
        {
            GameEvent current = null;
            foreach (GameEvent e in All)
            {
                if (e.Status(now) == GameEvent.Ongoing && (current == null || e.Start > current.Start))
                {
                    current = e;
                }
            }
            if (current != null)
            {
                return current;
            }
            foreach (GameEvent e in All)
            {
                if (e.Status(now) == GameEvent.Waiting && (current == null || e.Start < current.Start))
                {
                    current = e;
                }
            }
            return current;
        }

        // The feed's finished event: the one that ended last; null when none has ended.
        public GameEvent LastFinished(long now)
        {
            GameEvent last = null;
            foreach (GameEvent e in All)
            {
                if (e.Status(now) == GameEvent.Finished && (last == null || e.Deadline > last.Deadline))
                {
                    last = e;
                }
            }
            return last;
        }
    }
}
