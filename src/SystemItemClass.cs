using System;
using System.Web.UI;
using System.Data.OleDb;

/// <summary>
/// 系统项目: the member check every page makes first, and the automatic closing of types.
/// </summary>
public class SystemItemClass
{
    /// <summary>
    /// The callers hand in the site's time zone; nothing here depends on it.
    /// </summary>
    public SystemItemClass(string vTimeZone)
    {
    }

    /// <summary>
    /// The OLE DB connection string that User_Login_Verification opens its own connection with.
    /// </summary>
    public string SqlConn { get; set; }

    /// <summary>
    /// True when the session's member still exists in its company and is not stopped; else the
    /// browser is sent to vLogoutUrl and the answer is false.
    /// </summary>
    public bool User_Login_Verification(Page vPage, string vLogoutUrl)
    {
        bool mPass = false;
        if (vPage.Session["UserId"] != null)
        {
            OleDbConnection myConnection = new OleDbConnection(SqlConn);
            myConnection.Open();
            try
            {
                OleDbCommand myCommand = new OleDbCommand("SELECT COUNT(*) FROM member WHERE UserId = ? AND CoNo = ? AND UserStop <> '1'", myConnection);
                myCommand.Parameters.AddWithValue("?", vPage.Session["UserId"].ToString());
                myCommand.Parameters.AddWithValue("?", Convert.ToString(vPage.Session["CoNo"]));
                mPass = Convert.ToInt32(myCommand.ExecuteScalar()) > 0;
            }
            finally
            {
                myConnection.Close();
            }
        }
        if (!mPass)
        {
            vPage.Response.Redirect(vLogoutUrl, false);
        }
        return mPass;
    }

    /// <summary>
    /// 自动封盘: in the open draw, each type of the class whose total staked by all members has
    /// reached the class's auto-close total (0 = never) is closed (TmTypeStop = '1').
    /// </summary>
    public void Systme_AutoPlOt(string vGameType, string vClassId, string vCoNo, OleDbConnection vConnection)
    {
        OleDbCommand myCommand = new OleDbCommand(
            "UPDATE tmtype t JOIN tmclass c ON c.GameType = t.GameType AND c.cono = t.cono AND c.tmClassId = t.tmClassId" +
            " SET t.TmTypeStop = '1'" +
            " WHERE t.GameType = ? AND t.cono = ? AND t.tmClassId = ? AND c.TmClassAuto > 0 AND c.TmClassAuto <=" +
            " (SELECT SUM(w.WagerMoney) FROM tmwager w JOIN v_opendraw o ON o.GameType = w.GameType AND o.CoNo = w.CoNo AND o.TmWinName = w.TmWinName" +
            " WHERE w.GameType = t.GameType AND w.CoNo = t.cono AND w.TmTypeId = t.TmTypeId)", vConnection);
        myCommand.Parameters.AddWithValue("?", vGameType);
        myCommand.Parameters.AddWithValue("?", vCoNo);
        myCommand.Parameters.AddWithValue("?", vClassId);
        myCommand.ExecuteNonQuery();
    }
}
