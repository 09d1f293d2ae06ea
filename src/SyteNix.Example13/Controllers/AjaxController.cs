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
					if (!Directory.Exists(Server.MapPath(folderPath)))
					{
						Directory.CreateDirectory(Server.MapPath(folderPath));
					}
					HttpPostedFileBase httpPostedFileBase = Request.Files["Filedata"];
					if (httpPostedFileBase != null)
					{
						string fileName = Path.GetFileName(httpPostedFileBase.FileName);
						string text = Path.GetFileName(userId) + "_" + fileName;
						httpPostedFileBase.SaveAs(Server.MapPath(folderPath + text));
						FileStream fileStream = new FileStream(Server.MapPath(folderPath + text), FileMode.Open, FileAccess.Read);
						BinaryReader binaryReader = new BinaryReader(fileStream);
						byte[] array = new byte[2];
						byte b = binaryReader.ReadByte();
						array[0] = b;
						string text2 = b.ToString();
						b = binaryReader.ReadByte();
						array[1] = b;
						text2 += b.ToString();
						binaryReader.Close();
						fileStream.Close();
						string extension = Path.GetExtension(text).ToLowerInvariant();
						if ((text2 == "255216" || text2 == "7173" || text2 == "6677" || text2 == "13780") && (extension == ".jpg" || extension == ".jpeg" || extension == ".gif" || extension == ".bmp" || extension == ".png"))
						{
							base.Session["FilePath"] = folderPath + text;
							base.Response.StatusCode = 200;
							result = base.Content("上传成功");
						}
						else
						{
							new FileInfo(Server.MapPath(folderPath + text)).Delete();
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
				result = base.Content("系统检测到你未登录!请登录后再操作");
			}
			return result;
		}
	}
}
