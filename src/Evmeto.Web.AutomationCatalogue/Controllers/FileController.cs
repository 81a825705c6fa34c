/*
 * Returns stored files by id to signed-in users. Id 0 is treated specially: it yields the embedded
 * logo resource, converted to a byte array and served as PNG. Any other id is read from
 * ApplicationDbContext and returned with its stored content type, or a 404 when no row exists.
 */
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    public class FileController : BaseController
    {
        public FileController(IAuthorizationHelper authorizationHelper)
            : base(authorizationHelper)
        {
        }

        [Authorize]
        [HttpGet]
        public ActionResult Index(int id)
        {
            if (id == 0)
            {
                var converter = new System.Drawing.ImageConverter();
                var imageAsBytes = (byte[])converter.ConvertTo(Evmeto.Web.AutomationCatalogue.Properties.Resources.logo, typeof(byte[]));

                return File(imageAsBytes, "image/png");
            }

            using (var context = new ApplicationDbContext())
            {
                // Find looks up the primary key and gives null when no row matches, which leads to
                // the 404 branch below.
                var file = context.Files.Find(id);
                if (file == null)
                {
                    return HttpNotFound();
                }

                return File(file.Content, file.ContentType);
            }
        }
    }
}
