/*
 * Accepts a posted image for a user id and saves it in the avatar folder, then reopens the saved
 * copy to check its first two bytes and its extension; only when both pass does it keep the file
 * and store its path in session.
 */
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace SyteNix.Example13.Controllers
{
	public class AjaxController : Controller
	{
		private const string folderPath = "/upload/avatar/";

		[HttpPost]
		public ContentResult Upload(string userId)
		{
			ContentResult result;
			if (!string.IsNullOrEmpty(userId))
			{
				try
				{
					// The folder is created on first use so that SaveAs has somewhere to write.
					if (!Directory.Exists(Server.MapPath(folderPath)))
					{
						Directory.CreateDirectory(Server.MapPath(folderPath));
					}
					HttpPostedFileBase httpPostedFileBase = Request.Files["Filedata"];
					if (httpPostedFileBase != null)
					{
						string fileName = Path.GetFileName(httpPostedFileBase.FileName);
						// Only the file-name part of userId is used, and it prefixes the uploaded
						// name, so "u1" and "a.png" give "u1_a.png".
						string avatarName = Path.GetFileName(userId) + "_" + fileName;
						httpPostedFileBase.SaveAs(Server.MapPath(folderPath + avatarName));
						FileStream fileStream = new FileStream(Server.MapPath(folderPath + avatarName), FileMode.Open, FileAccess.Read);
						BinaryReader binaryReader = new BinaryReader(fileStream);
						byte b = binaryReader.ReadByte();
						// Each byte becomes its decimal text, so bytes 71 and 73 give "7173"; a
						// file shorter than two bytes throws and lands in the catch.
						string fileHeader = b.ToString();
						b = binaryReader.ReadByte();
						fileHeader += b.ToString();
						binaryReader.Close();
						fileStream.Close();
						string extension = Path.GetExtension(avatarName).ToLowerInvariant();
						if ((fileHeader == "255216" || fileHeader == "7173" || fileHeader == "6677" || fileHeader == "13780") && (extension == ".jpg" || extension == ".jpeg" || extension == ".gif" || extension == ".bmp" || extension == ".png"))
						{
							base.Session["FilePath"] = folderPath + avatarName;
							base.Response.StatusCode = 200;
							result = base.Content("上传成功");
						}
						else
						{
							// The file was already saved before the check, so a rejected file has
							// to be deleted here.
							new FileInfo(Server.MapPath(folderPath + avatarName)).Delete();
							base.Response.StatusCode = 500;
							result = base.Content("图片非法");
						}
					}
					else
					{
						base.Response.StatusCode = 500;
						result = base.Content("图片上传失败");
					}
				}
				catch
				{
					base.Response.Write("图片上传出现异常");
					base.Response.StatusCode = 500;
					result = base.Content("图片上传失败");
				}
			}
			else
			{
				// No status code is set here, so the response keeps its default.
				result = base.Content("系统检测到你未登录!请登录后再操作");
			}
			return result;
		}
	}
}
