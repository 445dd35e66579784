/*
 * Renders one page of draw results for the chosen game type as rows of a server-side HTML table,
 * along with a page selector and a total-page count. Page_Load reads the page number from the
 * query string. On the first load only, it opens the shared connection around ImageShow and closes
 * it in a finally block. ImageShow resolves the group code from the query string or the session,
 * picks a view by GameType, and fills a DataSet with every matching row. It then cuts out the rows
 * for the current page by index, using PageRow times PageCol records per page, which is ten with
 * the defaults.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.UI.HtmlControls;

using System.Data.OleDb;
using System.Data;


public partial class member_WebOt_LT_result : System.Web.UI.Page
{
    /// <summary>
    /// PageRow times PageCol is the number of records per page, so changing either one changes both
    /// the page count and the row offsets in ImageShow.
    /// </summary>
    int PageRow=10;
    int PageCol=1;
    /// <summary>
    /// Created in Page_Load and opened only around the first-load call to ImageShow, whose data
    /// adapter reads through it.
    /// </summary>
    private OleDbConnection myConnection;
    /// <summary>
    /// One-based page number; Page_Load sets it, and ImageShow overwrites it with its own argument
    /// before computing offsets.
    /// </summary>
    private int NowPage;
    /// <summary>
    /// Background image paths indexed directly by each parsed ball value, so a stored value must
    /// fall between 0 and 48.
    /// </summary>
    private string[] imagesball;

    


    protected void Page_Load(object sender, EventArgs e)
	{
        string strGameType = Request.QueryString.Get("GameType");
        imagesball = new string[49];
        // Indexes 0 through 9 all point to the same image.
        imagesball[0] = "../imagesBall/r.gif";
        imagesball[1] = "../imagesBall/r.gif";
        imagesball[2] = "../imagesBall/r.gif";
        imagesball[3] = "../imagesBall/r.gif";
        imagesball[4] = "../imagesBall/r.gif";
        imagesball[5] = "../imagesBall/r.gif";
        imagesball[6] = "../imagesBall/r.gif";
        imagesball[7] = "../imagesBall/r.gif";
        imagesball[8] = "../imagesBall/r.gif";
        imagesball[9] = "../imagesBall/r.gif";
        // The connection string comes from application state; the connection is only opened later,
        // on first load.
        myConnection = new OleDbConnection(Application["MySqlConn"].ToString());
        // A missing Pageid means page 1; otherwise the text is parsed as an integer, and
        // non-numeric text throws here before any data access.
        if (Request.QueryString.Get("Pageid") == null)
        {
            NowPage = 1;
        }
        else
        {
            NowPage =int.Parse(Request.QueryString.Get("Pageid"));
        }
        // The table is built only on the first request; postbacks skip ImageShow, so the
        // dynamically added rows are not recreated then.
        if (!this.Page.IsPostBack)
        {



            myConnection.Open();
            // The finally block closes the connection even when ImageShow throws or ends the
            // response with a redirect.
            try
            {
                ImageShow(NowPage);
            }
            finally
            {
                myConnection.Close();
            }
           
        }

	}

    /// <summary>
    /// Builds the result table for page LNowPage. All rows are loaded, ordered by TmNo descending,
    /// and the page is sliced in memory, so page 1 holds the highest TmNo values.
    /// </summary>
    private void ImageShow(int LNowPage)
    {
        NowPage = LNowPage;
        OleDbDataAdapter a_adapt;
 
        string strCono = "";
        // A non-empty CoNo in the query string wins over the session value; with neither present,
        // the user is redirected to the logout page and nothing is rendered.
        if (!String.IsNullOrEmpty(Request.QueryString["CoNo"]))
        {
            strCono = Request.QueryString.Get("CoNo");
        }
        else
        {
            if (Session["CoNo"] == null)
            {
                Response.Redirect("../app/logout.aspx");
                return;
            }
            else
            {
                strCono = Session["CoNo"].ToString();
            }
        }

        string strGameType = Request.QueryString.Get("GameType");
       
        string strA_sql="";
        // Each game type reads the same columns from a different view; only TM, D3 and P3 set a
        // query.
        switch (strGameType)
        {
            case "TM":
                   strA_sql = "SELECT  UserId, TmNo,TmWinName, TmDate, TmZma, TmZmb, TmZmc,  ManageName, ManageDate,  TmZmSum, TmZmAXa,TmZmBXa,TmZmCXa   FROM v_tmNoKJ WHERE CONO = ? ORDER BY TmNo DESC ";
                break;
            case "D3": 
                   strA_sql = "SELECT  UserId, TmNo,TmWinName, TmDate, TmZma, TmZmb, TmZmc,  ManageName, ManageDate,  TmZmSum, TmZmAXa,TmZmBXa,TmZmCXa   FROM v_D3NoKJ WHERE CONO = ? ORDER BY TmNo DESC ";
                break;
            case "P3":
                   strA_sql = "SELECT  UserId, TmNo,TmWinName, TmDate, TmZma, TmZmb, TmZmc,  ManageName, ManageDate,  TmZmSum, TmZmAXa,TmZmBXa,TmZmCXa   FROM v_P3NoKJ WHERE CONO = ? ORDER BY TmNo DESC ";
                break;
        }




        a_adapt = new OleDbDataAdapter(strA_sql, myConnection);
        // The single positional ? is bound to the group code; OLE DB matches parameters by
        // position, not by name.
        a_adapt.SelectCommand.Parameters.AddWithValue("?", strCono);

        DataSet a_ds = new DataSet();

        a_adapt.Fill(a_ds, "TmNoKJ");

        // Integer ceiling division before widening to double. For example, 23 rows at 10 per page
        // give (23 + 9) / 10 = 3 pages, and zero rows give 0 pages.
        double A_totalSum = (a_ds.Tables["TmNoKJ"].Rows.Count + PageRow * PageCol - 1) / (PageRow * PageCol);

        // ImageShow is only called from Page_Load's first-load branch, so this holds there; the
        // dropdown gets one entry per page, from 1 to A_totalSum.
        if (!this.Page.IsPostBack)
        {
            this.DDPage.Items.Clear();

            for (int i = 0; i < A_totalSum; i++)
            {
                int j = i + 1;
                this.DDPage.Items.Add(j.ToString());

            }
            // The dropdown clamps a requested page beyond the last one to the last page; the table
            // rows below are still chosen from NowPage.
            if (LNowPage > A_totalSum)
            {
                this.DDPage.Value = A_totalSum.ToString();
            }
            else
            {

                this.DDPage.Value = LNowPage.ToString();
            }

        }

            HtmlTableRow tRow;
            HtmlTableCell tCell;

            
            for (int r = 0; r < PageRow; r++)
            {
                tRow = new HtmlTableRow();


              
                    for (int c = 0; c <  PageCol; c++)
                   {


                       // Zero-based index into the full result. For example, at 10 per page, page
                       // 2 with r = 3 and c = 0 gives 10 * 1 + 3 * 1 + 0 = 13.
                       int NumA = PageRow * PageCol * (NowPage - 1) + r * PageCol + c;
                       // Indexes past the last record, or negative ones from a page below 1,
                       // produce no cells, so such rows are later dropped by the Controls.Count
                       // check.
                       if (NumA < a_ds.Tables["TmNoKJ"].Rows.Count & NumA > -1)
                       {

                           DataRow dr = a_ds.Tables["TmNoKJ"].Rows[NumA];




                           //期数
                           tCell = new HtmlTableCell();
                           tCell.Attributes.Add("class", "ball_td");
                           tCell.InnerHtml = "<P align=\"center\">" + dr["TmWinName"].ToString() + "</P>";
                           tRow.Controls.Add(tCell);

                           //日期
                           tCell = new HtmlTableCell();
                           tCell.Attributes.Add("class", "ball_td");
                           // The date column is parsed from its string form with the server
                           // culture, then shown as a two-digit year, month and day.
                           tCell.InnerHtml = "<P align=\"center\">" + DateTime.Parse(dr["Tmdate"].ToString()).ToString("yy-MM-dd") + "</P>";
                           tRow.Controls.Add(tCell);


                           //特别号
                           tCell = new HtmlTableCell();
                           tCell.Attributes.Add("class", "Td_TmBallfont");
                           // The ball value is parsed as an integer and used as the imagesball
                           // index, so it must be numeric and within the array; the same holds for
                           // the next two balls.
                           tCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZma"].ToString())]);
                           tCell.InnerHtml = "<font class=\"ballfont\">" + dr["TmZma"].ToString() + "</font>";
                           tRow.Controls.Add(tCell);


                           //第一球
                           tCell = new HtmlTableCell();
                           tCell.Attributes.Add("class", "Td_TmBallfont");
                           tCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZmb"].ToString())]);
                           tCell.InnerHtml = "<font class=\"ballfont\">" + dr["TmZmb"].ToString() + "</font>";
                           tRow.Controls.Add(tCell);


                           //第二球
                           tCell = new HtmlTableCell();
                           tCell.Attributes.Add("class", "Td_TmBallfont");
                           tCell.Attributes.Add("background", imagesball[int.Parse(dr["TmZmc"].ToString())]);
                           tCell.InnerHtml = "<font class=\"ballfont\">" + dr["TmZmc"].ToString() + "</font>";
                           tRow.Controls.Add(tCell);


                           //总和  TmZmSum


                          tCell = new HtmlTableCell();
                          // The sum cell gets no class attribute, unlike the other cells in the
                          // row.
                          tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#000000\">" + dr["TmZmSum"].ToString() + "</FONT></P>";
                          tRow.Controls.Add(tCell);

                           //特码
                            tCell = new HtmlTableCell();
                           tCell.Attributes.Add("class", "td_list_cen");
                           // This mapping is repeated for TmZmBXa and TmZmCXa: the codes dr, sa
                           // and he each become the label shown, and any other value gives an
                           // empty centred cell.
                           switch (dr["TmZmAXa"].ToString())
                           {
                               case "dr":
                                   tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>"; 
                                   break;
                               case "sa":
                                   tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>";
                                   break;
                               case "he":
                                     tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>";
                                   break;
                               default:
                                      tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>";
                                   break;
                           }
                           tRow.Controls.Add(tCell);

                           //总和   TmZmBXa


                           tCell = new HtmlTableCell();
                           tCell.Attributes.Add("class", "td_list_cen");
                           switch (dr["TmZmBXa"].ToString())
                           {
                               case "dr":
                                   tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>";
                                   break;
                               case "sa":
                                   tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>";
                                   break;
                               case "he":
                                     tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>";
                                   break;
                               default:
                                     tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>";
                                   break;
                           }
                           tRow.Controls.Add(tCell);

                           //总和   TmZmCXa

                           tCell = new HtmlTableCell();
                           tCell.Attributes.Add("class", "td_list_cen");
                           switch (dr["TmZmCXa"].ToString())
                           {
                               case "dr":
                                   tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#009024\">单</FONT></P>";
                                   break;
                               case "sa":
                                   tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">双</FONT></P>";
                                   break;
                               case "he":
                                     tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\">和</FONT></P>";
                                   break;
                               default:
                                     tCell.InnerHtml = "<P align=\"center\"><FONT color=\"#2400fc\"></FONT></P>";
                                   break;
                           }
                           tRow.Controls.Add(tCell);









                    }
                }
                    tRow.Attributes.Add("class", "tr_list_cen");

                    // Rows without cells are not added, so the last page can show fewer than
                    // PageRow rows, and a page beyond the data shows none.
                    if (tRow.Controls.Count > 0)
                    {
                        this.TableA.Rows.Add(tRow);
                    }

            }
        
        // Shows the total page count computed from the full row count.
        this.ContSumPage.Text=A_totalSum.ToString();
            



    }
}
