/*
 * Builds the selection table for the class 61 or 62 types of the game named by GameType. Page_Load
 * verifies the login, collects session settings through ClsDataManage.Get_Page_Session, and hides
 * the board when play is stopped. A classid other than 61 or 62 ends the request before the hidden
 * field is set or the connection opened. A valid id sets the caption and highlights its tab. On
 * the first request, tmplshow reads the type rows from the view chosen by the game type and adds a
 * radio cell and a rate cell for each row to TableA.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class member_d3_WebOt_ld_9z : System.Web.UI.Page
{
    OleDbTransaction myTrans;
    /// <summary>
    /// Opened only after the class check passes and closed at the end of Page_Load; tmplshow reads
    /// through it.
    /// </summary>
    OleDbConnection myConnection;
    //传下来的参数
    public string mGameType = "";
    public string mOtMessage = "";
    /// <summary>
    /// Default class; only 61 and 62 get past the switch in Page_Load.
    /// </summary>
    private string mClassid = "61";

    double MUserTmje;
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
            Cdm.Get_Page_Session(this.Page, mGameType, ref mWinno, ref mWindate, ref mCono, ref mCoName,
                             ref mUserId, ref mMoneyName, ref mUserXynd, ref mUserXyndyy, ref mClientIP_User,
                                    ref mUserLevel, ref mUserLevelPl, ref mOtMessage, ref mPlayStop, ref mtmtypeStop,
                                    ref mPercentNumD, ref mPercentNumC, ref mPercentNumB, ref mPercentNumA);


            WebPageFoot1.CoName = mCoName;
            LabNowDate.Text = ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            Labtmwinno.Text = mWinno;
            Labtmwindate.Text = mWindate;

            // A stopped game hides the board and returns before the class check and before the
            // connection is opened.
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
            // The accepted id picks the heading text and marks its tab link with onTagClick. Any
            // other id returns with the board visible but no type rows added.
            switch (mClassid)
            {
                case ("61"):
                    {
                        LabItemCaption.Text = "组三";
                        linkZ3.Attributes.Add("class", "onTagClick");                      
                        break;
                    }
                case ("62"):
                    {
                        LabItemCaption.Text = "组六";
                        linkZ6.Attributes.Add("class", "onTagClick");             
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
            TxtClassid.Value = mClassid;           
            myConnection.Open();         
         
            if (!Page.IsPostBack)
            {               
                // Runs only on the first request, and mClassid here is always 61 or 62.
                tmplshow(mClassid);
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
    private void tmplshow(string vtmClassId)
    {
        try
        {
            string SQLX = "";
            // Maps the game type to a view: TM to v_tmtype, D3 to v_d3type and P3 to v_p3type. Any
            // other value leaves SQLX empty, so the FROM clause names no table, the command fails,
            // and the catch blocks report it.
            switch (mGameType)
            {
                case ("TM"): SQLX = "v_tmtype"; break;
                case ("D3"): SQLX = "v_d3type"; break;
                case ("P3"): SQLX = "v_p3type"; break;
            }
            // The rate column text always comes from the D3UserLevelPl session entry, whatever the
            // game type. It must yield the TmTypePl and TmTypeStop columns read in the loop.
            OleDbCommand myCommand = new OleDbCommand("SELECT TmTypeId, TmTypeCaption, " +
                                Session["D3UserLevelPl"].ToString() +
                                "  FROM "+SQLX+" WHERE tmClassId ='" + vtmClassId + "' and  cono ='"
                                + Session["CoNo"] + "'ORDER By TmTypeId ",
                                myConnection);
            OleDbDataReader myReader = myCommand.ExecuteReader();
            HtmlInputRadioButton radioType;
            Label LabType;
            // Declared outside the loop, so a caption missing from the switch below reuses the
            // previous row's name and category. On the first row both stay empty and the onclick
            // becomes select_types();.
            string mTypeName = "";
            string mCategoryId = "";
            HtmlTableCell Td_Label;
            HtmlTableCell Td_num;
            
            while (myReader.Read())
            {
                Td_Label = new HtmlTableCell();
                Td_num = new HtmlTableCell();
                radioType = new HtmlInputRadioButton();
                LabType = new Label();
                // Rows whose rate text is exactly "0" get no cells at all; the test compares text,
                // not numbers.
                if (myReader["TmTypePl"].ToString() != "0")
                {
                    if (myReader["TmTypeStop"].ToString() == "1")
                    {
                        Td_num.InnerHtml = "<p class=\"Show_PlStop\"> 封</p>";
                    }
                    else
                    {
                        // Rates show at most three decimals, so 7.2500 appears as 7.25.
                        Td_num.InnerHtml = "" + decimal.Parse(myReader["TmTypePl"].ToString()).ToString("0.###") + "";
                    }
                    
                    // Captions z4 to z9 map to category ids 4 to 9, and z0 maps to 10. The id is
                    // handed to the client-side select_types function on click.
                    switch (myReader["TmTypeCaption"].ToString())
                    {
                        case ("z4"): mTypeName = "四字"; mCategoryId = "4"; break;
                        case ("z5"): mTypeName = "五字"; mCategoryId = "5"; break;
                        case ("z6"): mTypeName = "六字"; mCategoryId = "6"; break;
                        case ("z7"): mTypeName = "七字"; mCategoryId = "7"; break;
                        case ("z8"): mTypeName = "八字"; mCategoryId = "8"; break;
                        case ("z9"): mTypeName = "九字"; mCategoryId = "9"; break;
                        case ("z0"): mTypeName = "全字"; mCategoryId = "10"; break;
                    }
                    // The value joins type id and class id with a semicolon, so type 12 in class
                    // 61 posts "12;61".
                    radioType.Value = myReader["TmTypeId"].ToString() + ";" + vtmClassId;
                    radioType.Attributes.Add("onclick", "select_types(" + mCategoryId + ");");
                    // The shared name rtype puts every radio in one group, so only one type can be
                    // chosen.
                    radioType.Name = "rtype";
                    LabType.Text = mTypeName;
                    
                    Td_Label.Controls.Add(radioType);
                    Td_Label.Controls.Add(LabType);

                    Td_Label.Attributes.Add("class", "TmLabfont");

                    Td_num.Attributes.Add("class", "Td_TmPlfont");
                    
                    // Row 0 collects the name cells and row 1 the rate cells, so each type forms a
                    // column with its rate under its radio. TableA must already contain both rows.
                    TableA.Rows[0].Cells.Add(Td_Label);
                    TableA.Rows[1].Cells.Add(Td_num);
                }

            }
            myReader.Close();
        }
        catch (OleDbException err)
        {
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
