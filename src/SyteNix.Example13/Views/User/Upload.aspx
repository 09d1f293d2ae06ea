<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<form action="/Ajax/Upload" method="post" enctype="multipart/form-data">
  <input type="text" name="userId" />
  <input type="file" name="Filedata" />
  <input type="submit" value="Upload" />
</form>
