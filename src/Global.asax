<%@ Application Codebehind="Global.asax.cs" Inherits="HelloWorld.MvcApplication" Language="C#" %>
