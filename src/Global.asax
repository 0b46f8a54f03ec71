<%@ Application Codebehind="Global.asax.cs" Inherits="FightDiabetes.WebApiApplication" Language="C#" %>
