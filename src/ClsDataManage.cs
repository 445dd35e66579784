using System;
using System.Collections;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.OleDb;

/// <summary>
/// 前台数据管理: the session, odds and limits that the member pages show, and the checks and
/// writing of a wager submit. The display methods and checks use the page's open connection
/// (SetMyConnection).
/// </summary>
public class ClsDataManage
{
    private OleDbConnection myConnection;

    /// <summary>
    /// A class's limits and the member's total staked in it in the open draw (TmClassDc); the
    /// parameters are the member, the game and the company, and a condition on the class follows.
    /// </summary>
    private const string mClassLimitSql =
        "SELECT c.tmClassId, c.TmClassDd, c.TmClassDz, c.TmClassDx," +
        " (SELECT IFNULL(SUM(w.WagerMoney), 0) FROM tmwager w JOIN v_opendraw o ON o.GameType = w.GameType AND o.CoNo = w.CoNo AND o.TmWinName = w.TmWinName" +
        " WHERE w.GameType = c.GameType AND w.CoNo = c.cono AND w.tmClassId = c.tmClassId AND w.UserId = ?) AS TmClassDc" +
        " FROM tmclass c WHERE c.GameType = ? AND c.cono = ? AND ";

    /// <summary>
    /// The callers hand in the site's time zone; nothing here depends on it (a submit's time
    /// comes with the submit).
    /// </summary>
    public ClsDataManage(string vTimeZone)
    {
    }

    public OleDbConnection SetMyConnection
    {
        set { myConnection = value; }
    }

    /// <summary>
    /// The types of a game: v_tmtype, v_d3type or v_p3type.
    /// </summary>
    private static string TypeView(string vGameType)
    {
        switch (vGameType)
        {
            case "TM": return "v_tmtype";
            case "D3": return "v_d3type";
            case "P3": return "v_p3type";
            default: throw new Exception("未知的游戏类别！");
        }
    }

    private static void Alert(Page vPage, string vMessage)
    {
        vPage.Response.Write("<script>alert('提示信息！ " + vMessage + " ')</script>");
    }

    private OleDbCommand Command(string vSql, params object[] vValues)
    {
        OleDbCommand myCommand = new OleDbCommand(vSql, myConnection);
        foreach (object mValue in vValues)
        {
            myCommand.Parameters.AddWithValue("?", mValue);
        }
        return myCommand;
    }

    /// <summary>
    /// 读取页面 Session: the member, the game's open draw and its level, as sign-in and
    /// ClsPlayStop left them.
    /// </summary>
    public void Get_Page_Session(Page vPage, string vGameType,
        ref string vWinno, ref string vWindate, ref string vCono, ref string vCoName, ref string vUserId,
        ref string vMoneyName, ref string vUserXynd, ref string vUserXyndyy, ref string vClientIP_User,
        ref string vUserLevel, ref string vUserLevelPl, ref string vOtMessage, ref string vPlayStop, ref string vtmtypeStop,
        ref string vPercentNumD, ref string vPercentNumC, ref string vPercentNumB, ref string vPercentNumA)
    {
        System.Web.SessionState.HttpSessionState mSession = vPage.Session;
        vWinno = Convert.ToString(mSession[vGameType + "winno"]);
        vWindate = Convert.ToString(mSession[vGameType + "windate"]);
        vCono = Convert.ToString(mSession["CoNo"]);
        vCoName = Convert.ToString(mSession["coName"]);
        vUserId = Convert.ToString(mSession["UserId"]);
        vMoneyName = Convert.ToString(mSession["MoneyName"]);
        vUserXynd = Convert.ToString(mSession["UserTmXynd"]);
        vUserXyndyy = Convert.ToString(mSession["UserTmXyndyy"]);
        vClientIP_User = Convert.ToString(mSession["ClientIP_User"]);
        vUserLevel = Convert.ToString(mSession["User" + vGameType + "Level"]);
        vUserLevelPl = Convert.ToString(mSession[vGameType + "UserLevelPl"]);
        vOtMessage = Convert.ToString(mSession["OtMessage"]);
        vPlayStop = Convert.ToString(mSession[vGameType + "Stop"]);
        vtmtypeStop = Convert.ToString(mSession[vGameType + "tmtypeStop"]);
        vPercentNumD = Convert.ToString(mSession[vGameType + "PercentNumD"]);
        vPercentNumC = Convert.ToString(mSession[vGameType + "PercentNumC"]);
        vPercentNumB = Convert.ToString(mSession[vGameType + "PercentNumB"]);
        vPercentNumA = Convert.ToString(mSession[vGameType + "PercentNumA"]);
    }

    /// <summary>
    /// 赔率显示: the odds of the member's level on each type's link Label{caption}, or 封 when
    /// the type is closed.
    /// </summary>
    public void tmplshow(Page vPage, string vGameType, string vCono, string vUserLevelPl, string vWhere)
    {
        OleDbCommand myCommand = Command("SELECT TmTypeId, TmTypeCaption, tmClassId, " + vUserLevelPl +
            " FROM " + TypeView(vGameType) + " WHERE " + vWhere + " AND cono = ? ORDER BY TmTypeId", vCono);
        OleDbDataReader myReader = myCommand.ExecuteReader();
        while (myReader.Read())
        {
            HyperLink linkx = (HyperLink)vPage.FindControl("Label" + myReader["TmTypeCaption"].ToString());
            if (myReader["TmTypeStop"].ToString() == "1")
            {
                linkx.Text = "封";
                linkx.Attributes.Add("class", "Show_PlStop");
            }
            else
            {
                linkx.Text = Convert.ToDecimal(myReader["TmTypePl"]).ToString("0.###");
                linkx.Target = "weldanex_mem_order";
                linkx.NavigateUrl = "FT_order.aspx?TmClassId=" + myReader["tmClassId"].ToString() +
                                    "&TmTypeId=" + myReader["TmTypeId"].ToString();
            }
        }
        myReader.Close();
    }

    /// <summary>
    /// 限额显示: for each class of the condition, its minimum and maximum per wager and maximum per
    /// draw (LabDd, LabDz, LabDx{classid}) and what the member has staked in it this draw (LabDc).
    /// </summary>
    public void tmXnshow(Page vPage, string vGameType, string vCono, string vUserId, string vWhere)
    {
        OleDbDataReader myReader = Command(mClassLimitSql + vWhere, vUserId, vGameType, vCono).ExecuteReader();
        while (myReader.Read())
        {
            string mClassId = myReader["tmClassId"].ToString();
            ((Label)vPage.FindControl("LabDd" + mClassId)).Text = myReader["TmClassDd"].ToString();
            ((Label)vPage.FindControl("LabDz" + mClassId)).Text = myReader["TmClassDz"].ToString();
            ((Label)vPage.FindControl("LabDx" + mClassId)).Text = myReader["TmClassDx"].ToString();
            ((Label)vPage.FindControl("LabDc" + mClassId)).Text = myReader["TmClassDc"].ToString();
        }
        myReader.Close();
    }

    /// <summary>
    /// 分解下注: WagerTxt is "classid,caption,amount;" repeated; a type named twice is one wager
    /// of the summed amount. Gives the wagers "classid,caption,amount;" (vContent), the total of
    /// each class "classid,total;" (vClassTotals), the types "classid,caption;" (vItems), the sum
    /// (vTotal), and in step the keys "classid,caption" (vLists[0]) and amounts (vLists[1]).
    /// </summary>
    public void WagerSplit(string vWagerTxt, string vtmtypeStop, ref string vContent, ref string vClassTotals,
        ref string vItems, ref long vTotal, ref ArrayList[] vLists)
    {
        ArrayList mKeys = new ArrayList();
        ArrayList mAmounts = new ArrayList();
        ArrayList mClasses = new ArrayList();
        ArrayList mClassSums = new ArrayList();
        foreach (string mWager in (vWagerTxt ?? "").Split(';'))
        {
            if (mWager.Trim() == "")
            {
                continue;
            }
            string[] mPart = mWager.Split(',');
            long mAmount;
            if (mPart.Length != 3 || mPart[0].Trim() == "" || mPart[1].Trim() == "")
            {
                throw new Exception("下注资料格式错误！");
            }
            if (!long.TryParse(mPart[2].Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out mAmount) || mAmount <= 0)
            {
                throw new Exception("下注金额必须是大于0的整数！");
            }
            AddTo(mKeys, mAmounts, mPart[0].Trim() + "," + mPart[1].Trim(), mAmount);
            AddTo(mClasses, mClassSums, mPart[0].Trim(), mAmount);
        }
        if (mKeys.Count == 0)
        {
            throw new Exception("请输入下注金额！");
        }

        vContent = "";
        vItems = "";
        vClassTotals = "";
        vTotal = 0;
        for (int i = 0; i < mKeys.Count; i++)
        {
            vContent += mKeys[i] + "," + mAmounts[i] + ";";
            vItems += mKeys[i] + ";";
            vTotal += (long)mAmounts[i];
        }
        for (int i = 0; i < mClasses.Count; i++)
        {
            vClassTotals += mClasses[i] + "," + mClassSums[i] + ";";
        }
        vLists[0] = mKeys;
        vLists[1] = mAmounts;
    }

    private static void AddTo(ArrayList vKeys, ArrayList vAmounts, string vKey, long vAmount)
    {
        int i = vKeys.IndexOf(vKey);
        if (i < 0)
        {
            vKeys.Add(vKey);
            vAmounts.Add(vAmount);
        }
        else
        {
            vAmounts[i] = (long)vAmounts[i] + vAmount;
        }
    }

    /// <summary>
    /// 检查玩法: each wager's class is not stopped (vtmtypeStop, "classid," repeated), its type
    /// exists and is open, and its amount lies within the class's minimum and maximum per wager.
    /// </summary>
    public bool DataCheck(Page vPage, string vGameType, string vCono, string vUserId, string vtmtypeStop, string vContent)
    {
        foreach (string mWager in vContent.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] mPart = mWager.Split(',');
            long mAmount = long.Parse(mPart[2]);
            if (("," + vtmtypeStop).Contains("," + mPart[0] + ","))
            {
                Alert(vPage, "此玩法已停止下注！");
                return false;
            }
            OleDbDataReader myReader = Command("SELECT t.TmTypeStop, c.TmClassDd, c.TmClassDz FROM " + TypeView(vGameType) + " t" +
                " JOIN tmclass c ON c.GameType = t.GameType AND c.cono = t.cono AND c.tmClassId = t.tmClassId" +
                " WHERE t.cono = ? AND t.tmClassId = ? AND t.TmTypeCaption = ?", vCono, mPart[0], mPart[1]).ExecuteReader();
            string mError = "";
            if (!myReader.Read())
            {
                mError = "下注号码不存在！";
            }
            else if (myReader["TmTypeStop"].ToString() == "1")
            {
                mError = "号码已封盘，不能下注！";
            }
            else if (mAmount < Convert.ToInt64(myReader["TmClassDd"]))
            {
                mError = "单注金额不能低于 " + myReader["TmClassDd"] + "！";
            }
            else if (mAmount > Convert.ToInt64(myReader["TmClassDz"]))
            {
                mError = "单注金额不能超过 " + myReader["TmClassDz"] + "！";
            }
            myReader.Close();
            if (mError != "")
            {
                Alert(vPage, mError);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 检查单期限额: what the member has staked in each class this draw, plus this submit, stays
    /// within the class's maximum per member per draw.
    /// </summary>
    public bool DataClassCheck(Page vPage, string vGameType, string vCono, string vUserId, string vClassTotals)
    {
        foreach (string mClass in vClassTotals.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] mPart = mClass.Split(',');
            OleDbDataReader myReader = Command(mClassLimitSql + "c.tmClassId = ?", vUserId, vGameType, vCono, mPart[0]).ExecuteReader();
            string mError = "";
            if (!myReader.Read())
            {
                mError = "玩法不存在！";
            }
            else if (Convert.ToInt64(myReader["TmClassDc"]) + long.Parse(mPart[1]) > Convert.ToInt64(myReader["TmClassDx"]))
            {
                mError = "本期下注总额不能超过 " + myReader["TmClassDx"] + "！";
            }
            myReader.Close();
            if (mError != "")
            {
                Alert(vPage, mError);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 检查信用余额: the submit's total is within the member's credit left.
    /// </summary>
    public bool DataSumCheck(Page vPage, string vCono, string vUserId, double vTotal)
    {
        object mXyndyy = Command("SELECT Xyndyy FROM member WHERE UserId = ? AND CoNo = ?", vUserId, vCono).ExecuteScalar();
        if (mXyndyy == null || mXyndyy == DBNull.Value || vTotal > Convert.ToDouble(mXyndyy))
        {
            Alert(vPage, "下注金额超过信用余额！");
            return false;
        }
        return true;
    }

    /// <summary>
    /// 写入注单: refuses a submit within vChipSpeed seconds of the member's last one; else, in one
    /// transaction, writes a wager for each entry of vLists with the odds of the member's level
    /// now and lowers the member's credit left by the total. The session then holds the new
    /// credit figures (UserTmXynd, UserTmXyndyy). vSysNowDt starts with "yyyy-MM-dd HH:mm:ss".
    /// </summary>
    public bool DataButton(Page vPage, string vGameType, string vChipSpeed, string vTimeZone, string vCono, string vUserId,
        string vItems, string vWinno, string vClientIP_User, string vUserLevel, string vUserLevelPl,
        string vPercentNumD, string vPercentNumC, string vPercentNumB, string vPercentNumA,
        int vRandomNo, string vSysNowDt, ArrayList[] vLists, OleDbTransaction vTrans)
    {
        DateTime mNow = DateTime.ParseExact(vSysNowDt.Substring(0, 19), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        int mChipSpeed = int.Parse(vChipSpeed);
        object mLast = Command("SELECT MAX(WagerTime) FROM tmwager WHERE UserId = ? AND CoNo = ?", vUserId, vCono).ExecuteScalar();
        if (mLast != null && mLast != DBNull.Value && mNow < Convert.ToDateTime(mLast).AddSeconds(mChipSpeed))
        {
            Alert(vPage, "请勿连续提交，请 " + mChipSpeed + " 秒后再下注！");
            return false;
        }

        long mTotal = 0;
        string mXynd, mXyndyy;
        vTrans = myConnection.BeginTransaction();
        try
        {
            for (int i = 0; i < vLists[0].Count; i++)
            {
                string[] mKey = vLists[0][i].ToString().Split(',');
                mTotal += (long)vLists[1][i];
                OleDbCommand myCommand = Command("INSERT INTO tmwager (GameType, CoNo, UserId, TmWinName, tmClassId, TmTypeId, TmTypeCaption," +
                    " WagerMoney, WagerPl, UserLevel, PercentNumA, PercentNumB, PercentNumC, PercentNumD, ClientIP, WagerTime)" +
                    " SELECT ?, ?, ?, ?, tmClassId, TmTypeId, TmTypeCaption, ?, TmTypePl" + vUserLevel + ", ?, ?, ?, ?, ?, ?, ?" +
                    " FROM " + TypeView(vGameType) + " WHERE cono = ? AND tmClassId = ? AND TmTypeCaption = ?",
                    vGameType, vCono, vUserId, vWinno, vLists[1][i], vUserLevel,
                    vPercentNumA, vPercentNumB, vPercentNumC, vPercentNumD, vClientIP_User, mNow, vCono, mKey[0], mKey[1]);
                myCommand.Transaction = vTrans;
                myCommand.ExecuteNonQuery();
            }
            OleDbCommand myUpdate = Command("UPDATE member SET Xyndyy = Xyndyy - ? WHERE UserId = ? AND CoNo = ?", mTotal, vUserId, vCono);
            myUpdate.Transaction = vTrans;
            myUpdate.ExecuteNonQuery();
            OleDbCommand mySelect = Command("SELECT Xynd, Xyndyy FROM member WHERE UserId = ? AND CoNo = ?", vUserId, vCono);
            mySelect.Transaction = vTrans;
            OleDbDataReader myReader = mySelect.ExecuteReader();
            myReader.Read();
            mXynd = myReader["Xynd"].ToString();
            mXyndyy = myReader["Xyndyy"].ToString();
            myReader.Close();
            vTrans.Commit();
        }
        catch
        {
            vTrans.Rollback();
            throw;
        }
        vPage.Session["UserTmXynd"] = mXynd;
        vPage.Session["UserTmXyndyy"] = mXyndyy;
        return true;
    }
}
