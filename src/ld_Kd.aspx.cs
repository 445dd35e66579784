/*
 * Presents the board for one type class, 21 by default or the non-empty classid query value, once
 * the login check succeeds. Page_Load fills its fields through ClsDataManage.Get_Page_Session,
 * sets the time, draw and user labels, and hides the board when play is stopped. For an open game
 * it opens the connection. On the first request, loadShow gives that connection and a quoted class
 * filter to ClsDataManage, whose tmplshow and tmXnshow populate the page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class member_WebOt_ld_Kd : System.Web.UI.Page
{
    /// <summary>
    /// Lent to ClsDataManage in loadShow, which needs it already open; Page_Load opens it just
    /// before and closes it after.
    /// </summary>
    OleDbConnection myConnection;

   //系统设置
    string mWinno;
    string mWindate;
    string mCono;
    string mCoName;
    string mUserId;
    string mClientIP_User;
    string mUserLevel;
    string mUserLevelPl;
    string mPercentNumD;
    string mPercentNumC;
    string mPercentNumB;
    string mPercentNumA;
    string mUserXynd;
    string mUserXyndyy;
    string mMoneyName;

    //提示信息
    public string mGameType = "";
    public string mOtMessage = "";
    //传下来的参数
    public string mClassid = "21";
    string mPlayStop = "";
    string mtmtypeStop = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            mGameType = Request.QueryString["GameType"];
            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass Sic = new SystemItemClass(Application["TimeZone"].ToString());
            Sic.SqlConn = Application["MySqlConn"].ToString();
            if (Sic.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()) == false)
                return;

            ClsDataManage Cdm = new ClsDataManage(Application["TimeZone"].ToString());
            // The ref arguments let this call set the page fields. The stop flag it leaves in
            // mPlayStop is tested below, and mUserLevelPl feeds tmplshow.
            Cdm.Get_Page_Session(this.Page, mGameType, ref mWinno, ref mWindate, ref mCono, ref mCoName,
                                     ref mUserId, ref mMoneyName, ref mUserXynd, ref mUserXyndyy, ref mClientIP_User,
                                            ref mUserLevel, ref mUserLevelPl, ref mOtMessage, ref mPlayStop, ref mtmtypeStop,
                                            ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);



            WebPageFoot1.CoName = mCoName;
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;

            LabUsername.Text = mUserId;
            LabBzname.Text = mMoneyName;
            Labxynd.Text = mUserXynd;
            LabXyndyy.Text = mUserXyndyy;

            // Any value other than "play" hides TableKK and returns before the connection is
            // opened or any rows are loaded.
            if (mPlayStop != "play")
            {
                TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            Td_Cont.Attributes.Add("class", "Td_Table");

            if (!string.IsNullOrEmpty(Request.QueryString["classid"]))
            {
                mClassid = Request.QueryString["classid"].ToString();
            }
            TxtClassid.Value = mClassid;

            myConnection.Open();

            if (!Page.IsPostBack)
            {
                loadShow();
            }

            myConnection.Close();
        }
        catch (OleDbException err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception Err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }

    private void loadShow()
    {
        try
        {
            string SQLPls;
            // Doubling single quotes keeps the id a single SQL literal; the default id yields
            // (tmClassId ='21').
            SQLPls = "(tmClassId ='" + mClassid.Replace("'", "''") + "')";

            ClsDataManage Cdm = new ClsDataManage(Application["TimeZone"].ToString());
            Cdm.SetMyConnection = myConnection;

            // Both helper calls share the same filter and company number and run only after
            // SetMyConnection has been assigned.
            Cdm.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, SQLPls);
            Cdm.tmXnshow(this.Page, mGameType, mCono, mUserId, SQLPls);
        }
        catch (OleDbException err)
        {
            // Errors are handled here, so control returns to Page_Load and the connection still
            // gets closed.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
            return;
        }
        catch (Exception Err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
            return;
        }
    }
}
