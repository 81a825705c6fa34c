<%@ Application Codebehind="Global.asax.cs" Inherits="Evmeto.Web.AutomationCatalogue.MvcApplication" Language="C#" %>
