// Stand-in for AjaxControlToolkit's ComboBox, which no registry here serves: a plain list control.
// EnterKeyHelper uses only what every web control has (ClientID, Attributes).
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class ComboBox : ListControl
    {
    }
}
