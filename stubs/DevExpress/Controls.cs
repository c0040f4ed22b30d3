// Stand-in for the DevExpress web controls that the login page builds, which no registry here
// serves: only the members that the page calls, rendered as plain HTML.
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxClasses
{
    public enum PopupHorizontalAlign
    {
        WindowCenter
    }

    public class BorderWrapper
    {
        public Color BorderColor { get; set; }
    }

    public class ContentControlCollection : ControlCollection
    {
        public ContentControlCollection(Control owner) : base(owner)
        {
        }
    }
}

namespace DevExpress.Web.ASPxEditors
{
    /// <summary>
    /// A label: its text in a span with its font and colour.
    /// </summary>
    public class ASPxLabel : Label
    {
        public string Theme { get; set; }

        /// <summary>
        /// The stand-in has no themes of its own to apply.
        /// </summary>
        public void ApplyStyleSheetThemeInternal()
        {
        }
    }
}

namespace DevExpress.Web.ASPxPopupControl
{
    using DevExpress.Web.ASPxClasses;

    /// <summary>
    /// The content of a popup, rendered without a tag of its own.
    /// </summary>
    public class PopupControlContentControl : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            RenderContents(writer);
        }
    }

    /// <summary>
    /// A box that starts hidden, with a header and its content; the client object named by
    /// ClientInstanceName shows and hides it.
    /// </summary>
    public class ASPxPopupControl : WebControl
    {
        private readonly BorderWrapper border = new BorderWrapper();

        public string HeaderText { get; set; }
        public PopupHorizontalAlign PopupHorizontalAlign { get; set; }
        public int PopupVerticalOffset { get; set; }
        public string ClientInstanceName { get; set; }
        public bool Modal { get; set; }

        public BorderWrapper Border
        {
            get { return border; }
        }

        public ContentControlCollection ContentCollection
        {
            get { return (ContentControlCollection)Controls; }
        }

        public void ApplyStyleSheetThemeInternal()
        {
        }

        protected override ControlCollection CreateControlCollection()
        {
            return new ContentControlCollection(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string id = ClientID;
            writer.Write("<div id=\"{0}\" style=\"display:none;position:fixed;left:50%;top:{1}px;width:{2};margin-left:-{3}px;border:1px solid {4};background:#fff;z-index:10000;\">",
                id, PopupVerticalOffset, Width, (int)(Width.Value / 2), ColorTranslator.ToHtml(Border.BorderColor));
            writer.Write("<div style=\"font-weight:bold;padding:4px;border-bottom:1px solid {0};\">{1}</div><div style=\"padding:8px;\">",
                ColorTranslator.ToHtml(Border.BorderColor), HttpUtility.HtmlEncode(HeaderText));
            RenderChildren(writer);
            writer.Write("</div></div>");
            if (!string.IsNullOrEmpty(ClientInstanceName))
            {
                writer.Write("<script type=\"text/javascript\">var {0} = {{ Show: function () {{ document.getElementById('{1}').style.display = 'block'; }}, Hide: function () {{ document.getElementById('{1}').style.display = 'none'; }} }};</script>",
                    ClientInstanceName, id);
            }
        }
    }
}
