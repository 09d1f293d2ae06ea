<%@ Application Inherits="SyteNix.Example13.MvcApplication" %>
