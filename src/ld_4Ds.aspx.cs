/*
 * Renders the rate board for D3 type classes 41, 42 and 43 once the login check passes. Page_Load
 * copies the user's session values into fields and shows the draw number, draw date and current
 * time. If the session's D3Stop flag is not "play", it hides the board and stops there. Otherwise
 * it opens the connection, and on the first request tmplshow fills each matching HyperLink with
 * either a stop marker or a formatted rate that links to FT_order.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class member_WebOt_ld_4Ds : System.Web.UI.Page
{
    OleDbTransaction myTrans;
    /// <summary>
    /// Created in Page_Load and opened only after the stop check; tmplshow queries through it, so
    /// it must be open before that call.
    /// </summary>
    OleDbConnection myConnection;
    //传下来的参数
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// Default class id stored in TxtClassid when the query string supplies none.
    /// </summary>
    private string mClassid = "41";
    double MUserTmje;
    //系统设置
    string mtmwinno;

    string mcono;
    string mUserId;
    string mClientIP_User;
    string mUserLevel;
    string mPercentNumD;
    string mPercentNumC;
    string mPercentNumB;
    string mPercentNumA;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            mGameType = Request.QueryString["GameType"];

            myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
            SystemItemClass Sic = new SystemItemClass(Application["TimeZone"].ToString());
            Sic.SqlConn = Application["MySqlConn"].ToString();
            // When verification fails, the method returns and no session value, label or board is
            // filled.
            if (Sic.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()) == false)
                return;

            WebPageFoot1.CoName = Session["coName"].ToString();
            //系统设置
            mtmwinno = Session["D3winno"].ToString();

            mcono = Session["cono"].ToString();
            mUserId = Session["UserId"].ToString();
            mClientIP_User = Session["ClientIP_User"].ToString();
            mUserLevel = Session["UserD3Level"].ToString();

            mPercentNumD = Session["D3PercentNumD"].ToString();
            mPercentNumC = Session["D3PercentNumC"].ToString();
            mPercentNumB = Session["D3PercentNumB"].ToString();
            mPercentNumA = Session["D3PercentNumA"].ToString();

            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Labtmwinno.Text = Session["D3winno"].ToString();
            Labtmwindate.Text = Session["D3windate"].ToString();

            // A stopped game hides the board and returns before the connection is opened, so no
            // query runs.
            if (Session["D3Stop"].ToString() != "play")
            {
                TableKK.Visible = false;
                Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                return;
            }
            Td_Cont.Attributes.Add("class", "Td_Table");

            if (Request.QueryString["classid"] != null && Request.QueryString["classid"] != "")
            {
                mClassid = Request.QueryString["classid"].ToString();
            }
            // The hidden field keeps the plain id, for example "41"; the later reassignment of
            // mClassid does not change it.
            TxtClassid.Value = mClassid;
            myConnection.Open();

            if (!Page.IsPostBack)
            {
                // On the first load the field is replaced by a WHERE fragment covering all three
                // classes, so the query-string class id does not narrow the rows read.
                mClassid = "(tmClassId ='41' or tmClassId ='42' or tmClassId ='43')";
                tmplshow(mClassid);
            }

            myConnection.Close();
        }
        catch (OleDbException err)
        {
            // Single quotes and CRLF pairs become spaces before JavaScript encoding, so the
            // message stays inside the alert's quoted string.
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception Err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(Err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }
    }
    private void tmplshow(string vtmClassId)
    {
        try
        {
            OleDbCommand myCommand;
            OleDbDataReader myReader;
            HyperLink linkx;
            // The session's D3UserLevelPl text completes the column list and must yield the
            // TmTypePl and TmTypeStop columns read below. The filter fragment and the company
            // number are placed straight into the SQL text.
            myCommand = new OleDbCommand("SELECT TmTypeId, TmTypeCaption,tmClassId, " +
                                Session["D3UserLevelPl"].ToString() +
                                "  FROM v_d3type WHERE " + vtmClassId + " and  cono ='"
                                + Session["CoNo"] + "'ORDER By TmTypeId ",
                                myConnection);
            myReader = myCommand.ExecuteReader();
            while (myReader.Read())
            {
                // Each row's caption picks the HyperLink named "Label" plus that caption. If no
                // such control exists, FindControl returns null and the next line throws. The
                // generic handler then reports the error, and later rows stay unfilled.
                linkx = (HyperLink)FindControl("Label" + myReader["TmTypeCaption"].ToString());

                // A stop flag of "1" shows the stop marker with the Show_PlStop style and sets no
                // link target or URL.
                if (myReader["TmTypeStop"].ToString() == "1")
                {
                    linkx.Text = "封";
                    linkx.Attributes.Add("class", "Show_PlStop");
                }
                else
                {
                    // The rate is cut to at most three decimals: 9.5000 shows as "9.5" and 12.3456
                    // as "12.346". A click opens FT_order.aspx in the weldanex_mem_order frame,
                    // carrying the row's class and type ids.
                    linkx.Text = decimal.Parse(myReader["TmTypePl"].ToString()).ToString("0.###");
                    linkx.Target = "weldanex_mem_order";
                    linkx.NavigateUrl = "FT_order.aspx?TmClassId=" + myReader["tmClassId"].ToString() +
                                         "&TmTypeId=" + myReader["TmTypeId"].ToString();

                }
            }
            myReader.Close();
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
}
