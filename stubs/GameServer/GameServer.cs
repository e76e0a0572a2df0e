// Stand-in for the game's server (NetworkManager's address) and its analytics tracker (GiftFireHoseTrack's
// domain), not part of the game: one HttpListener on 127.0.0.1 at the given port that answers every
// endpoint the game calls from what it was sent (GameServerData) and the events it was started with
// (GameEvents):
//   GET  /tbc/game_event/event_feeds/{user}               current_event (ongoing, else the next waiting)
//                                                          and finished_event (the last one ended)
//   GET  /tbc/game_event/leader_board/{user}?event_id=    top_list (first 50), nearby_list (the user and
//                                                          up to 5 ranks on each side), total_player_count
//   POST /tbc/game_event/update_score/{user}              keeps the user's best score in a started event
//   POST /tbc/game_event/get_leader_board_reward/{user}   the rewards of the tier holding the user's rank
//                                                          in a finished event, once
//   POST /user/{user}                                     action update_user (name, install attribution
//                                                          category), bind_sns_account, update_appsflyer_info
//   POST /tbc/shop/purchase/{user}                        refused (402): the billing service saw no payment
//   POST /putRecord                                       the tracker: keeps the batch's records
// POSTs to the game server are signed as the game signs them (NetworkExtensions.Encrpt): the query's
// accesskey is MD5(body + MD5(salt)) in lower-case hex, salt as in the game's code; a missing or wrong
// one is refused with 955.
// Refusals use the statuses the game sorts (NetworkManager): 955 a request parameter is wrong (signature,
// body, unknown event or action, a score for an event not yet started, a sign-in token the Facebook
// stand-in did not give), 956 the reward was claimed before, 957 not qualified for a reward (the event has
// not finished, the user has no score in it, or no tier holds the user's rank).
// A sign-in token is the Facebook stand-in's ("standin-token-" + its test user's id); the profile bound is
// that test user's, from the same settings the Facebook stand-in reads (FB_TEST_USER_ID, FB_TEST_USER_NAME).
// Requests are answered one at a time; each writes one line to the log.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace StandIns
{
    public class GameServer : IDisposable
    {
        public const int RequestParamError = 955;
        public const int BonusAlreadyGotError = 956;
        public const int NotQualifiedError = 957;
        public const string Salt = "SALT_PLACEHOLDER";
        public const int TopListSize = 50;
        public const int NearbyRanks = 5;

        // Answers keep their text as it is (no \u escapes for quotes or non-ASCII letters).
        private static readonly JsonSerializerOptions sJson = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public readonly GameServerData Data = new GameServerData();
        private readonly GameEvents mEvents;
        private readonly TextWriter mLog;
        private readonly HttpListener mListener = new HttpListener();
        private Thread mThread;

        public GameServer(int port, GameEvents events, TextWriter log)
        {
            mEvents = events;
            mLog = log;
            Address = "http://127.0.0.1:" + port;
            mListener.Prefixes.Add(Address + "/");
        }

        // The address to give the game: http://127.0.0.1:PORT (no slash at the end).
        public string Address { get; private set; }

        public void Start()
        {
            mListener.Start();
            mThread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            mThread.Start();
        }

        public void Dispose()
        {
            mListener.Close();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = mListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Serve(context);
                }
                catch (Exception e)
                {
                    mLog.WriteLine("[game server] " + e.Message);
                }
            }
        }

        private class Answer
        {
            public int Status = 200;
            public JsonNode Body;
            public string Note = string.Empty;

            public static Answer Refuse(int status, string message)
            {
                return new Answer { Status = status, Body = new JsonObject { ["status"] = status, ["msg"] = message }, Note = message };
            }
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string path = request.Url.AbsolutePath;
            Answer answer;
            lock (Data)
            {
                try
                {
                    answer = Route(request.HttpMethod, path, request.QueryString, body);
                }
                catch (Exception e)
                {
                    answer = Answer.Refuse(RequestParamError, e.Message);
                }
            }
            mLog.WriteLine("[game server] " + request.HttpMethod + " " + path + " " + answer.Note + " -> " + answer.Status);

            byte[] data = Encoding.UTF8.GetBytes(answer.Body.ToJsonString(sJson));
            HttpListenerResponse response = context.Response;
            response.StatusCode = answer.Status;
            response.StatusDescription = StatusText(answer.Status);
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = data.Length;
            response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }

        private static string StatusText(int status)
        {
            switch (status)
            {
                case 200: return "OK";
                case 400: return "Bad Request";
                case 402: return "Payment Required";
                case 404: return "Not Found";
                case RequestParamError: return "Request Param Error";
                case BonusAlreadyGotError: return "Bonus Already Got";
                case NotQualifiedError: return "Not Qualified";
            }
            return "Error";
        }

        private Answer Route(string method, string path, NameValueCollection query, string body)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            if (method == "POST" && path == "/putRecord")
            {
                return PutRecord(body);
            }
            string user = UserOf(path, "/tbc/game_event/event_feeds/");
            if (method == "GET" && user != null)
            {
                return EventFeeds(user, now);
            }
            user = UserOf(path, "/tbc/game_event/leader_board/");
            if (method == "GET" && user != null)
            {
                return Leaderboard(user, query["event_id"]);
            }
            if (method != "POST")
            {
                return Answer.Refuse(404, "no such endpoint");
            }
            JsonObject post = Signed(query["accesskey"], body);
            if ((user = UserOf(path, "/tbc/game_event/update_score/")) != null)
            {
                return post == null ? BadSignature() : UpdateScore(user, post, now);
            }
            if ((user = UserOf(path, "/tbc/game_event/get_leader_board_reward/")) != null)
            {
                return post == null ? BadSignature() : ClaimReward(user, post, now);
            }
            if ((user = UserOf(path, "/user/")) != null)
            {
                return post == null ? BadSignature() : UpdateUser(user, post);
            }
            if ((user = UserOf(path, "/tbc/shop/purchase/")) != null)
            {
                return post == null ? BadSignature() : Answer.Refuse(402, "purchase of " + Text(post["product_id"]) + " not paid");
            }
            return Answer.Refuse(404, "no such endpoint");
        }

        // The user id at the end of the path after the prefix; null when the path is not the prefix's.
        private static string UserOf(string path, string prefix)
        {
            if (!path.StartsWith(prefix, StringComparison.Ordinal))
            {
                return null;
            }
            string user = Uri.UnescapeDataString(path.Substring(prefix.Length));
            return user.Length == 0 || user.Contains('/') ? null : user;
        }

        public static string Md5(string text)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }

        // The body as a JSON object when the accesskey signs it; null otherwise.
        private static JsonObject Signed(string accesskey, string body)
        {
            if (accesskey == null || accesskey != Md5(body + Md5(Salt)))
            {
                return null;
            }
            try
            {
                return JsonNode.Parse(body) as JsonObject;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static Answer BadSignature()
        {
            return Answer.Refuse(RequestParamError, "accesskey does not sign the body, or the body is no JSON object");
        }

        private static string Text(JsonNode node)
        {
            return node is JsonValue value && value.TryGetValue(out string text) ? text : null;
        }

        private Answer EventFeeds(string user, long now)
        {
            Data.User(user);
            var feed = new JsonObject();
            GameEvent current = mEvents.Current(now);
            GameEvent finished = mEvents.LastFinished(now);
            if (current != null) feed["current_event"] = current.ToFeedJson(now);
            if (finished != null) feed["finished_event"] = finished.ToFeedJson(now);
            return new Answer
            {
                Body = feed,
                Note = "current " + (current != null ? current.Id : "none") + ", finished " + (finished != null ? finished.Id : "none"),
            };
        }

        private Answer Leaderboard(string user, string eventId)
        {
            if (eventId == null || mEvents.Find(eventId) == null)
            {
                return Answer.Refuse(RequestParamError, "no event " + eventId);
            }
            Data.User(user);
            var ranking = Data.Ranking(eventId);
            var top = new JsonArray();
            var nearby = new JsonArray();
            int mine = ranking.FindIndex(s => s.UserId == user);
            long updated = 0;
            for (int i = 0; i < ranking.Count; i++)
            {
                if (i < TopListSize) top.Add(Item(ranking[i], i + 1));
                if (mine >= 0 && Math.Abs(i - mine) <= NearbyRanks) nearby.Add(Item(ranking[i], i + 1));
                updated = Math.Max(updated, ranking[i].Updated);
            }
            return new Answer
            {
                Body = new JsonObject
                {
                    ["top_list"] = top,
                    ["nearby_list"] = nearby,
                    ["total_player_count"] = ranking.Count,
                    ["last_update_timestamp"] = updated,
                },
                Note = eventId + ": " + ranking.Count + " players, rank " + (mine + 1),
            };
        }

        private JsonObject Item(ServerScore score, int rank)
        {
            var item = new JsonObject { ["user_id"] = score.UserId };
            string name = Data.User(score.UserId).Name;
            if (name != null) item["user_name"] = name;
            item["rank"] = rank;
            item["score_number_part"] = score.NumberPart;
            item["score_unit_part"] = score.UnitPart;
            return item;
        }

        private Answer UpdateScore(string user, JsonObject post, long now)
        {
            string eventId = Text(post["event_id"]);
            GameEvent ev = eventId != null ? mEvents.Find(eventId) : null;
            var score = new ServerScore { UserId = user, NumberPart = Text(post["score_number_part"]), UnitPart = Text(post["score_unit_part"]), Updated = now };
            if (ev == null || ev.Status(now) == GameEvent.Waiting)
            {
                return Answer.Refuse(RequestParamError, "no started event " + eventId);
            }
            if (score.NumberPart == null || score.UnitPart == null
                || !double.TryParse(score.NumberPart, NumberStyles.Float, CultureInfo.InvariantCulture, out score.Number)
                || !int.TryParse(score.UnitPart, NumberStyles.Integer, CultureInfo.InvariantCulture, out score.Unit))
            {
                return Answer.Refuse(RequestParamError, "score parts must be number strings");
            }
            Data.User(user);
            bool isNew = Data.PostScore(eventId, score);
            ServerScore kept = Data.Score(eventId, user);
            return new Answer
            {
                Body = new JsonObject
                {
                    ["is_new_high_score"] = isNew,
                    ["user_record"] = new JsonObject
                    {
                        ["event_id"] = eventId,
                        ["user_id"] = user,
                        ["score_number_part"] = kept.NumberPart,
                        ["score_unit_part"] = kept.UnitPart,
                    },
                },
                Note = eventId + " score " + score.NumberPart + "e" + score.UnitPart + (isNew ? " (best)" : string.Empty),
            };
        }

        private Answer ClaimReward(string user, JsonObject post, long now)
        {
            string eventId = Text(post["event_id"]);
            GameEvent ev = eventId != null ? mEvents.Find(eventId) : null;
            if (ev == null)
            {
                return Answer.Refuse(RequestParamError, "no event " + eventId);
            }
            if (ev.Status(now) != GameEvent.Finished)
            {
                return Answer.Refuse(NotQualifiedError, eventId + " has not finished");
            }
            int rank = Data.Ranking(eventId).FindIndex(s => s.UserId == user) + 1;
            if (rank == 0)
            {
                return Answer.Refuse(NotQualifiedError, user + " has no score in " + eventId);
            }
            JsonArray rewards = ev.RewardsForRank(rank);
            if (rewards == null)
            {
                return Answer.Refuse(NotQualifiedError, "no reward for rank " + rank + " in " + eventId);
            }
            if (!Data.Claim(eventId, user))
            {
                return Answer.Refuse(BonusAlreadyGotError, user + " already got the reward of " + eventId);
            }
            return new Answer
            {
                Body = new JsonObject { ["event_id"] = eventId, ["rank"] = rank, ["reward"] = rewards.DeepClone() },
                Note = eventId + " reward for rank " + rank,
            };
        }

        private Answer UpdateUser(string id, JsonObject post)
        {
            ServerUser user = Data.User(id);
            string action = Text(post["action"]);
            string note = action;
            switch (action)
            {
                case "update_user":
                    JsonObject fields = post["user"] as JsonObject;
                    if (fields == null)
                    {
                        return Answer.Refuse(RequestParamError, "update_user without user");
                    }
                    if (fields.ContainsKey("user_name"))
                    {
                        user.Name = Text(fields["user_name"]);
                        note += " name \"" + user.Name + "\"";
                    }
                    if (fields.ContainsKey("category"))
                    {
                        user.Category = Text(fields["category"]);
                        note += " category \"" + user.Category + "\"";
                    }
                    break;
                case "bind_sns_account":
                    string profile = FacebookProfile(Text(post["sns_name"]), Text(post["auth_token"]));
                    if (profile == null)
                    {
                        return Answer.Refuse(RequestParamError, "unknown sign-in token");
                    }
                    user.SnsName = Text(post["sns_name"]);
                    user.SnsProfile = profile;
                    note += " " + profile;
                    break;
                case "update_appsflyer_info":
                    if (!(post["appsflyer_info"] is JsonObject))
                    {
                        return Answer.Refuse(RequestParamError, "update_appsflyer_info without appsflyer_info");
                    }
                    user.AppsFlyerInfo = post["appsflyer_info"].DeepClone();
                    break;
                default:
                    return Answer.Refuse(RequestParamError, "unknown action " + action);
            }
            return new Answer { Body = new JsonObject { ["user"] = user.ToJson() }, Note = note };
        }

        // The profile (a JSON text holding id and name) of the Facebook stand-in's test user when the token
        // is the one it gives that user; null for any other token.
        private static string FacebookProfile(string snsName, string token)
        {
            string fbId = Environment.GetEnvironmentVariable("FB_TEST_USER_ID") ?? "1000001";
            string fbName = Environment.GetEnvironmentVariable("FB_TEST_USER_NAME") ?? "Test Player";
            if (snsName != "facebook" || token != "standin-token-" + fbId)
            {
                return null;
            }
            return new JsonObject { ["id"] = fbId, ["name"] = fbName }.ToJsonString(sJson);
        }

        private Answer PutRecord(string body)
        {
            JsonArray records;
            string stream;
            try
            {
                JsonNode input = JsonNode.Parse(body);
                stream = Text(input["DeliveryStreamName"]);
                records = JsonNode.Parse(Text(input["Record"])).AsArray();
            }
            catch (Exception)
            {
                return Answer.Refuse(400, "Record must be a JSON array in a string");
            }
            var ids = new JsonArray();
            var names = new StringBuilder();
            foreach (JsonNode record in records)
            {
                names.Append(' ').Append(Text(record?["event_name"]));
                var kept = new JsonObject { ["stream"] = stream, ["record"] = record.DeepClone() };
                Data.TrackerRecords.Add(kept);
                ids.Add(new JsonObject { ["RecordId"] = Data.TrackerRecords.Count.ToString(CultureInfo.InvariantCulture) });
            }
            return new Answer
            {
                Body = new JsonObject
                {
                    ["status"] = 200,
                    ["msg"] = "ok",
                    ["data"] = new JsonObject { ["FailedPutCount"] = 0, ["RequestResponses"] = ids },
                },
                Note = stream + ":" + names,
            };
        }
    }
}
