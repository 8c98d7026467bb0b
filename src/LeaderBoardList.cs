/*
 * Fills an NGUI scroll view with leaderboard and history rows for several games, and defines the
 * row component for the No Hu Than Tai rows. The owning panel calls InitGrid with a list of JSON
 * entries and an item kind. Each later call to SortScrollView clears the grid, lets one builder
 * method parse every entry, and adds one prefab copy per kept entry before laying out the grid
 * again. Some builders keep only the entries whose "type" matches a unit ID. The other builders
 * show every entry. The list and kind stored by InitGrid are shared state that every later call
 * reads.
 */
using System.Collections;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Each public row field is the prefab that is copied for one item kind. The fields are paired as
/// top and log rows for each game, and each builder method uses only its own prefab.
/// </summary>
public class LeaderBoardList : MonoBehaviour
{
    public PokerItemTop pokerTop;
    public PokerItemLog pokerLog;
    public SevenItemTop sevenTop;
    public SevenItemLog sevenLog;
    public TaiXiuItemTop taixiuTop;
    public TaiXiuItemLog taixiuLog;
    public NoHuThanTaiItemTop noHuThanTaiTop;
    public NoHuThanTaiItemLog noHuThanTaiLog;
    public TranhTaiCaoThapTop tranhTaiCaoThapTop;
    public TranhTaiCaoThapLog tranhTaiCaothapLog;
    public BauCuaTomCaTop bauCuaTomCaTop;
    public BauCuaTomCaLog bauCuaTomCaLog;
    public CaoThapBidaTop caothapbidaTop;
    public CaoThapBidaLog caothapbidaLog;
    public ZigZagItemTop zigZagTop;
    public ZigZagItemLog zigZagLog;

    /// <summary>
    /// This grid is the first child of this object. Every row is parented under it, and ClearItems
    /// empties it.
    /// </summary>
    private UIGrid grid;
    /// <summary>
    /// Holds the raw entries from the last InitGrid call. Each element is turned to text with
    /// ToString and parsed again as JSON every time a view is rebuilt, so re-sorting needs no new
    /// data.
    /// </summary>
    private ArrayList list;
    private PanelLeaderBoardJackPot.ItemType type;

    /// <summary>
    /// Awake must run before InitGrid or ClearItems, because both use grid and it is null until
    /// then.
    /// </summary>
    void Awake()
    {
        grid = transform.GetChild(0).GetComponent<UIGrid>();
    }

    /// <summary>
    /// Stores the data and kind for later re-sorts, then builds with unit 0. The filtered kinds
    /// therefore open showing only entries whose "type" is 0.
    /// </summary>
    public void InitGrid(ArrayList result, PanelLeaderBoardJackPot.ItemType type)
    {
        this.type = type;

        list = result;
        SortScrollView(0);
    }

    /// <summary>
    /// Only the Poker and Tai Xiu kinds use unitID to filter rows, and every other kind ignores it.
    /// A kind with no case leaves the grid empty. Rows must all be added before Reposition lays
    /// them out. ResetPosition then scrolls back to the start, and it needs a UIScrollView on this
    /// same object.
    /// </summary>
    public void SortScrollView(byte unitID)
    {
        ClearItems();
        switch (type)
        {
            case PanelLeaderBoardJackPot.ItemType.PockerTop:
                PockerTop(unitID);
                break;
            case PanelLeaderBoardJackPot.ItemType.PockerLog:
                PockerLog(unitID);
                break;
            case PanelLeaderBoardJackPot.ItemType.Top777:
                Top777();
                break;
            case PanelLeaderBoardJackPot.ItemType.Log777:
                Log777();
                break;
            case PanelLeaderBoardJackPot.ItemType.TaiXiuTop:
                TaiXiuTop(unitID);
                break;
            case PanelLeaderBoardJackPot.ItemType.TaiXiuLog:
                TaiXiuLog(unitID);
                break;
            case PanelLeaderBoardJackPot.ItemType.tranhTaiCaoThapTop:
                TranhTaiCaoThapTop();
                break;
            case PanelLeaderBoardJackPot.ItemType.tranhTaiCaoThapLog:
                TranhTaiCaoThapLog();
                break;
            case PanelLeaderBoardJackPot.ItemType.bauCuaTomCaTop:
                BauCuaTomCaTop();
                break;
            case PanelLeaderBoardJackPot.ItemType.bauCuaTomCaLog:
                BauCuaTomCaLog();
                break;
            case PanelLeaderBoardJackPot.ItemType.zigzagTop:
                zigzagTop();
                break;
            case PanelLeaderBoardJackPot.ItemType.zigzagLog:
                zigzagLog();
                break;
            case PanelLeaderBoardJackPot.ItemType.CaoThapBidaTop:
                CaoThapBidaTop();
                break;
            case PanelLeaderBoardJackPot.ItemType.CaoThapBidaLog:
                CaoThapBidaLog();
                break;
            case PanelLeaderBoardJackPot.ItemType.NoHuThanTaiTop:
                NoHuThanTaiTop();
                break;
            case PanelLeaderBoardJackPot.ItemType.NoHuThanTaiLog:
                NoHuThanTaiLog();
                break;
        }
        grid.Reposition();
        GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// The child count is taken once before the loop. The loop can index children by i because
    /// Unity's Destroy defers the actual removal until the end of the frame, so the children do not
    /// shift while it runs.
    /// </summary>
    public void ClearItems()
    {
        int count = grid.transform.childCount;
        for (int i = 0; i < count; i++)
            Destroy(grid.transform.GetChild(i).gameObject);
        grid.GetChildList().Clear();
    }

    /// <summary>
    /// Keeps only the entries whose "type" equals unit. Each entry's timeSent is read as a double,
    /// truncated to long and converted by CommonFunction.ConvertTimeServer. The .F in the format
    /// adds one digit of tenths of a second and drops it when that digit is zero.
    /// </summary>
    void PockerTop(byte unit)
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string bet = jSONFrame["bet"].Value;
            string reward = jSONFrame["reward"].Value;
            string userName = jSONFrame["username"].Value;
            string note = jSONFrame["note"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            int type = 0;
            type = jSONFrame["type"].AsInt;
            // The row background alternates on the entry's index in the full list, not on the
            // number of rows added. With filtering, two shown rows in a row can get the same
            // background.
            if (unit == type)
            {
                var item = Instantiate(pokerTop);
                item.setItem(type, bet, userName, reward, time, note);
                item.SetGround(i % 2 == 0);
                grid.AddChild(item.transform);
                // After AddChild reparents the row, its scale is forced to one and its z to zero.
                // This keeps the row at unit size and on the grid's plane, whatever values the
                // prefab or the parenting left.
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
            }
        }
    }

    /// <summary>
    /// Filters on "type" like PockerTop, but the row receives "betType" and "result" instead of a
    /// username.
    /// </summary>
    void PockerLog(byte unit)
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string bet = jSONFrame["bet"].Value;
            string reward = jSONFrame["reward"].Value;
            string note = jSONFrame["note"].Value;
            string result = jSONFrame["result"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            int type = 0;
            type = jSONFrame["type"].AsInt;
            int betType = 0;
            betType = jSONFrame["betType"].AsInt;
            if (unit == type)
            {
                var item = Instantiate(pokerLog);
                item.setItem(betType, bet, reward, time, result, note);
                item.SetGround(i % 2 == 0);
                grid.AddChild(item.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
            }

        }
    }

    /// <summary>
    /// Shows every entry with no filtering, and passes a fixed type of 0 plus the betLine and
    /// rewardLine strings to the row.
    /// </summary>
    void Top777()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string bet = jSONFrame["bet"].Value;
            string reward = jSONFrame["reward"].Value;
            string userName = jSONFrame["username"].Value;
            string note = jSONFrame["note"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string betLine = jSONFrame["betLine"].Value;
            string rewardLine = jSONFrame["rewardLine"].Value;
            var item = Instantiate(sevenTop);
            int type = 0;
            item.setItem(type, bet, userName, reward, time, note, betLine, rewardLine);
            item.SetGround(i % 2 == 0);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Shows every entry. The row gets "betType" as read, with 0 when that field is absent or not
    /// numeric, along with the line fields.
    /// </summary>
    void Log777()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string bet = jSONFrame["bet"].Value;
            string reward = jSONFrame["reward"].Value;
            string note = jSONFrame["note"].Value;
            string result = jSONFrame["result"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);

            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string betLine = jSONFrame["betLine"].Value;
            string rewardLine = jSONFrame["rewardLine"].Value;
            int betType = 0;
            betType = jSONFrame["betType"].AsInt;
            var item = Instantiate(sevenLog);
            item.setItem(betType, bet, reward, time, result, note, betLine, rewardLine);
            item.SetGround(i % 2 == 0);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// The rank text is the entry's position in the full list plus one, so filtering can leave
    /// gaps. For example, if only entries 0 and 2 have type 1, the ranks shown are "1" and "3". The
    /// reward is read as a double, truncated to long and formatted with FormatMoney.
    /// </summary>
    void TaiXiuTop(int unit)
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string username = jSONFrame["username"].Value;
            double reward = jSONFrame["reward"].AsDouble;
            int type = 0;
            type = jSONFrame["type"].AsInt;
            if (type == unit)
            {
                var item = Instantiate(taixiuTop);
                item.setItem("" + (i + 1), username, CommonFunction.FormatMoney((long)reward));
                item.SetGround(i % 2 == 0);
                grid.AddChild(item.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
            }
        }
    }

    /// <summary>
    /// The entry's "sessionid" goes into the row's first column. Entries are filtered on "type" the
    /// same way as TaiXiuTop.
    /// </summary>
    void TaiXiuLog(int unit)
    {

        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string username = jSONFrame["sessionid"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string betLine = jSONFrame["betLine"].Value;
            string result = jSONFrame["result"].Value;
            string bet = jSONFrame["bet"].Value;
            string note = jSONFrame["note"].Value;
            string reward = jSONFrame["reward"].Value;
            int type = 0;
            type = jSONFrame["type"].AsInt;
            if (type == unit)
            {
                var item = Instantiate(taixiuLog);
                // Only the exact string "0" maps to Xỉu. Any other value, including an empty
                // string from a missing field, shows Tài.
                if (betLine == "0")
                {
                    betLine = "Xỉu";
                }
                else
                {
                    betLine = "Tài";
                }
                item.setItem(username, time, betLine, result, bet, note, reward);
                item.SetGround(i % 2 == 0);
                grid.AddChild(item.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
            }
        }
    }

    /// <summary>
    /// Shows every entry. The row is given no alternating background, unlike the Poker and 777
    /// rows.
    /// </summary>
    void TranhTaiCaoThapTop()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string username = jSONFrame["username"].Value;
            string bet = jSONFrame["bet"].Value;
            string reward = jSONFrame["reward"].Value;
            string note = jSONFrame["note"].Value;

            var item = Instantiate(tranhTaiCaoThapTop);
            item.setItem(time, username, bet, reward, note);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// The row gets "sessionid" as its first value and the raw strings for bet, betLine, result,
    /// note and reward, in the order its setItem expects.
    /// </summary>
    void TranhTaiCaoThapLog()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string username = jSONFrame["sessionid"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string bet = jSONFrame["bet"].Value;
            string betLine = jSONFrame["betLine"].Value;
            string result = jSONFrame["result"].Value;
            string reward = jSONFrame["reward"].Value;
            string note = jSONFrame["note"].Value;
            var item = Instantiate(tranhTaiCaothapLog);
            item.setItem(username, time, bet, betLine, result, note, reward);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Ranks are the list index plus one, and every entry is shown. The reward is truncated to a
    /// whole amount before it is formatted as money.
    /// </summary>
    void BauCuaTomCaTop()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string username = jSONFrame["username"].Value;
            double reward = jSONFrame["reward"].AsDouble;
            var item = Instantiate(bauCuaTomCaTop);
            item.setItem("" + (i + 1), username, CommonFunction.FormatMoney((long)reward));
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);

        }
    }

    void BauCuaTomCaLog()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string username = jSONFrame["sessionid"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string betLine = "";
            // The numeric betLine selects a colon-delimited token for the row text. A value
            // outside 0 to 5 leaves betLine as an empty string.
            switch (jSONFrame["betLine"].AsInt)
            {
                case 0:
                    betLine = ":huou:";
                    break;
                case 1:
                    betLine = ":ca:";
                    break;
                case 2:
                    betLine = ":tom:";
                    break;
                case 3:
                    betLine = ":bau:";
                    break;
                case 4:
                    betLine = ":ga:";
                    break;
                case 5:
                    betLine = ":cua:";
                    break;
            }
            string result = jSONFrame["result"].Value;
            // Bet and reward are read as doubles, truncated to long and formatted with
            // FormatMoney. The other fields are passed through as raw strings.
            string bet = CommonFunction.FormatMoney((long)jSONFrame["bet"].AsDouble);
            string reward = CommonFunction.FormatMoney((long)jSONFrame["reward"].AsDouble);
            string betType = jSONFrame["betType"].Value;
            string note = jSONFrame["note"].Value;
            var item = Instantiate(bauCuaTomCaLog);
            item.setItem(username, time, betLine, note, bet, reward);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Passes a fixed 0 first, with note placed before time, to match the parameter order of
    /// ZigZagItemTop.setItem.
    /// </summary>
    void zigzagTop()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string bet = jSONFrame["bet"].Value;
            string reward = jSONFrame["reward"].Value;
            string userName = jSONFrame["username"].Value;
            string note = jSONFrame["note"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string betLine = jSONFrame["betLine"].Value;
            string rewardLine = jSONFrame["rewardLine"].Value;
            var item = Instantiate(zigZagTop);
            item.setItem(0, bet, userName, reward, note, time);
            item.SetGround(i % 2 == 0);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);

        }
    }

    /// <summary>
    /// Bet and reward are formatted as money before they reach the row. The row receives a fixed 0,
    /// the time, the bet, the reward and the note.
    /// </summary>
    void zigzagLog()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string bet = CommonFunction.FormatMoney((long)jSONFrame["bet"].AsDouble);
            string reward = CommonFunction.FormatMoney((long)jSONFrame["reward"].AsDouble);
            string note = jSONFrame["note"].Value;
            string result = jSONFrame["result"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);

            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string betLine = jSONFrame["betLine"].Value;
            string rewardLine = jSONFrame["rewardLine"].Value;
            int betType = 0;
            betType = jSONFrame["betType"].AsInt;
            var item = Instantiate(zigZagLog);
            item.setItem(0, time, bet, reward, note);
            item.SetGround(i % 2 == 0);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }
    #region Cao Thap Bida
    /// <summary>
    /// The bet and reward are formatted as money, and the raw "bobai" string is passed as the last
    /// row value.
    /// </summary>
    void CaoThapBidaTop()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string username = jSONFrame["username"].Value;
            string bet = CommonFunction.FormatMoney((long)jSONFrame["bet"].AsDouble);
            string reward = CommonFunction.FormatMoney((long)jSONFrame["reward"].AsDouble);
            string bobai = jSONFrame["bobai"].Value;
            var item = Instantiate(caothapbidaTop);
            item.setItem(time, username, bet, reward, bobai);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// The "step" field fills the row's betLine slot and "hilow" fills its note slot. The session
    /// ID goes in the first column.
    /// </summary>
    void CaoThapBidaLog()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string username = jSONFrame["sessionid"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            string bet = jSONFrame["bet"].Value;
            string betLine = jSONFrame["step"].Value;
            string result = jSONFrame["result"].Value;
            string reward = jSONFrame["reward"].Value;
            string note = jSONFrame["hilow"].Value;
            var item = Instantiate(caothapbidaLog);
            item.setItem(username, time, bet, betLine, result, note, reward);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }
    #endregion

    #region No hu Than Tai
    /// <summary>
    /// The fourth argument of NoHuThanTaiItemLog.setItem is named result, so the entry's "note" is
    /// what appears in the result label.
    /// </summary>
    void NoHuThanTaiLog()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string bet = jSONFrame["bet"].Value;
            string reward = jSONFrame["reward"].Value;
            string note = jSONFrame["note"].Value;
            string result = jSONFrame["result"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);

            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");
            var item = Instantiate(noHuThanTaiLog);
            item.setItem(time, bet, reward, note);
            item.SetGround(i % 2 == 0);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }

    /// <summary>
    /// This builder is public, unlike the others. The entry's "note" goes into the row's result
    /// slot, the third parameter of NoHuThanTaiItemTop.setItem.
    /// </summary>
    public void NoHuThanTaiTop()
    {
        for (int i = 0; i < list.Count; i++)
        {
            JSONNode jSONFrame = JSONNode.Parse(list[i].ToString());
            string bet = jSONFrame["bet"].Value;
            string userName = jSONFrame["username"].Value;
            string reward = jSONFrame["reward"].Value;
            string note = jSONFrame["note"].Value;
            string result = jSONFrame["result"].Value;
            long timeSent = (long)jSONFrame["timeSent"].AsDouble;
            var timeServer = CommonFunction.ConvertTimeServer(timeSent);
            string time = timeServer.ToString("dd/MM/yyyy HH:mm:ss.F");

            var item = Instantiate(noHuThanTaiTop);
            item.setItem(time, userName, note, bet, reward);
            item.SetGround(i % 2 == 0);
            grid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
        }
    }
    #endregion

}
/// <summary>
/// Row for the No Hu Than Tai history view. Its four labels are linked in the prefab and filled as
/// given, with no formatting.
/// </summary>
public class NoHuThanTaiItemLog : BoardItem
{
    public UILabel time;
    public UILabel result;
    public UILabel betMoney;
    public UILabel reward;

    public void setItem(string time, string betMoney, string reward, string result)
    {
        this.reward.text = reward;
        this.time.text = time;
        this.result.text = result;
        this.betMoney.text = betMoney;
    }

}

/// <summary>
/// Row for the No Hu Than Tai top view. It has three setItem overloads: one for the timed list used
/// by LeaderBoardList, one for a ranked list and one for a plain name and value pair.
/// </summary>
public class NoHuThanTaiItemTop : BoardItem
{
    public UILabel time;
    public UILabel userName;
    public UILabel result;
    public UILabel betMoney;
    public UILabel reward;

    public void setItem(string time, string userName, string result, string betMoney, string reward)
    {
        this.reward.text = reward;
        this.userName.text = userName;
        this.time.text = time;
        this.result.text = result;
        this.betMoney.text = betMoney;
    }

    /// <summary>
    /// The row's first child carries a rank sprite, and that child's first child is a number label.
    /// Ranks 1 to 3 get their own sprites with an empty label. Rank 4 or higher uses "rankn" and
    /// shows the number, so index 5 shows label "5". An index of 0 or less leaves the sprite
    /// unchanged and the label empty. The reward must be an integer string, because long.Parse
    /// throws on a value such as "12.5" or "".
    /// </summary>
    public void setItem(int index, string userName, string reward)
    {
        transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = "";
        switch (index)
        {
            case 1:
                transform.GetChild(0).GetComponent<UISprite>().spriteName = "rank1";
                break;
            case 2:
                transform.GetChild(0).GetComponent<UISprite>().spriteName = "rank2";
                break;
            case 3:
                transform.GetChild(0).GetComponent<UISprite>().spriteName = "rank3";
                break;
        }
        if (index >= 4)
        {
            transform.GetChild(0).GetComponent<UISprite>().spriteName = "rankn";
            transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = index + "";
        }
        this.userName.text = userName;
        this.reward.text = CommonFunction.FormatMoney(long.Parse(reward));
    }
    /// <summary>
    /// Sets both labels directly, with no rank sprite change and no money formatting.
    /// </summary>
    public void setItem(string name, string value)
    {
        this.userName.text = name;
        this.reward.text = value;
    }
}
