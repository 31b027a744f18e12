<%@ Page Language="C#" MasterPageFile="~/Smart.master" %>
<%@ Import Namespace="jQuery.WebControls.UI.SmartPopUp" %>
<script runat="server">
    protected void Ask_Click(object sender, EventArgs e) { Smart.Show("Question", "Your name?", MessageType.Entrada); }
    protected void Confirm_Click(object sender, EventArgs e) { Smart.Confirm("Confirm", "Go on?", "Yes", "No"); }
    protected void Smart_Click(object sender, EventArgs e) { Result.Text = "Respuesta=" + Smart.Respuesta + "; ValorIntroducido=" + Smart.ValorIntroducido; }
</script>
<asp:Content ContentPlaceHolderID="Main" runat="server">
        <p><asp:Label ID="Result" runat="server" /></p>
        <smart:PopUp ID="Smart" runat="server" OnClick="Smart_Click" />
        <asp:Button ID="Ask" runat="server" Text="Ask" OnClick="Ask_Click" />
        <asp:Button ID="Confirm" runat="server" Text="Confirm" OnClick="Confirm_Click" />
</asp:Content>
