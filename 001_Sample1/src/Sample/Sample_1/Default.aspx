<%@ Page language="c#" Codebehind="_Default.aspx.cs" AutoEventWireup="false" Inherits="Sample1._Default" %>
<!DOCTYPE HTML PUBLIC "-//W3C//DTD HTML 4.0 Transitional//EN" >
<HTML>
    <HEAD>
        <title>Dalrivex.Charting samples</title>
    </HEAD>
    <body>
        <h2>Dalrivex.Charting samples</h2>
        <ul>
            <li><a href="WebForm1.aspx">Sales by product and quarter</a>: choose products, quarters and a chart type.</li>
            <li><a href="WebForm2.aspx">Incomes during 2002 year</a>: all products, with chart, axis and label animations.</li>
        </ul>
    </body>
</HTML>
