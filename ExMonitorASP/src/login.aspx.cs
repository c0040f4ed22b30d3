/*
 * Builds the sign-in page's whole control tree in code and serves it as an HTTP handler.
 * FrameworkInitialize calls __BuildControlTree, which adds the doctype literal, the head, the body
 * start, the server form and a closing script to the page in document order. Each builder method
 * creates one control, sets its properties, gets its children from further builders, adds them
 * through IParserAccessor, reports the control to an optional tracing helper and returns it to its
 * caller. The Login control's layout is a template whose builder runs when that control
 * instantiates it, and its Authenticate, LoggedIn and LoginError events go to handlers on the
 * LoginPage base type. Static fields hold the file dependency list and the tracing method for all
 * instances; the constructor fills the list before FrameworkInitialize reads it.
 */
using System.Web.Caching;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace ASP
{
/// <summary>
/// The page derives from LoginPage, which declares the fields these builders assign (LoginForm,
/// ErrorMessage, form1 and others) and the three Login event handlers. The builders reach all of
/// these through this. Page already handles requests, so listing IHttpHandler here adds the
/// interface to this type's declaration without adding any new members.
/// </summary>
[System.Runtime.CompilerServices.CompilerGlobalScope()]
public class login_aspx : global::LoginPage, System.Web.IHttpHandler
{
    /// <summary>
    /// Static, so one flag covers every instance in the AppDomain. It becomes true only after
    /// __fileDependencies has been written, and it is never reset.
    /// </summary>
    static bool __initialized;
    /// <summary>
    /// Holds whatever GetWrappedFileDependencies returned for the two paths. The type only stores
    /// it in the constructor and hands it back to AddWrappedFileDependencies, so object is enough
    /// and it is never inspected here.
    /// </summary>
    static object __fileDependencies;
    /// <summary>
    /// DebuggerNonUserCode makes debuggers that use Just My Code step over the constructor and the
    /// builders that carry the same attribute.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public login_aspx()
    {
        // This is assigned on every construction, before anything else. Resolution of "~" URLs on
        // this page's controls depends on knowing the page's own virtual path.
        this.AppRelativeVirtualPath = "~/Login.aspx";
        // The dependency list is built only for the first instance and kept in static fields for
        // all later instances of this page type. The flag is not locked, so two first requests at
        // once may both build it. Each would build the same list.
        if ((__initialized == false))
        {
            // The array has exactly two slots, filled below by index. Adding a third path without
            // enlarging it would throw IndexOutOfRangeException on the first request.
            string[] dependencies = new string[2];
            dependencies[0] = "~/Login.aspx";
            dependencies[1] = "~/Login.aspx.cs";
            // These two paths must name this page's markup and code file. FrameworkInitialize
            // registers them so changes to either file affect this page.
            __fileDependencies = this.GetWrappedFileDependencies(dependencies);
            // The flag is set only after the assignment above. If GetWrappedFileDependencies
            // throws, the flag stays false and the next construction tries again instead of
            // leaving a null list marked as built.
            __initialized = true;
        }
        // ScriptTimeout is in seconds, so 30000000 allows about 347 days (30000000 / 86400) per
        // request. The value is set on every construction, not just the first.
        this.Server.ScriptTimeout = 30000000;
    }
    /// <summary>
    /// Every builder below follows one shape. It creates the control, sets its properties, builds
    /// and attaches any children, passes a parser-state array to the tracing wrapper, and returns
    /// the control so its parent can attach it.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control2()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This literal opens the html element. Its closing tag is written only by the final script
        // literal, so the two must stay paired for the document to be well formed.
        __ctrl = new System.Web.UI.LiteralControl("\r\n\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
        // Slot 0 holds the control. Slots 2 to 4 hold the parser values passed through unchanged.
        // Slot 1 stays null. The same layout is used in every builder below.
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 445;
        __parserState[3] = 174;
        // Slot 4 is true in every builder that returns a LiteralControl and false in every other
        // builder, including the one that builds the FailureText Literal web control.
        __parserState[4] = true;
        // The report comes after all properties are set, so the helper sees the finished control.
        // When no helper was found, this is a single null test and returns at once.
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    /// <summary>
    /// Provides a null safe method to load an internal PageInspector trace processing helper type.
    /// </summary>
    /// <param name="helperName">
    /// The name of the helper to retrieve.
    /// </param>
    /// <returns>
    /// The <see cref="System.Reflection.MethodInfo" /> instance if successful; otherwise <c>null</c>.
    /// </returns>
    /// <remarks>
    /// If the helper type is not loaded, an attempt is made to load the helper assembly into the default (executing) AppDomain.
    /// </remarks>
    private static System.Reflection.MethodInfo __PageInspector_LoadHelper(string helperName)
    {
        // throwOnError is false, so a missing assembly or type yields null instead of an
        // exception. All trace calls then do nothing.
        var traceHelperType = Type.GetType("Microsoft.VisualStudio.Web.PageInspector.Runtime.WebForms.TraceHelpers, Microsoft.VisualStudio.Web.PageInspector.Tracing, Version=14.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", false, false);
        // The type name must match exactly: the two false arguments are throwOnError and
        // ignoreCase. Any change to the name or assembly string makes this return null, and
        // tracing turns off silently.
        if ((traceHelperType != null))
        {
            // GetMethod returns null when no public method has this name. SetTraceData checks for
            // that null before use.
            return traceHelperType.GetMethod(helperName);
        }
        // Callers treat a null here as "tracing off". The static field stores it once, and every
        // later SetTraceData call skips the invoke.
        return null;
    }
    /// <summary>
    /// This is resolved once per type. If the helper is absent at that point, tracing stays off for
    /// the life of the AppDomain.
    /// </summary>
    static System.Reflection.MethodInfo __PageInspector_SetTraceDataMethod = __PageInspector_LoadHelper("SetTraceData");
    /// <summary>
    /// Provides a null safe wrapper method to issue traceData events.
    /// </summary>
    /// <param name="parameters">
    /// Array of the control instance and a control specific object.
    /// </param>
    private void __PageInspector_SetTraceData(object[] parameters)
    {
        // This test runs once per built control on every request. A page without the helper pays
        // only a static field read for each control.
        if ((__PageInspector_SetTraceDataMethod != null))
        {
            // The target is null because the helper is invoked as a static method. The array is
            // passed as its argument list, so its length and slot order must match the helper's
            // signature.
            __PageInspector_SetTraceDataMethod.Invoke(null, parameters);
        }
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control5()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This text becomes the browser title. It is the only child of the HtmlTitle built in the
        // next method, added there through AddParsedSubObject.
        __ctrl = new System.Web.UI.LiteralControl("WebWatchBot Online");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 653;
        __parserState[3] = 18;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.HtmlControls.HtmlTitle __BuildControl__control4()
    {
        System.Web.UI.HtmlControls.HtmlTitle __ctrl;
        // The title has no ID, so code finds it through its place under the HtmlHead and not by
        // name.
        __ctrl = new System.Web.UI.HtmlControls.HtmlTitle();
        System.Web.UI.LiteralControl __ctrl1;
        __ctrl1 = this.__BuildControl__control5();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        // The literal text becomes the title's child, so the rendered title is that text.
        __parser.AddParsedSubObject(__ctrl1);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 646;
        __parserState[3] = 33;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control6()
    {
        System.Web.UI.LiteralControl __ctrl;
        // The TD rule in this inline block applies to every table cell on the page, including the
        // cells inside the Login template. A later or more specific rule that sets font on those
        // cells takes precedence.
        __ctrl = new System.Web.UI.LiteralControl("\r\n    <style type=\"text/css\">\r\nTD\r\n{\r\n\tfont-family: MS Sans Serif;\r\n\tfont-size: 9pt;\r\n}\r\n    </style>\r\n\t\t");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 679;
        __parserState[3] = 105;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.HtmlControls.HtmlLink __BuildControl__control7()
    {
        System.Web.UI.HtmlControls.HtmlLink __ctrl;
        // The href goes through the Href property so the "~" can be resolved. type and rel go
        // through IAttributeAccessor, so they are written out as given.
        __ctrl = new System.Web.UI.HtmlControls.HtmlLink();
        // The "~" is resolved against the application root when rendered. The link keeps working
        // however deep the page's URL is.
        __ctrl.Href = "~/styles/default.css";
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("type", "text/css");
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("rel", "stylesheet");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 784;
        __parserState[3] = 67;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.HtmlControls.HtmlHead __BuildControl__control3()
    {
        System.Web.UI.HtmlControls.HtmlHead __ctrl;
        // The head is built in a fixed order: title first, then the inline style block, then the
        // stylesheet link. The link comes after the inline style, so its rules win on equal
        // specificity.
        __ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
        System.Web.UI.HtmlControls.HtmlTitle __ctrl1;
        __ctrl1 = this.__BuildControl__control4();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        // AddParsedSubObject appends, so the three calls here set the child order inside the head.
        // Title, style block and link render in exactly this order.
        __parser.AddParsedSubObject(__ctrl1);
        System.Web.UI.LiteralControl __ctrl2;
        __ctrl2 = this.__BuildControl__control6();
        __parser.AddParsedSubObject(__ctrl2);
        System.Web.UI.HtmlControls.HtmlLink __ctrl3;
        __ctrl3 = this.__BuildControl__control7();
        __parser.AddParsedSubObject(__ctrl3);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 619;
        __parserState[3] = 241;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control8()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This opens the body. The matching close tag is in the final script literal, so the body
        // spans the form and the script after it.
        __ctrl = new System.Web.UI.LiteralControl("\r\n<body bgcolor=\"Silver\">\r\n    ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 860;
        __parserState[3] = 31;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control9()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This literal opens the outer layout table and the banner row and leaves a td open.
        // Everything up to __BuildControl__control45 renders inside that cell, which closes both
        // tables. The img src is relative and is not rewritten on the server, so the browser
        // resolves it against the page URL, unlike the "~" link in the head.
        __ctrl = new System.Web.UI.LiteralControl("\r\n    <div>\r\n    <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\">\r\n        <tr height=\"30\"><td>&nbsp;</td></tr>\r\n        <tr>\r\n            <td align=\"center\" bgcolor=\"#e8e8e8\" valign=\"middle\">\r\n                <table bgcolor=\"#e8e8e8\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\">\r\n                    <tr>\r\n                        <td bgcolor=\"#e8e8e8\" valign=\"middle\" align=\"center\">\r\n                            <img src=\"images/login_banner.jpg\" />\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td bgcolor=\"e8e8e8\"valign=\"middle\" align=\"center\">\r\n                            ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 923;
        __parserState[3] = 673;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.Label __BuildControlLoginErrorDetails0()
    {
        System.Web.UI.WebControls.Label __ctrl;
        // This label sits above the validation summary in the open cell. Its Text is never set
        // here, so it renders empty until code on the page writes a message into
        // LoginErrorDetails0.
        __ctrl = new System.Web.UI.WebControls.Label();
        // The field is assigned before the other properties are set, so code-behind can reach the
        // label through LoginErrorDetails0.
        this.LoginErrorDetails0 = __ctrl;
        // This call passes this while the other builders pass this.Page. At page level both are
        // the same object, so the skin lookup is the same.
        __ctrl.ApplyStyleSheetSkin(this);
        __ctrl.ID = "LoginErrorDetails0";
        __ctrl.ForeColor = System.Drawing.Color.Red;
        // The tooltip is fixed at build time. Only the Text changes at run time.
        __ctrl.ToolTip = "Login Error Details";
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 1596;
        __parserState[3] = 142;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control10()
    {
        System.Web.UI.LiteralControl __ctrl;
        // Whitespace between server controls is kept as its own LiteralControl, so the rendered
        // markup keeps the line breaks and indentation of the page source.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                            ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 1738;
        __parserState[3] = 30;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.ValidationSummary __BuildControlValidationSummary2()
    {
        System.Web.UI.WebControls.ValidationSummary __ctrl;
        __ctrl = new System.Web.UI.WebControls.ValidationSummary();
        // The page field is set before the ID and group, so the summary is reachable from code as
        // soon as this builder returns.
        this.ValidationSummary2 = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this);
        __ctrl.ID = "ValidationSummary2";
        // Validators and buttons only report to a summary whose ValidationGroup string is exactly
        // the same.
        __ctrl.ValidationGroup = "Login";
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 1768;
        __parserState[3] = 126;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control11()
    {
        System.Web.UI.LiteralControl __ctrl;
        // A line break separating the validation summary from the Login box below it.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                            <br />\r\n                            ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 1894;
        __parserState[3] = 66;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControl__control12(System.Web.UI.Control __ctrl)
    {
        // The Login control calls this method, through the CompiledTemplateBuilder set in
        // __BuildControlLoginForm, each time it instantiates LayoutTemplate. __ctrl is the
        // container that control supplies. The children are appended in document order: user name
        // row, password row, remember-me row, failure text, button, then the two links. None of
        // them is stored in a page field, so code reaches them by ID within the Login control.
        System.Web.UI.LiteralControl __ctrl1;
        __ctrl1 = this.__BuildControl__control13();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        System.Web.UI.WebControls.Label __ctrl2;
        __ctrl2 = this.__BuildControl__control14();
        __parser.AddParsedSubObject(__ctrl2);
        System.Web.UI.LiteralControl __ctrl3;
        __ctrl3 = this.__BuildControl__control16();
        __parser.AddParsedSubObject(__ctrl3);
        System.Web.UI.WebControls.TextBox __ctrl4;
        __ctrl4 = this.__BuildControl__control17();
        // The user name box comes right after the label and spacing literal and right before its
        // validator, so the validator's asterisk renders beside the box.
        __parser.AddParsedSubObject(__ctrl4);
        System.Web.UI.LiteralControl __ctrl5;
        __ctrl5 = this.__BuildControl__control18();
        __parser.AddParsedSubObject(__ctrl5);
        System.Web.UI.WebControls.RequiredFieldValidator __ctrl6;
        __ctrl6 = this.__BuildControl__control19();
        __parser.AddParsedSubObject(__ctrl6);
        System.Web.UI.LiteralControl __ctrl7;
        __ctrl7 = this.__BuildControl__control21();
        __parser.AddParsedSubObject(__ctrl7);
        System.Web.UI.WebControls.Label __ctrl8;
        __ctrl8 = this.__BuildControl__control22();
        __parser.AddParsedSubObject(__ctrl8);
        System.Web.UI.LiteralControl __ctrl9;
        __ctrl9 = this.__BuildControl__control24();
        __parser.AddParsedSubObject(__ctrl9);
        System.Web.UI.WebControls.TextBox __ctrl10;
        __ctrl10 = this.__BuildControl__control25();
        __parser.AddParsedSubObject(__ctrl10);
        System.Web.UI.LiteralControl __ctrl11;
        __ctrl11 = this.__BuildControl__control26();
        __parser.AddParsedSubObject(__ctrl11);
        System.Web.UI.WebControls.RequiredFieldValidator __ctrl12;
        __ctrl12 = this.__BuildControl__control27();
        // The password validator follows the password box, mirroring the user name row.
        __parser.AddParsedSubObject(__ctrl12);
        System.Web.UI.LiteralControl __ctrl13;
        __ctrl13 = this.__BuildControl__control29();
        __parser.AddParsedSubObject(__ctrl13);
        System.Web.UI.WebControls.CheckBox __ctrl14;
        __ctrl14 = this.__BuildControl__control30();
        __parser.AddParsedSubObject(__ctrl14);
        System.Web.UI.LiteralControl __ctrl15;
        __ctrl15 = this.__BuildControl__control31();
        __parser.AddParsedSubObject(__ctrl15);
        System.Web.UI.WebControls.Literal __ctrl16;
        __ctrl16 = this.__BuildControl__control32();
        __parser.AddParsedSubObject(__ctrl16);
        System.Web.UI.LiteralControl __ctrl17;
        __ctrl17 = this.__BuildControl__control33();
        __parser.AddParsedSubObject(__ctrl17);
        System.Web.UI.WebControls.Button __ctrl18;
        __ctrl18 = this.__BuildControl__control34();
        // The button is added inside the template so its click command travels up to the enclosing
        // Login control, which acts on its CommandName.
        __parser.AddParsedSubObject(__ctrl18);
        System.Web.UI.LiteralControl __ctrl19;
        __ctrl19 = this.__BuildControl__control35();
        __parser.AddParsedSubObject(__ctrl19);
        System.Web.UI.WebControls.HyperLink __ctrl20;
        __ctrl20 = this.__BuildControl__control36();
        __parser.AddParsedSubObject(__ctrl20);
        System.Web.UI.LiteralControl __ctrl21;
        __ctrl21 = this.__BuildControl__control38();
        __parser.AddParsedSubObject(__ctrl21);
        System.Web.UI.WebControls.HyperLink __ctrl22;
        __ctrl22 = this.__BuildControl__control39();
        __parser.AddParsedSubObject(__ctrl22);
        System.Web.UI.LiteralControl __ctrl23;
        __ctrl23 = this.__BuildControl__control41();
        // The last literal closes the template's tables. Adding anything after it would render
        // outside the inner layout.
        __parser.AddParsedSubObject(__ctrl23);
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control13()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This opens the template's outer and inner tables and the Log In heading row, then leaves
        // the right-aligned 200px cell open for the user name label.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                    <table cellpadding=\"1\" cellspacing=\"0\" style=\"border-collapse: collapse;\">\r\n                                        <tr>\r\n                                            <td>\r\n                                                <table cellpadding=\"0\" style=\"width:408px;\">\r\n                                                    <tr>\r\n                                                        <td align=\"center\" colspan=\"2\">\r\n                                                            <h2 style=\"text-align: center\">Log In</h2></td>\r\n                                                    </tr>\r\n                                                    <tr><td colspan=\"2\">&nbsp;</td></tr>\r\n                                                    <tr>\r\n                                                        <td align=\"right\" width=\"200px\">\r\n                                                            ");
        // Every control inside the template sets TemplateControl to this page. Expressions and
        // event wiring inside the template then resolve against the page and not the Login
        // control.
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 2558;
        __parserState[3] = 917;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control15()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This is the visible text of UserNameLabel, attached to it as its only child.
        __ctrl = new System.Web.UI.LiteralControl("User Name:");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 3551;
        __parserState[3] = 10;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.Label __BuildControl__control14()
    {
        System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new System.Web.UI.WebControls.Label();
        __ctrl.TemplateControl = this;
        // Inside the template, skins are taken from this.Page, the same page every other builder
        // uses, so the template's controls share the page's theme.
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "UserNameLabel";
        // AssociatedControlID must equal the text box ID "UserName". It makes the label render as
        // a label element bound to that box.
        __ctrl.AssociatedControlID = "UserName";
        System.Web.UI.LiteralControl __ctrl1;
        __ctrl1 = this.__BuildControl__control15();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 3475;
        __parserState[3] = 98;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control16()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This closes the label cell and opens the left-aligned input cell that holds the user
        // name box and its validator.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                        </td>\r\n                                                        <td align=\"left\">\r\n                                                            ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 3573;
        __parserState[3] = 200;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox __BuildControl__control17()
    {
        System.Web.UI.WebControls.TextBox __ctrl;
        // No MaxLength or TextMode is set, so the user name box is a single-line input with no
        // client-side length limit.
        __ctrl = new System.Web.UI.WebControls.TextBox();
        __ctrl.TemplateControl = this;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        // The Login control locates its user name input by this ID inside the layout template.
        // Renaming it breaks sign-in.
        __ctrl.ID = "UserName";
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 3773;
        __parserState[3] = 56;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control18()
    {
        System.Web.UI.LiteralControl __ctrl;
        // Indentation between the text box and its validator, kept as its own literal.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                            ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 3829;
        __parserState[3] = 62;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control20()
    {
        System.Web.UI.LiteralControl __ctrl;
        // The asterisk is shown in the validator's place when the user name is missing. The
        // ErrorMessage text is what ValidationSummary2 lists.
        __ctrl = new System.Web.UI.LiteralControl("*");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 4212;
        __parserState[3] = 1;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.RequiredFieldValidator __BuildControl__control19()
    {
        System.Web.UI.WebControls.RequiredFieldValidator __ctrl;
        __ctrl = new System.Web.UI.WebControls.RequiredFieldValidator();
        __ctrl.TemplateControl = this;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "UserNameRequired";
        // ControlToValidate must name the text box ID. An empty or whitespace-only user name fails
        // validation before authentication runs.
        __ctrl.ControlToValidate = "UserName";
        // ErrorMessage and ToolTip carry the same string. Changing one alone makes the summary and
        // the hover text disagree.
        __ctrl.ErrorMessage = "User Name is required.";
        __ctrl.ToolTip = "User Name is required.";
        // The group "Login" ties this validator to LoginButton's group. Clicking that button
        // checks both required fields.
        __ctrl.ValidationGroup = "Login";
        System.Web.UI.LiteralControl __ctrl1;
        __ctrl1 = this.__BuildControl__control20();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 3891;
        __parserState[3] = 351;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control21()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This closes the user name row and opens the password row's right-aligned label cell.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                        </td>\r\n                                                    </tr>\r\n                                                    <tr>\r\n                                                        <td align=\"right\">\r\n                                                            ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 4242;
        __parserState[3] = 318;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control23()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This is the visible text of PasswordLabel, attached to it as its only child.
        __ctrl = new System.Web.UI.LiteralControl("Password:");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 4636;
        __parserState[3] = 9;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.Label __BuildControl__control22()
    {
        System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new System.Web.UI.WebControls.Label();
        __ctrl.TemplateControl = this;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "PasswordLabel";
        // This must equal the ID of the password box, "Password", for the label to render bound to
        // that input. A typo breaks the binding, not the page.
        __ctrl.AssociatedControlID = "Password";
        System.Web.UI.LiteralControl __ctrl1;
        __ctrl1 = this.__BuildControl__control23();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 4560;
        __parserState[3] = 97;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control24()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This closes the password label cell and opens the input cell for the password box and
        // its validator.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                        </td>\r\n                                                        <td align=\"left\">\r\n                                                            ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 4657;
        __parserState[3] = 200;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.TextBox __BuildControl__control25()
    {
        System.Web.UI.WebControls.TextBox __ctrl;
        __ctrl = new System.Web.UI.WebControls.TextBox();
        __ctrl.TemplateControl = this;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        // The Login control reads the password from the control with this ID.
        __ctrl.ID = "Password";
        // Password mode renders an input of type password. Its value is not written back into the
        // page on postback, so the field comes back empty after a failed attempt.
        __ctrl.TextMode = System.Web.UI.WebControls.TextBoxMode.Password;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 4857;
        __parserState[3] = 76;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control26()
    {
        System.Web.UI.LiteralControl __ctrl;
        // Indentation between the password box and its validator.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                            ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 4933;
        __parserState[3] = 62;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control28()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This asterisk appears beside the password box when PasswordRequired fails.
        __ctrl = new System.Web.UI.LiteralControl("*");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 5314;
        __parserState[3] = 1;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.RequiredFieldValidator __BuildControl__control27()
    {
        System.Web.UI.WebControls.RequiredFieldValidator __ctrl;
        __ctrl = new System.Web.UI.WebControls.RequiredFieldValidator();
        __ctrl.TemplateControl = this;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "PasswordRequired";
        // This validates the box that comes back empty after a failed attempt. The user must
        // retype the password before the next click passes validation.
        __ctrl.ControlToValidate = "Password";
        __ctrl.ErrorMessage = "Password is required.";
        __ctrl.ToolTip = "Password is required.";
        // This is the same group as UserNameRequired and LoginButton. A validator given any other
        // group would not block the Log In click.
        __ctrl.ValidationGroup = "Login";
        System.Web.UI.LiteralControl __ctrl1;
        __ctrl1 = this.__BuildControl__control28();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 4995;
        __parserState[3] = 349;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control29()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This closes the password row and opens a two-column cell for the remember-me checkbox.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                        </td>\r\n                                                    </tr>\r\n                                                    <tr>\r\n                                                        <td colspan=\"2\">\r\n                                                            ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 5344;
        __parserState[3] = 316;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.CheckBox __BuildControl__control30()
    {
        System.Web.UI.WebControls.CheckBox __ctrl;
        __ctrl = new System.Web.UI.WebControls.CheckBox();
        __ctrl.TemplateControl = this;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        // The Login control reads this ID to decide whether to issue a persistent authentication
        // cookie.
        __ctrl.ID = "RememberMe";
        // The label text renders beside the checkbox. Only the checked state matters to the Login
        // control.
        __ctrl.Text = "Remember me next time.";
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 5660;
        __parserState[3] = 77;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control31()
    {
        System.Web.UI.LiteralControl __ctrl;
        // The failure cell carries an inline red color, so FailureText needs no ForeColor of its
        // own.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                        </td>\r\n                                                    </tr>\r\n                                                    <tr>\r\n                                                        <td align=\"center\" colspan=\"2\" style=\"color:Red;\">\r\n                                                            ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 5737;
        __parserState[3] = 350;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.Literal __BuildControl__control32()
    {
        System.Web.UI.WebControls.Literal __ctrl;
        __ctrl = new System.Web.UI.WebControls.Literal();
        // A Literal renders only its text with no wrapping element, so the cell's inline style is
        // what colors the failure message.
        __ctrl.TemplateControl = this;
        // The Login control writes its failure message into the control with this ID.
        __ctrl.ID = "FailureText";
        // View state is off here, so a failure message shows only on the response to that attempt.
        // It does not carry over to later postbacks.
        __ctrl.EnableViewState = false;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 6087;
        __parserState[3] = 83;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control33()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This closes the failure row and opens the right-aligned cell that holds the Log In
        // button.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                        </td>\r\n                                                    </tr>\r\n                                                    <tr>\r\n                                                        <td align=\"right\" colspan=\"2\">\r\n                                                            ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 6170;
        __parserState[3] = 330;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.Button __BuildControl__control34()
    {
        System.Web.UI.WebControls.Button __ctrl;
        __ctrl = new System.Web.UI.WebControls.Button();
        __ctrl.TemplateControl = this;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "LoginButton";
        // CommandName "Login" makes the Login control treat this click as a sign-in request. That
        // request raises Authenticate, then LoggedIn or LoginError.
        __ctrl.CommandName = "Login";
        // The button's caption only. Renaming it does not affect the command.
        __ctrl.Text = "Log In";
        // This group ties the click to the two required-field validators. The Login control does
        // not attempt sign-in while either of them fails.
        __ctrl.ValidationGroup = "Login";
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 6500;
        __parserState[3] = 170;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control35()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This closes the button row, adds an empty spacer row, and opens the cell for the
        // recovery and registration links.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                        </td>\r\n                                                    </tr>\r\n                                                    <tr><td>&nbsp;</td></tr>\r\n                                                    <tr>\r\n                                                        <td colspan=\"2\">\r\n                                                            ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 6670;
        __parserState[3] = 394;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control37()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This is the link text of PasswordRecoveryLink, attached as its child.
        __ctrl = new System.Web.UI.LiteralControl("Forgot Password");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 7239;
        __parserState[3] = 15;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.HyperLink __BuildControl__control36()
    {
        System.Web.UI.WebControls.HyperLink __ctrl;
        __ctrl = new System.Web.UI.WebControls.HyperLink();
        __ctrl.TemplateControl = this;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "PasswordRecoveryLink";
        // This URL is the same as the Login control's PasswordRecoveryUrl. Change both together.
        __ctrl.NavigateUrl = "~/User_Management/RecoverPassword.aspx";
        System.Web.UI.LiteralControl __ctrl1;
        __ctrl1 = this.__BuildControl__control37();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 7064;
        __parserState[3] = 206;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control38()
    {
        System.Web.UI.LiteralControl __ctrl;
        // Six non-breaking spaces separate the recovery link from the registration link, so the
        // gap survives HTML whitespace collapsing.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                            &nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 7270;
        __parserState[3] = 98;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control40()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This is the link text of lnkUserRegister0, attached as its child.
        __ctrl = new System.Web.UI.LiteralControl("Register");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 7547;
        __parserState[3] = 8;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.HyperLink __BuildControl__control39()
    {
        System.Web.UI.WebControls.HyperLink __ctrl;
        __ctrl = new System.Web.UI.WebControls.HyperLink();
        __ctrl.TemplateControl = this;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lnkUserRegister0";
        __ctrl.NavigateUrl = "~/User_Management/Register.aspx";
        // Visible is set true explicitly. The lblUserRegister0 label outside the template starts
        // hidden, so the link and that label are controlled separately.
        __ctrl.Visible = true;
        System.Web.UI.LiteralControl __ctrl1;
        __ctrl1 = this.__BuildControl__control40();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 7368;
        __parserState[3] = 203;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control41()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This closes every table the template opened, ending the Login control's rendered layout.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                                                        </td>\r\n                                                    </tr>\r\n                                                </table>\r\n                                            </td>\r\n                                        </tr>\r\n                                    </table>\r\n                                ");
        __ctrl.TemplateControl = this;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 7571;
        __parserState[3] = 358;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControl__control42(System.Web.UI.WebControls.TableItemStyle __ctrl)
    {
        // RGB(107, 105, 107) is a dark gray used for the title bar background, with white bold
        // text.
        __ctrl.BackColor = System.Drawing.Color.FromArgb(((int)(107)), ((int)(105)), ((int)(107)));
        __ctrl.Font.Bold = true;
        // Bold and white are set on the same style instance as the background, so all three apply
        // together wherever the Login control renders its title style.
        __ctrl.ForeColor = System.Drawing.Color.White;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.Login __BuildControlLoginForm()
    {
        System.Web.UI.WebControls.Login __ctrl;
        // The Login control is created, stored in the page's LoginForm field, skinned, given its
        // layout template, styled, and wired to its three handlers, in that order.
        __ctrl = new System.Web.UI.WebControls.Login();
        this.LoginForm = __ctrl;
        // The skin is applied before the explicit properties below, so those settings override any
        // value a skin sets for them.
        __ctrl.ApplyStyleSheetSkin(this.Page);
        // The layout template replaces the Login control's default markup. Its children are built
        // by the method referenced here each time the template is instantiated.
        __ctrl.LayoutTemplate = new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__control12);
        __ctrl.ID = "LoginForm";
        // The colors and the 408 px width here match the inner template table's width:408px.
        // Change them together to keep the box aligned.
        __ctrl.BackColor = System.Drawing.Color.FromArgb(((int)(247)), ((int)(247)), ((int)(222)));
        __ctrl.BorderColor = System.Drawing.Color.FromArgb(((int)(204)), ((int)(204)), ((int)(153)));
        __ctrl.BorderStyle = System.Web.UI.WebControls.BorderStyle.Solid;
        __ctrl.BorderWidth = new System.Web.UI.WebControls.Unit(1D, System.Web.UI.WebControls.UnitType.Pixel);
        System.Web.UI.WebControls.FontInfo __fontinfo = __ctrl.Font;
        string[] __names = new string[1];
        __names[0] = "Verdana";
        // Names is replaced with a one-element array, so the font-family the control renders lists
        // Verdana alone.
        __fontinfo.Names = __names;
        __ctrl.Font.Size = new System.Web.UI.WebControls.FontUnit(new System.Web.UI.WebControls.Unit(10D, System.Web.UI.WebControls.UnitType.Point));
        __ctrl.PasswordRecoveryText = "I forgot my password";
        // These set the Login control's own recovery link. With LayoutTemplate in place, the
        // visible recovery link is the template's PasswordRecoveryLink, which points to the same
        // page.
        __ctrl.PasswordRecoveryUrl = "~/User_Management/RecoverPassword.aspx";
        __ctrl.Width = new System.Web.UI.WebControls.Unit(408D, System.Web.UI.WebControls.UnitType.Pixel);
        // The control's existing TitleTextStyle is passed in, so the helper edits it in place
        // instead of replacing it.
        this.__BuildControl__control42(__ctrl.TitleTextStyle);
        // All three handlers are attached before the control joins the tree, so they are in place
        // before any postback event is raised.
        __ctrl.LoginError += new System.EventHandler(this.Login1_LoginError);
        // LoggedIn runs after a successful Authenticate; LoginError runs after a failed one.
        __ctrl.LoggedIn += new System.EventHandler(this.Login1_LoggedIn);
        // With Authenticate handled, the page's handler decides the credentials, and its result
        // sets whether LoggedIn or LoginError follows.
        __ctrl.Authenticate += new System.Web.UI.WebControls.AuthenticateEventHandler(this.LoginForm_Authenticate);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 1960;
        __parserState[3] = 6137;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control43()
    {
        System.Web.UI.LiteralControl __ctrl;
        // A line break between the Login box and the registration label below it.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                            <br />\r\n                            ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 8097;
        __parserState[3] = 66;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.Label __BuildControllblUserRegister0()
    {
        System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new System.Web.UI.WebControls.Label();
        // The page field is set here, so code that later makes the label visible acts on this
        // instance.
        this.lblUserRegister0 = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "lblUserRegister0";
        // The label starts hidden. Only code that sets Visible shows it.
        __ctrl.Visible = false;
        __ctrl.Text = "Not Registered?\u00A0\u00A0";
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 8163;
        __parserState[3] = 143;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control44()
    {
        System.Web.UI.LiteralControl __ctrl;
        // Two line breaks separate the registration label from the ErrorMessage label.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                            <br />\r\n                            <br />\r\n                                                ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 8306;
        __parserState[3] = 122;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.WebControls.Label __BuildControlErrorMessage()
    {
        System.Web.UI.WebControls.Label __ctrl;
        __ctrl = new System.Web.UI.WebControls.Label();
        // The page field ErrorMessage refers to this label. No Text is set here, so it renders
        // empty until code on the page assigns a message.
        this.ErrorMessage = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ID = "ErrorMessage";
        System.Web.UI.WebControls.FontInfo __fontinfo = __ctrl.Font;
        string[] __names = new string[1];
        __names[0] = "Courier New";
        __fontinfo.Names = __names;
        // FontUnit.Small is a named size, not a point value, so the browser picks the actual size.
        __ctrl.Font.Size = System.Web.UI.WebControls.FontUnit.Small;
        __ctrl.ForeColor = System.Drawing.Color.Red;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 8428;
        __parserState[3] = 168;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control45()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This closes the cell that __BuildControl__control9 left open, and then both layout
        // tables. Everything after it renders outside the login layout.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                            <br />\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n        ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 8596;
        __parserState[3] = 178;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private DevExpress.Web.ASPxEditors.ASPxLabel __BuildControlASPxLabel1()
    {
        DevExpress.Web.ASPxEditors.ASPxLabel __ctrl;
        __ctrl = new DevExpress.Web.ASPxEditors.ASPxLabel();
        // The label is stored in the page field before it is styled, so the popup content can be
        // reached from code through ASPxLabel1.
        this.ASPxLabel1 = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        // DevExpress controls also pick up their theme here, after the page skin. The Theme set
        // below then applies to this label.
        __ctrl.ApplyStyleSheetThemeInternal();
        __ctrl.ID = "ASPxLabel1";
        // The escaped quotes render as literal quotation marks around the mode name in the label.
        __ctrl.Text = "Please turn on \"Compatibility View\" for Internet Explorer";
        __ctrl.Theme = "BlackGlass";
        __ctrl.Font.Bold = true;
        System.Web.UI.WebControls.FontInfo __fontinfo = ((System.Web.UI.WebControls.WebControl)(__ctrl)).Font;
        string[] __names = new string[1];
        __names[0] = "Verdana";
        __fontinfo.Names = __names;
        __ctrl.Font.Size = System.Web.UI.WebControls.FontUnit.Small;
        __ctrl.ForeColor = System.Drawing.Color.Red;
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 9207;
        __parserState[3] = 244;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control49()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This image is page-relative, like the banner image, and appears under the label inside
        // the popup.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                <br />\r\n                <img src=\"images/CompatibilityMode.gif\" />\r\n                        ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 9451;
        __parserState[3] = 110;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control48()
    {
        System.Web.UI.LiteralControl __ctrl;
        // Indentation before the label inside the popup content.
        __ctrl = new System.Web.UI.LiteralControl("\r\n                ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 9189;
        __parserState[3] = 18;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private DevExpress.Web.ASPxPopupControl.PopupControlContentControl __BuildControl__control47()
    {
        DevExpress.Web.ASPxPopupControl.PopupControlContentControl __ctrl;
        __ctrl = new DevExpress.Web.ASPxPopupControl.PopupControlContentControl();
        __ctrl.ApplyStyleSheetSkin(this.Page);
        ((System.Web.UI.IAttributeAccessor)(__ctrl)).SetAttribute("SupportsDisabledAttribute", "True");
        System.Web.UI.LiteralControl __ctrl1;
        // The content control's children are, in order, this spacer, the ASPxLabel and the image
        // literal.
        __ctrl1 = this.__BuildControl__control48();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        DevExpress.Web.ASPxEditors.ASPxLabel __ctrl2;
        __ctrl2 = this.__BuildControlASPxLabel1();
        __parser.AddParsedSubObject(__ctrl2);
        System.Web.UI.LiteralControl __ctrl3;
        __ctrl3 = this.__BuildControl__control49();
        __parser.AddParsedSubObject(__ctrl3);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 9110;
        __parserState[3] = 483;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControl__control46(DevExpress.Web.ASPxClasses.ContentControlCollection __ctrl)
    {
        DevExpress.Web.ASPxPopupControl.PopupControlContentControl __ctrl1;
        __ctrl1 = this.__BuildControl__control47();
        // The popup's body is this single content control, holding a spacer, the label and the
        // image literal.
        __ctrl.Add(__ctrl1);
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControl__control50(DevExpress.Web.ASPxClasses.BorderWrapper __ctrl)
    {
        // RGB(255, 153, 0) is an orange border.
        __ctrl.BorderColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(153)), ((int)(0)));
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private DevExpress.Web.ASPxPopupControl.ASPxPopupControl __BuildControlpopupCompatibilityMode()
    {
        DevExpress.Web.ASPxPopupControl.ASPxPopupControl __ctrl;
        __ctrl = new DevExpress.Web.ASPxPopupControl.ASPxPopupControl();
        // The popup is stored in the page field before its properties are set, so code can reach
        // it as popupCompatibilityMode.
        this.popupCompatibilityMode = __ctrl;
        __ctrl.ApplyStyleSheetSkin(this.Page);
        __ctrl.ApplyStyleSheetThemeInternal();
        __ctrl.ID = "popupCompatibilityMode";
        // The header text shown in the popup's title bar.
        __ctrl.HeaderText = "Information";
        // The popup is centered horizontally on the browser window, and PopupVerticalOffset moves
        // it down by 200 from its default vertical position.
        __ctrl.PopupHorizontalAlign = DevExpress.Web.ASPxClasses.PopupHorizontalAlign.WindowCenter;
        __ctrl.PopupVerticalOffset = 200;
        // The client script at the end of the page calls popupCM.Show() and popupCM.Hide().
        // Renaming this breaks that script.
        __ctrl.ClientInstanceName = "popupCM";
        // The popup is a fixed 258 px wide, so the label and image inside it wrap to that width.
        __ctrl.Width = new System.Web.UI.WebControls.Unit(258D, System.Web.UI.WebControls.UnitType.Pixel);
        // Modal blocks interaction with the sign-in form while the popup is open.
        __ctrl.Modal = true;
        // The content is added before the border is styled. Both only set up the control before it
        // joins the form.
        this.__BuildControl__control46(__ctrl.ContentCollection);
        this.__BuildControl__control50(__ctrl.Border);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 8774;
        __parserState[3] = 931;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control51()
    {
        System.Web.UI.LiteralControl __ctrl;
        // This closes the div opened in __BuildControl__control9. The popup's markup therefore
        // sits inside that div and inside the form.
        __ctrl = new System.Web.UI.LiteralControl("\r\n    </div>\r\n    ");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 9705;
        __parserState[3] = 18;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.HtmlControls.HtmlForm __BuildControlform1()
    {
        // Every input and the popup must sit inside this single server form, or postbacks and the
        // Login control cannot work.
        System.Web.UI.HtmlControls.HtmlForm __ctrl;
        __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
        // The form is stored in the page field form1 before its children are built.
        this.form1 = __ctrl;
        __ctrl.ID = "form1";
        System.Web.UI.LiteralControl __ctrl1;
        // The form's children follow the markup order. This first literal opens the tables and
        // cell that __BuildControl__control45 later closes.
        __ctrl1 = this.__BuildControl__control9();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        __parser.AddParsedSubObject(__ctrl1);
        System.Web.UI.WebControls.Label __ctrl2;
        __ctrl2 = this.__BuildControlLoginErrorDetails0();
        __parser.AddParsedSubObject(__ctrl2);
        System.Web.UI.LiteralControl __ctrl3;
        __ctrl3 = this.__BuildControl__control10();
        __parser.AddParsedSubObject(__ctrl3);
        System.Web.UI.WebControls.ValidationSummary __ctrl4;
        __ctrl4 = this.__BuildControlValidationSummary2();
        __parser.AddParsedSubObject(__ctrl4);
        System.Web.UI.LiteralControl __ctrl5;
        __ctrl5 = this.__BuildControl__control11();
        __parser.AddParsedSubObject(__ctrl5);
        System.Web.UI.WebControls.Login __ctrl6;
        // The Login control sits in the open cell after the validation summary, so summary
        // messages render above the sign-in box.
        __ctrl6 = this.__BuildControlLoginForm();
        __parser.AddParsedSubObject(__ctrl6);
        System.Web.UI.LiteralControl __ctrl7;
        __ctrl7 = this.__BuildControl__control43();
        __parser.AddParsedSubObject(__ctrl7);
        System.Web.UI.WebControls.Label __ctrl8;
        __ctrl8 = this.__BuildControllblUserRegister0();
        __parser.AddParsedSubObject(__ctrl8);
        System.Web.UI.LiteralControl __ctrl9;
        __ctrl9 = this.__BuildControl__control44();
        __parser.AddParsedSubObject(__ctrl9);
        System.Web.UI.WebControls.Label __ctrl10;
        // The ErrorMessage label is the last control inside the login layout, under the
        // registration label.
        __ctrl10 = this.__BuildControlErrorMessage();
        __parser.AddParsedSubObject(__ctrl10);
        System.Web.UI.LiteralControl __ctrl11;
        __ctrl11 = this.__BuildControl__control45();
        __parser.AddParsedSubObject(__ctrl11);
        DevExpress.Web.ASPxPopupControl.ASPxPopupControl __ctrl12;
        // The popup is added after the sign-in markup but inside the form. Its client object
        // therefore exists before the closing script runs.
        __ctrl12 = this.__BuildControlpopupCompatibilityMode();
        __parser.AddParsedSubObject(__ctrl12);
        System.Web.UI.LiteralControl __ctrl13;
        __ctrl13 = this.__BuildControl__control51();
        __parser.AddParsedSubObject(__ctrl13);
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 891;
        __parserState[3] = 8839;
        __parserState[4] = false;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private System.Web.UI.LiteralControl __BuildControl__control52()
    {
        System.Web.UI.LiteralControl __ctrl;
        // The script runs inline after the form, so popupCM is already created. It shows the popup
        // only when document.documentMode is "10" and hides it otherwise. documentMode is an
        // Internet Explorer property, so other browsers leave it undefined, and calling toString
        // on it throws there.
        __ctrl = new System.Web.UI.LiteralControl("\r\n        <script type=\"text/javascript\">\r\n            //         alert(document.documentMode.toString());\r\n            if (document.documentMode.toString() == \"10\") {\r\n                //             alert('show');\r\n                popupCM.Show();\r\n            }\r\n            else {\r\n                //             alert('hide');\r\n                popupCM.Hide();\r\n            }\r\n    </script>\r\n\r\n</body>\r\n</html>\r\n");
        object[] __parserState = new object[5];
        __parserState[0] = __ctrl;
        __parserState[2] = 9730;
        __parserState[3] = 414;
        __parserState[4] = true;
        this.__PageInspector_SetTraceData(__parserState);
        return __ctrl;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    private void __BuildControlTree(login_aspx __ctrl)
    {
        // Culture is set before any control is built, so culture-sensitive values in the tree use
        // it.
        this.InitializeCulture();
        System.Web.UI.LiteralControl __ctrl1;
        // The top-level order must match the document: doctype and html, head, body start, form,
        // closing script. Reordering changes the HTML.
        __ctrl1 = this.__BuildControl__control2();
        System.Web.UI.IParserAccessor __parser;
        __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
        // __ctrl is the page itself, so these children become the page's top-level controls, in
        // the order they are added.
        __parser.AddParsedSubObject(__ctrl1);
        System.Web.UI.HtmlControls.HtmlHead __ctrl2;
        __ctrl2 = this.__BuildControl__control3();
        __parser.AddParsedSubObject(__ctrl2);
        System.Web.UI.LiteralControl __ctrl3;
        __ctrl3 = this.__BuildControl__control8();
        __parser.AddParsedSubObject(__ctrl3);
        System.Web.UI.HtmlControls.HtmlForm __ctrl4;
        __ctrl4 = this.__BuildControlform1();
        __parser.AddParsedSubObject(__ctrl4);
        System.Web.UI.LiteralControl __ctrl5;
        __ctrl5 = this.__BuildControl__control52();
        __parser.AddParsedSubObject(__ctrl5);
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void FrameworkInitialize()
    {
        // The base call must run first so the page's own setup is done before the tree is built.
        base.FrameworkInitialize();
        // The tree is built once for each page instance, so every request gets fresh control
        // objects and fresh field values.
        this.__BuildControlTree(this);
        // This attaches the shared dependencies to this instance.
        this.AddWrappedFileDependencies(__fileDependencies);
        // Request validation is turned off for this page, so posted values with markup characters
        // are not rejected by ASP.NET before reaching the handlers.
        this.ValidateRequestMode = System.Web.UI.ValidateRequestMode.Disabled;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    public override int GetTypeHashCode()
    {
        // This fixed number identifies the page type for view state. Changing it makes pages
        // rendered earlier fail on postback.
        return 405531674;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    public override void ProcessRequest(System.Web.HttpContext context)
    {
        // The whole page lifecycle runs inside this call, including the Login control's postback
        // events and rendering. The override adds no work of its own.
        base.ProcessRequest(context);
    }
}
}
