// Stand-in for the Google Play Games plugin (sign-in, leaderboards, achievements, real-time rooms),
// just the parts the game calls. Not the real plugin; no server and no network: rooms are made up here
// with stand-in opponents, and the host program feeds in their messages and invitations via RealTimeStandIn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public class PlayGamesClientConfiguration
    {
        internal InvitationReceivedDelegate invitationDelegate;

        public class Builder
        {
            private InvitationReceivedDelegate invitationDelegate;

            public Builder WithInvitationDelegate(InvitationReceivedDelegate handler) { invitationDelegate = handler; return this; }
            public Builder RequireGooglePlus() { return this; } // nothing to require here
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { invitationDelegate = invitationDelegate }; }
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Participant
    {
        public Participant(string participantId, string displayName) { ParticipantId = participantId; DisplayName = displayName; }
        public string ParticipantId { get; }
        public string DisplayName { get; }
    }

    public class Invitation
    {
        public Invitation(string invitationId, Participant inviter) { InvitationId = invitationId; Inviter = inviter; }
        public string InvitationId { get; }
        public Participant Inviter { get; }
    }

    public interface RealTimeMultiplayerListener
    {
        void OnRoomSetupProgress(float percent);
        void OnRoomConnected(bool success);
        void OnLeftRoom();
        void OnParticipantLeft(Participant participant);
        void OnPeersConnected(string[] participantIds);
        void OnPeersDisconnected(string[] participantIds);
        void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data);
    }

    public interface IRealTimeMultiplayerClient
    {
        void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);
        void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener);
        void AcceptFromInbox(RealTimeMultiplayerListener listener);
        void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener);
        void DeclineInvitation(string invitationId);
        void ShowWaitingRoomUI();
        void LeaveRoom();
        Participant GetSelf();
        List<Participant> GetConnectedParticipants();
        Participant GetParticipant(string participantId);
        void SendMessageToAll(bool reliable, byte[] data);
        void SendMessage(bool reliable, string participantId, byte[] data);
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        internal static bool signInFails; // tests only: make sign-in fail
        internal static PlayGamesClientConfiguration configuration;
        private static PlayGamesPlatform instance;
        private readonly StandInUser user = new StandInUser();
        private readonly IRealTimeMultiplayerClient realTime = new StandInRealTime();

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

        // as the plugin: the first configuration stays, later calls are ignored
        public static void InitializeInstance(PlayGamesClientConfiguration config) { if (configuration == null) configuration = config; }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public IRealTimeMultiplayerClient RealTime { get { return realTime; } }
        public ILocalUser localUser { get { return user; } }

        public void SignOut()
        {
            user.authenticated = false;
            Host.Print("signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Host.Print("score " + score.ToString(CultureInfo.InvariantCulture) + " to " + board);
            callback?.Invoke(user.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Host.Print("achievement " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
            callback?.Invoke(user.authenticated);
        }

        public void ShowLeaderboardUI(string id) { Host.Print("leaderboard screen " + id); }
        public void ShowAchievementsUI() { Host.Print("achievements screen"); }

        internal static void ResetState()
        {
            signInFails = false;
            configuration = null;
            DebugLogEnabled = false;
            if (instance != null) instance.user.authenticated = false;
        }

        private class StandInUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string userName { get { return RealTimeStandIn.MyName; } }

            /// <summary>
            /// Succeeds at once, with no sign-in screen, unless signInFails is set; the plugin runs
            /// the Google sign-in flow and calls back later.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = !signInFails;
                callback?.Invoke(authenticated);
            }
        }
    }

    // Host-side controls for the made-up rooms, plus the room state itself.
    public static class RealTimeStandIn
    {
        internal const string MyName = "Me";
        private static readonly string[] opponentNames = { "Ann", "Ben", "Cat", "Dan" };
        private static readonly Dictionary<string, Invitation> invitations = new Dictionary<string, Invitation>();
        private static int invitationCount;
        internal static List<Participant> players; // open room, sorted by ParticipantId; null when none
        internal static Participant self;
        internal static RealTimeMultiplayerListener listener;

        // A message from another player (the first one in the room that is not me).
        public static void Deliver(byte[] data)
        {
            if (players == null) { Host.Print("no room"); return; }
            Participant sender = players.First(p => p != self);
            listener.OnRealTimeMessageReceived(true, sender.ParticipantId, data);
        }

        public static void Invite(string inviterName)
        {
            invitationCount++;
            var invitation = new Invitation("invitation-" + invitationCount, new Participant("P1", inviterName));
            invitations[invitation.InvitationId] = invitation;
            InvitationReceivedDelegate handler = PlayGamesPlatform.configuration?.invitationDelegate;
            if (handler == null) { Host.Print("no invitation handler"); return; }
            handler(invitation, false);
        }

        public static void Reset()
        {
            players = null;
            self = null;
            listener = null;
            invitations.Clear();
            invitationCount = 0;
            PlayGamesPlatform.ResetState();
        }

        internal static Invitation TakeInvitation(string id)
        {
            if (id == null || !invitations.TryGetValue(id, out Invitation invitation)) return null;
            invitations.Remove(id);
            return invitation;
        }

        // Own room (inviterName null): me first, then 3 opponents. Invited: the inviter, me, then 2 others.
        internal static void Open(RealTimeMultiplayerListener roomListener, string inviterName)
        {
            var names = new List<string>();
            if (inviterName != null) names.Add(inviterName);
            names.Add(MyName);
            foreach (string name in opponentNames)
                if (names.Count < 4 && name != inviterName) names.Add(name);
            players = names.Select((name, i) => new Participant("P" + (i + 1), name)).ToList();
            self = players[inviterName == null ? 0 : 1];
            listener = roomListener;
            roomListener.OnRoomSetupProgress(50f);
            roomListener.OnRoomConnected(true);
        }
    }

    internal class StandInRealTime : IRealTimeMultiplayerClient
    {
        /// <summary>
        /// The opponent counts and the variant are ignored, and both room callbacks run before this
        /// returns, whereas the plugin matches players over the network.
        /// </summary>
        public void CreateQuickGame(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { RealTimeStandIn.Open(listener, null); }
        public void CreateWithInvitationScreen(uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener) { RealTimeStandIn.Open(listener, null); }
        public void AcceptFromInbox(RealTimeMultiplayerListener listener) { RealTimeStandIn.Open(listener, null); }

        public void AcceptInvitation(string invitationId, RealTimeMultiplayerListener listener)
        {
            Invitation invitation = RealTimeStandIn.TakeInvitation(invitationId);
            if (invitation == null) { listener.OnRoomConnected(false); return; } // no such invitation
            RealTimeStandIn.Open(listener, invitation.Inviter.DisplayName);
        }

        public void DeclineInvitation(string invitationId)
        {
            RealTimeStandIn.TakeInvitation(invitationId);
            Host.Print("declined invitation " + invitationId);
        }

        /// <summary>
        /// Shows nothing here; the plugin opens its waiting-room screen.
        /// </summary>
        public void ShowWaitingRoomUI() { }

        /// <summary>
        /// OnLeftRoom runs inside this call, and nothing happens when no room is open.
        /// </summary>
        public void LeaveRoom()
        {
            RealTimeMultiplayerListener listener = RealTimeStandIn.listener;
            if (RealTimeStandIn.players == null) return;
            RealTimeStandIn.players = null;
            RealTimeStandIn.self = null;
            RealTimeStandIn.listener = null;
            listener.OnLeftRoom();
        }

        public Participant GetSelf() { return RealTimeStandIn.self; }

        public List<Participant> GetConnectedParticipants()
        {
            return RealTimeStandIn.players == null ? new List<Participant>() : new List<Participant>(RealTimeStandIn.players);
        }

        public Participant GetParticipant(string participantId)
        {
            return RealTimeStandIn.players?.FirstOrDefault(p => p.ParticipantId == participantId);
        }

        /// <summary>
        /// Only prints: messages sent here never reach any listener.
        /// </summary>
        public void SendMessageToAll(bool reliable, byte[] data) { Host.Print("sent to all: " + Bytes(data)); }
        public void SendMessage(bool reliable, string participantId, byte[] data) { Host.Print("sent to " + participantId + ": " + Bytes(data)); }

        private static string Bytes(byte[] data) { return data == null ? "" : string.Join(" ", data); }
    }
}
