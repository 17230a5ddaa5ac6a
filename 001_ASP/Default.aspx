<%@ Page Language="C#" %>
<%= Application["UserOnLine"] %>
