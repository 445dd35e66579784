/*
 * Ends any session on first display and, on a login postback, checks the account against the
 * member and company tables and loads the session from the matching row. Company and credit fields
 * come first; then, for each game type, the user level, an odds select-list piece and four percent
 * values. The still-open connection then serves RefreshSessionStop once per game type before the
 * redirect. Database errors show as a browser alert rather than an error page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;

/// <summary>
/// 会员登入 (the UserLogoutUrl): opening it ends the session; a correct UserId and password fill
/// the session that the member pages read and go on to ReturnUrl, else to the 1-digit page.
/// </summary>
public partial class member_app_logout : System.Web.UI.Page
{
    /// <summary>
    /// Each login writes one set of session keys per code here; for "D3" that is UserD3Level,
    /// D3UserLevelPl and D3PercentNumA to D3PercentNumD.
    /// </summary>
    private static readonly string[] mGameTypes = { "TM", "D3", "P3" };

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first GET ends the session: Abandon takes effect when the request ends, so
        // doing it on the login postback would throw away the values that ButLogin_Click writes.
        if (!IsPostBack)
        {
            //登出
            Session.Clear();
            Session.Abandon();
        }
    }

    protected void ButLogin_Click(object sender, EventArgs e)
    {
        OleDbConnection myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        try
        {
            // The user id is trimmed both here and in the query, but the password is compared
            // exactly as typed.
            if (TxtUserId.Text.Trim() == "" || TxtPassword.Text == "")
            {
                LabMessage.Text = "请输入帐号及密码！";
                return;
            }
            myConnection.Open();
            // OLE DB placeholders are positional, so the two AddWithValue calls must stay in
            // user-then-password order. An account with UserStop '1' finds no row and gets the
            // same wrong-password message.
            OleDbCommand myCommand = new OleDbCommand("SELECT m.UserId, m.CoNo, m.UserLevel, m.Xynd, m.Xyndyy," +
                " m.PercentNumA, m.PercentNumB, m.PercentNumC, m.PercentNumD, c.CoName, c.MoneyName, c.OtMessage" +
                " FROM member m JOIN company c ON c.CoNo = m.CoNo WHERE m.UserId = ? AND m.password = ? AND m.UserStop <> '1'", myConnection);
            myCommand.Parameters.AddWithValue("?", TxtUserId.Text.Trim());
            myCommand.Parameters.AddWithValue("?", TxtPassword.Text);
            OleDbDataReader myReader = myCommand.ExecuteReader();
            if (!myReader.Read())
            {
                myReader.Close();
                myConnection.Close();
                LabMessage.Text = "帐号或密码错误！";
                return;
            }
            string mCono = myReader["CoNo"].ToString();
            Session["UserId"] = myReader["UserId"].ToString();
            Session["CoNo"] = mCono;
            Session["coName"] = myReader["CoName"].ToString();
            Session["MoneyName"] = myReader["MoneyName"].ToString();
            Session["OtMessage"] = myReader["OtMessage"].ToString();
            Session["ClientIP_User"] = Request.UserHostAddress;
            Session["UserTmXynd"] = myReader["Xynd"].ToString();
            Session["UserTmXyndyy"] = myReader["Xyndyy"].ToString();
            ClsPlayStop mClsPlayStop = new ClsPlayStop();
            foreach (string mGameType in mGameTypes)
            {
                // Every game type gets the same member-wide level; with UserLevel 2, D3UserLevelPl
                // becomes "TmTypePl2 AS TmTypePl, TmTypeStop".
                Session["User" + mGameType + "Level"] = myReader["UserLevel"].ToString();
                // The select-list piece that the odds queries paste in: the odds of this level.
                Session[mGameType + "UserLevelPl"] = "TmTypePl" + myReader["UserLevel"].ToString() + " AS TmTypePl, TmTypeStop";
                foreach (string mPercent in new string[] { "PercentNumA", "PercentNumB", "PercentNumC", "PercentNumD" })
                {
                    Session[mGameType + mPercent] = myReader[mPercent].ToString();
                }
            }
            // All reader fields are copied by this point, and the reader is closed before the same
            // connection is passed to RefreshSessionStop.
            myReader.Close();
            foreach (string mGameType in mGameTypes)
            {
                mClsPlayStop.RefreshSessionStop(this.Page, mCono, Application["TimeZone"].ToString(), myConnection, "tmwinend", mGameType);
            }
            myConnection.Close();
            string mReturnUrl = Request.QueryString["ReturnUrl"];
            // Passing false skips the thread abort, so the finally block still runs; with no
            // ReturnUrl the user lands on the D3 page.
            Response.Redirect(string.IsNullOrEmpty(mReturnUrl) ? "~/member/WebOt/ld_1zEd.aspx?GameType=D3" : mReturnUrl, false);
        }
        catch (OleDbException err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        finally
        {
            myConnection.Close();
        }
    }
}
