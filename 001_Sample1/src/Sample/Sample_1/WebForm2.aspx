<%@ Page language="c#" Codebehind="WebForm2.aspx.cs" AutoEventWireup="false" Inherits="Sample1.WebForm2" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
    <HEAD>
        <title>Incomes during 2002 year</title>
    </HEAD>
    <body>
        <form id="Form1" method="post" runat="server">
            <table>
                <tr>
                    <td valign="top">
                        Chart type:
                        <asp:DropDownList id="DropDownListChartType" runat="server">
                            <asp:ListItem Value="Column" Selected="True">Column</asp:ListItem>
                            <asp:ListItem Value="Row">Row</asp:ListItem>
                            <asp:ListItem Value="Line">Line</asp:ListItem>
                            <asp:ListItem Value="Area">Area</asp:ListItem>
                            <asp:ListItem Value="Pie">Pie</asp:ListItem>
                        </asp:DropDownList><br>
                        <asp:RadioButton id="RadioButtonNormal" runat="server" GroupName="Kind" Text="Normal" Checked="True"></asp:RadioButton><br>
                        <asp:RadioButton id="RadioButtonAccumulated" runat="server" GroupName="Kind" Text="Accumulated"></asp:RadioButton><br>
                        <asp:RadioButton id="RadioButtonAccumulatedNorm" runat="server" GroupName="Kind" Text="Normalized"></asp:RadioButton><br>
                        Chart animation:
                        <asp:DropDownList id="DropDownListChartAnimation" runat="server">
                            <asp:ListItem Value="NoAnimation">No animation</asp:ListItem>
                            <asp:ListItem Value="AppearTogether">Appear together</asp:ListItem>
                            <asp:ListItem Value="AppearSequential">Appear sequential</asp:ListItem>
                            <asp:ListItem Value="GrowTogether">Grow together</asp:ListItem>
                            <asp:ListItem Value="GrowSequential" Selected="True">Grow sequential</asp:ListItem>
                            <asp:ListItem Value="LineDrawTogether">Lines draw together</asp:ListItem>
                            <asp:ListItem Value="LineDrawSequential">Lines draw sequential</asp:ListItem>
                        </asp:DropDownList><br>
                        Horizontal axis animation:
                        <asp:DropDownList id="DropDownListHAxisAnimation" runat="server">
                            <asp:ListItem Value="NoAnimation">No animation</asp:ListItem>
                            <asp:ListItem Value="Appear">Appear</asp:ListItem>
                            <asp:ListItem Value="MiddleDraw">Middle draw</asp:ListItem>
                            <asp:ListItem Value="SlideForward">Slide forward</asp:ListItem>
                            <asp:ListItem Value="SlideBackward">Slide backward</asp:ListItem>
                        </asp:DropDownList><br>
                        Vertical axis animation:
                        <asp:DropDownList id="DropDownListVAxisAnimation" runat="server">
                            <asp:ListItem Value="NoAnimation">No animation</asp:ListItem>
                            <asp:ListItem Value="Appear">Appear</asp:ListItem>
                            <asp:ListItem Value="MiddleDraw">Middle draw</asp:ListItem>
                            <asp:ListItem Value="SlideForward">Slide forward</asp:ListItem>
                            <asp:ListItem Value="SlideBackward">Slide backward</asp:ListItem>
                        </asp:DropDownList><br>
                        <asp:CheckBox id="CheckBoxChartLabels" runat="server" Text="Labels" Checked="True"></asp:CheckBox><br>
                        <asp:Button id="ButtonSubmit" runat="server" Text="Submit"></asp:Button>
                    </td>
                    <td valign="top">
                        <cc1:FlashChart id="Flashchart1" runat="server" Width="560px" Height="380px" MovieUrl="movies/chart2.swf"></cc1:FlashChart>
                    </td>
                </tr>
            </table>
            <asp:DataGrid id="DataGrid1" runat="server"></asp:DataGrid>
            <a href="Default.aspx">Back</a>
        </form>
    </body>
</HTML>
