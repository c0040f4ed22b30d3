using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;

/// <summary>
/// The code-behind of Login.aspx: the compiled page ASP.login_aspx derives from it.
/// </summary>
public class LoginPage : System.Web.UI.Page
{
    protected Label LoginErrorDetails0;
    protected ValidationSummary ValidationSummary2;
    protected Login LoginForm;
    protected Label lblUserRegister0;
    protected Label ErrorMessage;
    protected DevExpress.Web.ASPxEditors.ASPxLabel ASPxLabel1;
    protected DevExpress.Web.ASPxPopupControl.ASPxPopupControl popupCompatibilityMode;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Mono's System.Web has no Control.ValidateRequestMode, which the compiled page sets; the
    /// site's web.config turns request validation off instead.
    /// </summary>
    public new System.Web.UI.ValidateRequestMode ValidateRequestMode { get; set; }

    /// <summary>
    /// Checks the user name and password against the forms credentials of web.config.
    /// </summary>
    protected void LoginForm_Authenticate(object sender, AuthenticateEventArgs e)
    {
        e.Authenticated = FormsAuthentication.Authenticate(LoginForm.UserName, LoginForm.Password);
    }

    protected void Login1_LoginError(object sender, EventArgs e)
    {
        LoginErrorDetails0.Text = string.Format("The user name \"{0}\" or its password does not match a user of this site.", HttpUtility.HtmlEncode(LoginForm.UserName));
    }

    /// <summary>
    /// The Login control has already issued the forms cookie and redirects on its own.
    /// </summary>
    protected void Login1_LoggedIn(object sender, EventArgs e)
    {
    }
}
