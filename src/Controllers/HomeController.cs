/*
 * Controller for the home page and the contact form, plus a JSON endpoint that reports whether an
 * e-mail is already in use.
 */
using System;
using System.Web.Mvc;
using HelloWorld.Code.DataAccess;

namespace HelloWorld.Controllers
{
    public class HomeController : Controller
    {
        // GET: /Home/

        public ActionResult Index(string id)
        {

            ViewData["Message"] = "This is a string created in the controller";

            ViewBag.Id = id;

            return View();
        }

        //GET
        [HttpGet]
        public ActionResult ContactUs()
        {
            // Starts the form with an empty Message.
            return View(new Message());
        }

        //POST
        [HttpPost]
        public ActionResult ContactUs(Message message)
        {
            // Saves only when model binding and validation passed; in either case the same message
            // is returned to the view so the form keeps its input.
            if (ModelState.IsValid)
            {
                string saveResultMessage;
                ViewBag.SaveResult = message.Save(out saveResultMessage);
                
                ViewBag.SaveResultMessage = saveResultMessage;
            }

            return View(message);
        }

        public JsonResult ValidateEmail(string email)
        {
            string emailInUseMessage;
            // Returns true when the e-mail is free, otherwise the in-use message, which remote
            // validation shows as the error. AllowGet is needed because JSON responses to GET
            // requests are refused by default.
            return Json(
                Message.EmailAlradyExists(email,out emailInUseMessage) ? (object) emailInUseMessage : true,
                JsonRequestBehavior.AllowGet);
        }

    }
}
