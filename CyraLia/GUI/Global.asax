<%@ Application Codebehind="Global.asax.cs" Inherits="CyraLia.MvcApplication" Language="C#" %>
