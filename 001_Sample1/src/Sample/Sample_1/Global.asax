<%@ Application Codebehind="Global.asax.cs" Inherits="Sample1.Global" %>
