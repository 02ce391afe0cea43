<%@ Application Codebehind="Global.asax.cs" Inherits="Dashboard.Global" Language="C#" %>
