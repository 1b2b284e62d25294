/*
 * Builds byte messages for the Google Play Games real-time room and sends each one reliably. Byte
 * 0 is always the code that MainNetController uses to pick a handler. Most messages go to all
 * peers; trade offers and accept replies go to one participant looked up in
 * StartGame.ParticipantAll. Money amounts are sent as one decimal digit per byte, most significant
 * first, with the digit count in byte 2.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;

public class SendingProcess : MonoBehaviour
{
    public Text msg;
    ByteConverter bc;
    bool reliable = true;
    /// <summary>
    /// Shared 4-byte buffer for dice, turn and accept messages; any byte a call does not write
    /// keeps what an earlier call left there.
    /// </summary>
    byte[] message = new byte[4];
    public static StartGame stg;
    // Start is called before the first frame update
    void Start()
    {
        stg = GameObject.Find("Canvas").GetComponent<StartGame>();

        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SendDiceRoll(int who,int pos)
    {
        Scripts.NetworkBB.CountDown.instance.Count_Stop();
        //DICR----PLAY ID---DICE NUMBER-
        message[0] = 1;
        // Casting to byte keeps only the low 8 bits, so ids and die values must be 0 to 255 to
        // arrive unchanged.
        message[1] = (byte)who;
        message[2] = (byte)pos;
        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, message);
    }
    /// <summary>
    /// Updates the local turn label, broadcasts code 2 with the next player's id and starts the
    /// normal countdown on this device.
    /// </summary>
    public void Sendwhoturn(int turn)
    {
        msg.text = ("" + stg.playersnames[turn]);
        //NOTI-----PLAY ID
        message[0] = 2;
        message[1] = (byte)turn;
        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, message);
        Scripts.NetworkBB.CountDown.instance.StartCount_normal();
    }

    public void SaidOtherBuyed()
    {
        byte[] daata = new byte[4];
        int player = StartGame.playerid;
        daata[0] = 3;
        daata[1] = (byte)player;
        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, daata);
    }

    public void SaidFineBuyed(int amount)
    {
        byte[] daata = new byte[4];
        int player = StartGame.playerid;
        daata[0] = 6;
        daata[1] = (byte)player;
        daata[2] = (byte)amount;
        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, daata);
    }

    //Starting Auction
    public void AcutionBuy()
    {
        byte[] daata = new byte[4]; //Starting Auction
        int player = StartGame.playerid;
        daata[0] = 4;
        daata[1] = (byte)player;
        daata[2] = 0;

        BidProcess.AcutionOpen();

        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, daata);
    }

    /// <summary>
    /// Layout is 5, target id, digit count, 0 for a bid, sender, four l values, then the digits. A
    /// bid of 250 gives digits 2,5,0, a count of 3 and a 12-byte array.
    /// </summary>
    public void BitAmountSend(int bidamount,int whoid,int l1,int l2,int l3,int l4)
    {
        int[] numArry = ConvertToArrayOfDigits(bidamount);
        int amountLength = numArry.Length;
        byte[] daata = new byte[9+amountLength]; //Bit amount send
        int player = StartGame.playerid;
        daata[0] = 5;
        daata[1] = (byte)whoid;
        daata[2] = (byte)amountLength;
        daata[3] = 0;
        daata[4] = (byte)player;
        daata[5] = (byte)l1;
        daata[6] = (byte)l2;
        daata[7] = (byte)l3;
        daata[8] = (byte)l4;
        int isme = 1;
        foreach (int h in numArry)
        {
            daata[8 + isme] = (byte)h;
            isme++;
        }
        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, daata);
    }

    //Same as 3 but it about fold 
    public void FoldAmountSend(int bidamount, int whoid,int l1,int l2,int l3,int l4)
    {
        int[] numArry = ConvertToArrayOfDigits(bidamount);
        int amountLength = numArry.Length;
        byte[] daata = new byte[9 + amountLength];
        int player = StartGame.playerid;
        daata[0] = 5;
        daata[1] = (byte)whoid;
        daata[2] = (byte)amountLength;
        // Byte 3 set to 1 is the only difference from BitAmountSend and marks the message as a
        // fold.
        daata[3] = 1;
        daata[4] = (byte)player;
        daata[5] = (byte)l1;
        daata[6] = (byte)l2;
        daata[7] = (byte)l3;
        daata[8] = (byte)l4;
        int isme = 1;
        foreach (int h in numArry)
        {
            daata[8 + isme] = (byte)h;
            isme++;
        }
        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, daata);
    }

    /// <summary>
    /// Layout is 7, 0, digit count, 0, sender, then the digits from byte 5, as
    /// RecevingProcess.BitBuyRecived expects.
    /// </summary>
    public void BitBuySend(int bidamount)
    {
        int[] numArry = ConvertToArrayOfDigits(bidamount);
        int amountLength = numArry.Length;
        byte[] daata = new byte[5 + amountLength]; //Bit amount send
        int player = StartGame.playerid;
        daata[0] = 7;
        daata[1] = 0;
        daata[2] = (byte)amountLength;
        daata[3] = 0;
        daata[4] = (byte)player;
        int isme = 1;
        foreach (int h in numArry)
        {
            daata[4 + isme] = (byte)h;
            isme++;
        }
        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, daata);
    }
    public void TradeSend(int bidamount, int ownerID, byte lname)
    {
        int[] numArry = ConvertToArrayOfDigits(bidamount);
        int amountLength = numArry.Length;
        byte[] daata = new byte[5 + amountLength];
        // The byte cast limits the owner id to 0 to 255 before it indexes ParticipantAll.
        int whoteid = (byte)ownerID;
        int player = StartGame.playerid;
        daata[0] = 10;
        daata[1] = (byte)whoteid;
        daata[2] = (byte)amountLength;
        daata[3] = lname;
        daata[4] = (byte)player;
        int isme = 1;
        foreach (int h in numArry)
        {
            daata[4 + isme] = (byte)h;
            isme++;
        }
        string tripart = StartGame.ParticipantAll[whoteid];
        reliable = true;
        // Sent only to the owner's participant, not to every peer.
        PlayGamesPlatform.Instance.RealTime.SendMessage(reliable, tripart, daata);
    }
    public void getThatProperty(int amount, int ownerID, byte lname)
    {        
        int[] numArry = ConvertToArrayOfDigits(amount);
        int amountLength = numArry.Length;
        byte[] daata = new byte[5 + amountLength];
        int player = StartGame.playerid;
        daata[0] = 12;
        daata[1] = (byte)ownerID;
        daata[2] = (byte)amountLength;
        daata[3] = lname;
        daata[4] = (byte)player;
        int isme = 1;
        foreach (int h in numArry)
        {
            daata[4 + isme] = (byte)h;
            isme++;
        }
        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, daata);
    }
    /// <summary>
    /// Reuses the shared 4-byte buffer; byte 3 keeps whatever an earlier message left.
    /// </summary>
    public void sendAccorDenied(byte acc, int sto)
    {
        message[0] = 11;
        message[1] = (byte)sto;
        message[2] = acc;
        reliable = true;
        string tripart = StartGame.ParticipantAll[sto];
        PlayGamesPlatform.Instance.RealTime.SendMessage(reliable, tripart, message);
    }
    //Land name decide which land have to morreg / Sle decide Mort or Redeem
    public void MortReedemSend(byte landNo,byte sle)
    {
        byte[] daata = new byte[4];
        int player = StartGame.playerid;
        // The caller's sle becomes the message code, so it must be one of the codes the receiver
        // switches on.
        daata[0] = sle;
        daata[1] = (byte)player;
        daata[2] = landNo;

        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, daata);
    }

    public void lossthematch()
    {
        byte[] daata = new byte[4];
        int player = StartGame.playerid;
        daata[0] = 13;
        daata[1] = (byte)player;
        reliable = true;
        PlayGamesPlatform.Instance.RealTime.SendMessageToAll(reliable, daata);
    }
    /// <summary>
    /// Returns the digits most significant first: 305 gives 3,0,5 and 0 gives a single 0. A
    /// negative value counts as one digit, so only its last digit is kept.
    /// </summary>
    public static int[] ConvertToArrayOfDigits(int value)
    {
        int digitCount = DetermineDigitCount(value);
        int[] digits = new int[digitCount];
        for (int digitIndex = digitCount - 1; digitIndex >= 0; --digitIndex)
        {
            digits[digitIndex] = value % 10;
            value /= 10;
        }
        return digits;
    }

    private static int DetermineDigitCount(int x)
    {
        // Ten is the cap because int.MaxValue, 2147483647, has ten digits.
        return x < 10 ? 1 : x < 100 ? 2 : x < 1000 ? 3 : x < 10000 ? 4
            : x < 100000 ? 5 : x < 1000000 ? 6 : x < 10000000 ? 7 : x < 100000000 ? 8
             : x < 1000000000 ? 9 : 10;
    }

}
