<%@ Application Inherits="mvcClassicgrid.MvcApplication" Language="C#" %>
