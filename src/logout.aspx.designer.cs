public partial class member_app_logout : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {

    protected System.Web.UI.WebControls.TextBox TxtUserId;

    protected System.Web.UI.WebControls.TextBox TxtPassword;

    protected System.Web.UI.WebControls.Label LabMessage;
}
