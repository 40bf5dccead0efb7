<%@ Page Language="C#" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="MiviVik" %>
<script runat="server">
    // Signs in with the posted login and password, fills the session from the session detail, then
    // lists the employee's menus and the offices that match a typed prefix.
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.Form["login"] != null)
        {
            if (InformationManager.IsAuthentication(Request.Form["login"], Request.Form["password"]))
            {
                DataRow employee = InformationManager.GetSeesionDetail(Request.Form["login"]).Tables[0].Rows[0];
                SessionManager.EmployeeID = (Guid)employee["EmployeeID"];
                SessionManager.EmployeeName = employee["EmployeeName"].ToString();
                SessionManager.OfficeName = employee["OfficeName"].ToString();
            }
            else
            {
                Message.Text = "Invalid login or password !";
            }
        }
        if (Session["EmployeeID"] != null)
        {
            Message.Text = "Welcome " + SessionManager.EmployeeName + " (" + SessionManager.OfficeName + ")";
            Menus.DataSource = InformationManager.GetMenuList(Constants.ProjectName, SessionManager.EmployeeID);
            Menus.DataBind();
            if (!string.IsNullOrEmpty(Request.Form["office"]))
            {
                Offices.DataSource = WSHelper.GetOfficeHelp(Request.Form["office"]);
                Offices.DataBind();
            }
        }
    }
</script>
<html>
<body>
    <form runat="server">
        <p><asp:Label ID="Message" runat="server" /></p>
        <p>Login <input name="login" /> Password <input name="password" type="password" /> <input type="submit" value="Sign in" /></p>
        <asp:GridView ID="Menus" runat="server" />
        <p>Office <input name="office" /> <input type="submit" value="Find" /></p>
        <asp:BulletedList ID="Offices" runat="server" />
    </form>
</body>
</html>
