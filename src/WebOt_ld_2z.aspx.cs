/*
 * Shows the betting panel for one game type and for one sub-category chosen by classid. Page_Load
 * verifies the login, then loads the draw, group, credit and play-status values into fields
 * through ref parameters and fills the header labels. It stops early when play is off or when
 * classid is not one of the four known values. On the first load only, it opens the connection and
 * calls loadShow, which passes that connection and a tmClassId filter to two ClsDataManage calls
 * that take the page. Errors are written to the browser as a script alert instead of propagating.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

public partial class member_WebOt_ld_2z : System.Web.UI.Page
{
    /// <summary>
    /// Taken from the GameType query value and passed to every data call, including the session
    /// lookup and both calls in loadShow.
    /// </summary>
    public  string  mGameType = "";
    public string mOtMessage ="";

        
    protected void Page_Load(object sender, EventArgs e)
    {   
            // One try covers the whole load, so any failure, such as a missing application or
            // session entry, ends in an alert; OleDbException is caught before the general
            // Exception handler, since the reverse order would not compile.
            try
            {
                mGameType = Request.QueryString.Get("GameType");


                myConnection = new OleDbConnection(Application["MySqlConn"].ToString());


                SystemItemClass SysConn = new SystemItemClass(Application["TimeZone"].ToString());


                SysConn.SqlConn = Application["MySqlConn"].ToString();



                // When verification returns false, Page_Load returns without filling any labels or
                // loading data.
                if (SysConn.User_Login_Verification(this.Page, Application["UserLogoutUrl"].ToString()) == false)
                {
                    return;
                }
                ClsDataManage DC = new ClsDataManage(Application["TimeZone"].ToString());

                // This call overwrites every ref field, and the rest of the page reads those
                // fields, so it must run before the labels, the play check and loadShow.
                DC.Get_Page_Session(this.Page, mGameType
                                                   , ref  mWinno //期数编号
                                                   , ref mWindate //开奖日期
                                                   , ref  mCono //管理组
                                                   , ref  mCoName //管理组名称
                                                   , ref mUserId //用户名称
                                                   , ref  mMoneyName
                                                   , ref mUserXynd //用户信用额度
                                                   , ref mUserXyndyy //用户已用额度
                                                   , ref mClientIP_User //用户端IP
                                                   , ref  mUserLevel //用户管理组
                                                    , ref  mUserLevelPl //用户管理组级别
                                                   , ref  mOtMessage
                                                    , ref  mPlayStop
                                                    , ref  mtmtypeStop
                                                    , ref mPercentNumD
                                                    , ref mPercentNumC
                                                    , ref mPercentNumB
                                                    , ref mPercentNumA
                                      );

                // A missing coName session value throws here and is reported through the general
                // catch.
                WebPageFoot1.CoName = Session["coName"].ToString();

                LabNowDate.Text =ClsGetNow.GetNowTimeZone(Application["TimeZone"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");

                Labtmwinno.Text = mWinno;

                Labtmwindate.Text = mWindate;
                LabUsername.Text = mUserId;

                LabBzname.Text = mMoneyName;
                Labxynd.Text = mUserXynd;
                LabXyndyy.Text = mUserXyndyy;



                // Any value other than play hides the betting table, switches the cell to the stop
                // style and skips the data load.
                if (mPlayStop != "play")
                {
                    this.TableKK.Visible = false;
                    this.Td_Cont.Attributes.Add("class", "Td_Table_Stop");
                    return;
                }
                else
                {
                    this.Td_Cont.Attributes.Add("class", "Td_Table");
                }



                // Without a non-empty classid, the field's default of 02 is kept.
                if (!String.IsNullOrEmpty(Request.QueryString.Get("classid")))
                {
                    mClassid = Request.QueryString.Get("classid").ToString();
                }

                // Each known classid marks its tab link; any other value returns, so no tab is
                // marked and loadShow never runs.
                switch(mClassid)
                {
                     case "02":
                        this.linkZm1.Attributes.Add("class", "onTagClick");
                        break;
                     case "30":
                        this.linkZm2.Attributes.Add("class", "onTagClick");
                        break;
                     case "31":
                        this.linkZm3.Attributes.Add("class", "onTagClick");
                        break;
                     case "32":
                        this.linkZm4.Attributes.Add("class", "onTagClick");
                        break;
                    default:
                        return;
                }


                //转移隐形文本框处
                this.TxtClassid.Value = mClassid;
                   
                   

                // The connection is opened before the postback check, so on postbacks it is opened
                // and closed without being used.
                myConnection.Open();

              
                if (!this.Page.IsPostBack)
                {
                    loadShow();

                }
                myConnection.Close();

            }
            catch (OleDbException err)
            {
                // Quotes and CRLF pairs are replaced with spaces, then the message is
                // JavaScript-encoded before it goes inside the single-quoted alert.
                Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
            }
            catch (Exception err)
            {
                Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
            }

    }




    /// <summary>
    /// Default sub-category when classid is absent; the switch in Page_Load lets only 02, 30, 31
    /// and 32 reach loadShow.
    /// </summary>
    private string mClassid = "02";

    //玩法开关
    private string mPlayStop = "";

    private string mtmtypeStop = "";


    /// <summary>
    /// 数据库连接对象
    /// </summary>
    private OleDbConnection myConnection;

    /// <summary>
    /// Filled by Get_Page_Session. Several of these feed the header labels, and mCono, mUserLevelPl
    /// and mUserId are passed on in loadShow.
    /// </summary>
    private string mWinno;
    private string mWindate;
    private string mCono;
    private string mCoName;
    private string mUserId;
    private string mClientIP_User;
    private string mUserLevel;
    private string mUserLevelPl;
    private string mPercentNumD;
    private string mPercentNumC;
    private string mPercentNumB;
    private string mPercentNumA;
    private string mUserXynd;
    private string mUserXyndyy;
    private string mMoneyName;





    /// <summary>
    /// 将基本玩法的资料根据ID直接反映出来
    /// </summary>
    private void loadShow()
    {

        // loadShow catches its own errors, so a failure shows an alert without reaching
        // Page_Load's handlers, and Page_Load still goes on to close the connection.
        try
        {


            // Wraps the class id as a filter condition; for example, 30 becomes (tmClassId ='30').
            string strClassid = "(tmClassId ='" + mClassid + "')";


            ClsDataManage SF = new ClsDataManage(Application["TimeZone"].ToString());
            // The helper is given the page's connection, which Page_Load has already opened.
            SF.SetMyConnection = myConnection;

            // Both calls get the same class filter; tmplshow also gets the user level value and
            // tmXnshow the user id.
            SF.tmplshow(this.Page, mGameType, mCono, mUserLevelPl, strClassid);

            SF.tmXnshow(this.Page, mGameType, mCono, mUserId, strClassid);
            
           
          
           

        }
        catch (OleDbException err)
        {
            Response.Write("<script>alert('提示信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + " ')</script>");
        }
        catch (Exception err)
        {
            Response.Write("<script>alert('错误信息！ " + HttpUtility.JavaScriptStringEncode(err.Message.ToString().Replace("'", " ").Replace("\r\n", " ")) + "')</script>");
        }





    }
}
