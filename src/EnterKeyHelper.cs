/*
 * Wires keyboard navigation between pairs of Web Forms controls. Each public static method takes a
 * source control and a target control. It sets the source's onkeypress attribute to a script that
 * calls a client-side controlEnter function with the target's ClientID and the key event, and the
 * handler returns that function's result. The methods differ only in the control types they
 * accept, and two of them append "_0" to a RadioButtonList target's id. Nothing is stored between
 * calls, and the emitted script depends on controlEnter being defined on the rendered page.
 */
using AjaxControlToolkit;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace MiviVik
{
    /// <summary>
    /// Summary description for EnterKeyHelper
    /// </summary>
    public class EnterKeyHelper
    {
        /// <summary>
        /// Typical use is one call per field in tab order, for example name box to email box, then
        /// email box to a button. Each call changes only the first control's attributes, so the
        /// target needs its own call to continue the chain. A null argument of either kind fails
        /// with a NullReferenceException on the member access.
        /// </summary>
        public static void AddAttributesTxtBoxToTxtBox(TextBox AddAttrc, TextBox cFocus)
        {
            // ClientID is read at call time and written into the attribute as a literal, so the
            // target must already sit in its final naming container. For a target with ClientID
            // "ctl00_Main_txtEmail" the attribute becomes return
            // controlEnter('ctl00_Main_txtEmail', event). The leading return hands controlEnter's
            // result back to the browser, where a false value cancels the key press's default
            // action.
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// Emits the same script as the other methods; only the parameter types change. The target
        /// reaches the script only through its ClientID, so what matters is the id of the element
        /// it renders.
        /// </summary>
        public static void AddAttributesTxtBoxToImgBtn(TextBox AddAttrc, ImageButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesImgBtnToTxtBox(ImageButton AddAttrc, TextBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// HtmlInputButton and HtmlAnchor targets are HtmlControls, whose ClientID follows the same
        /// naming-container rules as the WebControls used elsewhere here.
        /// </summary>
        public static void AddAttributesTxtBoxToHtmlBtn(TextBox AddAttrc, HtmlInputButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// For a DropDownList source the attribute is rendered on its select element, so the
        /// handler runs while the list has keyboard focus.
        /// </summary>
        public static void AddAttributesddlToHtmlBtn(DropDownList AddAttrc, HtmlInputButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesTxtBoxToHtmlAnchor(TextBox AddAttrc, HtmlAnchor cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesTxtBoxToddlist(TextBox AddAttrc, DropDownList cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesddlistToTxtBox(DropDownList AddAttrc, TextBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// With a GridView target the id passed is that of the grid's own rendered table, not of
        /// any row, cell or input inside it.
        /// </summary>
        public static void AddAttributesTxtBoxToGrid(TextBox AddAttrc, GridView cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesTxtBoxToChkBox(TextBox AddAttrc, CheckBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// The id passed is the CheckBoxList container's, not that of any item; the RadioButtonList
        /// methods that add "_0" are the only ones that point at an item.
        /// </summary>
        public static void AddAttributesTxtBoxToChkBoxList(TextBox AddAttrc, CheckBoxList cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxListToTxtBox(CheckBoxList AddAttrc, TextBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxListToDdlist(CheckBoxList AddAttrc, DropDownList cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// For a CheckBox source, ASP.NET writes Attributes onto a span wrapped around the input
        /// and its label, so the onkeypress handler sits on that span and catches key presses
        /// bubbling up from the checkbox.
        /// </summary>
        public static void AddAttributesChkBoxToTxtBox(CheckBox AddAttrc, TextBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxListToImgButton(CheckBoxList AddAttrc, ImageButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxListToChkBoxList(CheckBoxList AddAttrc, CheckBoxList cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxToHtmlButton(CheckBox AddAttrc, HtmlInputButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxToddl(CheckBox AddAttrc, DropDownList cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesddlToddl(DropDownList AddAttrc, DropDownList cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxToImgBtn(CheckBox AddAttrc, ImageButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesTxtBoxToButton(TextBox AddAttrc, Button cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnlstToTxtBox(RadioButtonList AddAttrc, TextBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesHtmlBtnToTxtBox(HtmlInputButton AddAttrc, TextBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesddlListToImgBtn(DropDownList AddAttrc, ImageButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxToChkBox(CheckBox AddAttrc, CheckBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// The target id is the toolkit ComboBox's own ClientID; no suffix for any inner element is
        /// added.
        /// </summary>
        public static void AddAttributesChkBoxListToComboBox(CheckBoxList AddAttrc, ComboBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesComboBoxToComboBox(ComboBox AddAttrc, ComboBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesComboBoxToTxtBox(ComboBox AddAttrc, TextBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesddlToButton(DropDownList AddAttrc, Button cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesTxtBoxToRadioBtnlst(TextBox AddAttrc, RadioButtonList cFocus)
        {
            // Passes the list's bare ClientID, which is its container element, unlike
            // AddAttributesTxtBoxToRadioBtnLst, which targets the first option; the two method
            // names differ only in letter case.
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// A RadioButton target's ClientID is the id of its radio input, so the id passed names
        /// that input directly.
        /// </summary>
        public static void AddAttributesRadioBtnToRadioBtn(RadioButton AddAttrc, RadioButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnToImgBtn(RadioButton AddAttrc, ImageButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesTxtBoxToRadioBtn(TextBox AddAttrc, RadioButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnToTxtBox(RadioButton AddAttrc, TextBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnToHtmlBtn(RadioButton AddAttrc, HtmlInputButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnListToHtmlBtn(RadioButtonList AddAttrc, HtmlInputButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnListToAspButton(RadioButtonList AddAttrc, Button cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnListToButton(RadioButtonList AddAttrc, Button cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnListToddlList(RadioButtonList AddAttrc, DropDownList cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// Targets the first option of the list rather than the list itself.
        /// </summary>
        public static void AddAttributesTxtBoxToRadioBtnLst(TextBox AddAttrc, RadioButtonList cFocus)
        {
            // ASP.NET renders each RadioButtonList item as an input with id ClientID_index. For a
            // list with ClientID "ctl00_rblGender" this emits controlEnter('ctl00_rblGender_0',
            // event), pointing at the first option. A list with no items renders no such input, so
            // the id then matches no element.
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "_0', event)");
        }

        public static void AddAttributesRadioBtnLstToRadioBtnLst(RadioButtonList AddAttrc, RadioButtonList cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnLstToImgBtn(RadioButtonList AddAttrc, ImageButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesTxtBoxToComboBox(TextBox AddAttrc, ComboBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesddlistToChkBox(DropDownList AddAttrc, CheckBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesddlistToRadioBtn(DropDownList AddAttrc, RadioButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesRadioBtnToChkBox(RadioButton AddAttrc, CheckBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxToRadioBtn(CheckBox AddAttrc, RadioButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxListToButton(CheckBoxList AddAttrc, Button cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxToButton(CheckBox AddAttrc, Button cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesButtonToButton(Button AddAttrc, Button cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesChkBoxListToHtmlButton(CheckBoxList AddAttrc, HtmlInputButton cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        /// <summary>
        /// Despite the name, the source is the toolkit ComboBox, so the result matches
        /// AddAttributesComboBoxToTxtBox.
        /// </summary>
        public static void AddAttributesAjaxTxtBoxToTxtBox(ComboBox AddAttrc, TextBox cFocus)
        {
            AddAttrc.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "', event)");
        }

        public static void AddAttributesddlToRadioBtnLst(DropDownList ddl, RadioButtonList cFocus)
        {
            // Same first-option targeting as AddAttributesTxtBoxToRadioBtnLst, here with a
            // DropDownList source named ddl instead of AddAttrc.
            ddl.Attributes.Add("onkeypress", "return controlEnter('" + cFocus.ClientID + "_0', event)");
        }

    }
}
