using System;
using System.Web.UI;
using System.Data.OleDb;

/// <summary>
/// 封盘状态: whether a game's open draw still takes wagers.
/// </summary>
public class ClsPlayStop
{
    /// <summary>
    /// Reads the open draw (v_opendraw) and the stopped classes of the game, and refreshes the
    /// session keys {g}winno, {g}windate, {g}Stop and {g}tmtypeStop. Returns "play" while now is
    /// before the draw's close column (vEndColumn), else "stop", also when no draw is open.
    /// </summary>
    public string RefreshSessionStop(Page vPage, string vCono, string vTimeZone, OleDbConnection vConnection, string vEndColumn, string vGameType)
    {
        string mStop = "stop";
        string mWinno = "";
        string mWindate = "";
        string mtmtypeStop = "";

        OleDbCommand myCommand = new OleDbCommand("SELECT TmWinName, TmDate, " + vEndColumn + " AS TmEnd FROM v_opendraw WHERE GameType = ? AND CoNo = ?", vConnection);
        myCommand.Parameters.AddWithValue("?", vGameType);
        myCommand.Parameters.AddWithValue("?", vCono);
        OleDbDataReader myReader = myCommand.ExecuteReader();
        if (myReader.Read())
        {
            mWinno = myReader["TmWinName"].ToString();
            mWindate = Convert.ToDateTime(myReader["TmDate"]).ToString("yyyy-MM-dd");
            if (ClsGetNow.GetNowTimeZone(vTimeZone) < Convert.ToDateTime(myReader["TmEnd"]))
            {
                mStop = "play";
            }
        }
        myReader.Close();

        //停用的玩法
        myCommand = new OleDbCommand("SELECT tmClassId FROM tmclass WHERE GameType = ? AND cono = ? AND TmClassStop = '1' ORDER BY tmClassId", vConnection);
        myCommand.Parameters.AddWithValue("?", vGameType);
        myCommand.Parameters.AddWithValue("?", vCono);
        myReader = myCommand.ExecuteReader();
        while (myReader.Read())
        {
            mtmtypeStop += myReader["tmClassId"].ToString() + ",";
        }
        myReader.Close();

        vPage.Session[vGameType + "winno"] = mWinno;
        vPage.Session[vGameType + "windate"] = mWindate;
        vPage.Session[vGameType + "Stop"] = mStop;
        vPage.Session[vGameType + "tmtypeStop"] = mtmtypeStop;
        return mStop;
    }
}
