<%@ Page language="c#" Codebehind="WebForm1.aspx.cs" AutoEventWireup="false" Inherits="Sample1.WebForm1" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
    <HEAD>
        <title>Sales by product and quarter</title>
    </HEAD>
    <body>
        <form id="Form1" method="post" runat="server">
            <table>
                <tr>
                    <td valign="top">
                        Products:<br>
                        <asp:ListBox id="ListBoxProducts" runat="server" SelectionMode="Multiple" Rows="6"></asp:ListBox><br>
                        From: <asp:DropDownList id="DropDownListFrom" runat="server"></asp:DropDownList>
                        To: <asp:DropDownList id="DropDownListTo" runat="server"></asp:DropDownList><br>
                        Chart type:
                        <asp:DropDownList id="DropDownListChartType" runat="server">
                            <asp:ListItem Value="Column" Selected="True">Column</asp:ListItem>
                            <asp:ListItem Value="Row">Row</asp:ListItem>
                            <asp:ListItem Value="Line">Line</asp:ListItem>
                            <asp:ListItem Value="Area">Area</asp:ListItem>
                            <asp:ListItem Value="Pie">Pie</asp:ListItem>
                        </asp:DropDownList><br>
                        <asp:RadioButton id="RadiobuttonNormal" runat="server" GroupName="Kind" Text="Normal" Checked="True"></asp:RadioButton><br>
                        <asp:RadioButton id="RadioButtonAccumulated" runat="server" GroupName="Kind" Text="Accumulated"></asp:RadioButton><br>
                        <asp:RadioButton id="RadioButtonAccumulatedNorm" runat="server" GroupName="Kind" Text="Normalized"></asp:RadioButton><br>
                        <asp:Button id="ButtonSubmit" runat="server" Text="Submit"></asp:Button>
                    </td>
                    <td valign="top">
                        <cc1:FlashChart id="FlashChart1" runat="server" Width="560px" Height="380px" MovieUrl="movies/chart1.swf"></cc1:FlashChart>
                    </td>
                </tr>
            </table>
            <a href="Default.aspx">Back</a>
        </form>
    </body>
</HTML>
