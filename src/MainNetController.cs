/*
 * Acts as the Google Play Games real-time multiplayer listener. One of three static entry points
 * starts a room: a quick match, an invitation screen or the inbox, each with a new listener stored
 * in a static field. Setup progress shows the default waiting room once, and a successful
 * connection hides the connect panel through NetConnect and collects participant ids. Each
 * incoming message is routed by its first byte to RecevingProcess, BidProcess or TradeSell. These
 * codes match the ones SendingProcess writes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace NetworkBB
{
    public class MainNetController : RealTimeMultiplayerListener
    {
        // Static Class Listener
        private static MainNetController listener = null;

        // Participant's Id
        private string mMyParticipantId = string.Empty;
        public Invitation mIncomingInvitation = null;
        public static int whatprocess_now = 0;
        //Game Creation
        const int MinOpponents = 1, MaxOpponents = 3;
        const int GameVariant = 0;
        Rect labelRect = new Rect(0, 0, 0, 0);
        Rect acceptButtonRect = new Rect(0, 0, 0, 0);
        Rect declineButtonRect = new Rect(0, 0, 0, 0);

        public static void RandomQuickGame()
        {
            listener = new MainNetController();
            // The API keeps the listener passed here for callbacks, and the static field keeps the
            // same object.
            PlayGamesPlatform.Instance.RealTime.CreateQuickGame(MinOpponents, MaxOpponents,
                GameVariant, listener);
        }

        public static void CreateInviScr()
        {
            listener = new MainNetController();
            PlayGamesPlatform.Instance.RealTime.CreateWithInvitationScreen(MinOpponents, MaxOpponents,
                GameVariant, listener);
        }

        public static void InboxTOAccept()
        {
            listener = new MainNetController();
            PlayGamesPlatform.Instance.RealTime.AcceptFromInbox(listener);
        }

        /// <summary>
        /// NetConnect resets this before a quick match or invitation screen, so each new attempt
        /// shows the waiting room once.
        /// </summary>
        public static bool showingWaitingRoom = false;

        public void OnRoomSetupProgress(float percent)
        {
            // Progress callbacks arrive more than once during setup; the flag stops the waiting
            // room UI from opening again each time.
            if (!showingWaitingRoom)
            {
                // show the default waiting room.
                showingWaitingRoom = true;
                PlayGamesPlatform.Instance.RealTime.ShowWaitingRoomUI();
            }
        }

        public void OnRoomConnected(bool success)
        {
            // A failed connection does nothing here, so the connect panel stays as it was.
            if (success)
            {
                // Flags the first turn for DiceRolling before the panel is hidden and participant
                // ids are read.
                DiceRolling.first_time = true;
                NetConnect.hidepanel();
                mMyParticipantId = GetSelf().ParticipantId;
                NetConnect.getplayerID();
            }
        }

        public static void leftnow()
        {
            PlayGamesPlatform.Instance.RealTime.LeaveRoom();
        }
        public void OnLeftRoom()
        {
        }

        public void OnParticipantLeft(Participant participant)
        {
        }

        public void OnPeersConnected(string[] participantIds)
        {
        }

        public void OnPeersDisconnected(string[] participantIds)
        {
        }

        /// <summary>
        /// Reliability and sender are not checked; only the payload's first byte picks the handler,
        /// and each handler reads the rest of the array itself.
        /// </summary>
        public void OnRealTimeMessageReceived(bool isReliable, string senderId, byte[] data)
        {
            //Here we handle the details of process Dice Roll,Tax,Buy Land
            whatprocess_now = data[0];
            // Codes 0 and any value above 13 are ignored. SendingProcess.MortReedemSend writes its
            // sle argument as the code, so it reaches case 8 or 9 only when sle is 8 or 9.
            switch (whatprocess_now)
            {
                case 0:
                    break;
                case 1:
                    RecevingProcess.DiceRollReceived(data);
                    break;
                case 2:
                    RecevingProcess.TurnChange(data);
                    break;
                case 3:
                    RecevingProcess.LandBuyRecived(data);
                    break;
                case 4:
                    BidProcess.AcutionStart(data);
                    break;
                case 5:
                    BidProcess.otherBidvalueReceived(data);
                    break;
                case 6://Update that it is Fine Buyed 
                    RecevingProcess.FineBuyRecived(data);
                    break;
                case 7://Update value that it is auction Buyed
                    RecevingProcess.BitBuyRecived(data);
                    break;
                case 8://Party1 sends Mortgage Done
                    TradeSell.ReceiveMort(data);
                    break;
                case 9://Party1 sends Redeem done
                    TradeSell.ReceiveRedeem(data);
                    break;
                case 10://Party1 send Trade open
                    TradeSell.TradePanelopen(data);
                    break;
                case 11:
                    TradeSell.AorRReceive(data);//Party 2 send Accepted 
                    break;
                case 12:
                    TradeSell.buytradeproperty(data);//Party 2 send property buy from trade
                    break;
                case 13:
                    RecevingProcess.leavematchone(data);
                    break;
            }

           
        }

        /// <summary>
        /// These helpers forward to the Play Games real-time client and need a connected room.
        /// </summary>
        public Participant GetSelf()
        {
            return PlayGamesPlatform.Instance.RealTime.GetSelf();
        }

        public List<Participant> GetGamePlayers()
        {
            return PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants();
        }

        public Participant GetParticipant(string participantId)
        {
            return PlayGamesPlatform.Instance.RealTime.GetParticipant(participantId);
        }

        public void setupthegame()
        {

        }
    }
}
