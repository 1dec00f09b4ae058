/*
 * Serves the user list, add and edit pages. The list GET passes page, sort, direction and the
 * request parameters to the model's SetParameters and then renders the list. The list POST either
 * deletes the user whose id comes in hfDeleteId and redisplays the list with a status message, or
 * redirects to the GET with route values rebuilt from the model. Add and Edit both post into the
 * shared Save, which persists only valid models and then redisplays the User view.
 */
using System;
using System.Web.Mvc;
using HelloWorld.Code.DataAccess;
using HelloWorld.Code.Util;
using HelloWorld.Models;

namespace HelloWorld.Controllers
{
    public class UsersController : Controller
    {
        #region List
        [HttpGet]
        public ActionResult Index(UsersList model, int page = 1, string sort = "", string direction = "")
        {
            model.SetParameters(page, sort, direction, Request.Params);
            return View(model);
        }

        [HttpPost]
        public ActionResult Index(UsersList model, int page = 1, string sort = "", string direction = "", int hfDeleteId = 0)
        {
            // A positive hfDeleteId marks a delete request. Zero, the default when the field is
            // absent, means a plain post that falls through to the redirect.
            if (hfDeleteId > 0)
            {
                using (var uoW = new UnitOfWork())
                {
                    var repository = uoW.GetUserRepository;
                    var userToDelete = repository.GetById(hfDeleteId);
                    if (userToDelete != null)
                    {
                        // A failure in Delete or Save is caught and shown through ViewBag instead
                        // of escaping the action.
                        try
                        {
                            uoW.GetUserRepository.Delete(userToDelete);
                            uoW.Save();
                            ViewBag.DeleteMessage = "The user was deleted";
                            ViewBag.Deleted = true;
                        }
                        catch
                        {
                            ViewBag.DeleteMessage = "An unexpected error occured";
                            ViewBag.Deleted = false;
                        }
                    }
                    else
                    {
                        ViewBag.DeleteMessage = "The user to delete wasn't found";
                        ViewBag.Deleted = false;
                    }
                }
                model.SetParameters(page, sort, direction, Request.Params);
                return View(model);
            }
            model.SetParameters(page, sort, direction, Request.Params);
            return RedirectToAction("Index", new UrlHelper(ControllerContext.RequestContext).GetRouteValueDictionaryForList(model, "", ""));
        }
        #endregion List

        #region New
        [HttpGet]
        public ActionResult Add()
        {
            ViewBag.IsNewUser = true;
            // The referring page's address is kept on the model. It is empty when the browser sent
            // no referrer.
            return View("User", new User { UrlReferrer = Request.UrlReferrer == null ? string.Empty : Request.UrlReferrer.AbsoluteUri });
        }

        [HttpPost]
        public ActionResult Add(User model)
        {
            ViewBag.IsNewUser = true;
            return Save(model);
        }
        #endregion New

        #region Edit
        [HttpGet]
        public ActionResult Edit(int id = 0)
        {
            ViewBag.IsNewUser = false;
            User model;
            using (var uoW = new UnitOfWork())
            {
                model = uoW.GetUserRepository.GetById(id);
            }
            // An unknown id, including the default 0, yields an empty User with an error message
            // instead of a not-found response.
            if (model == null)
            {
                ViewBag.Error = "User not found";
                model = new User();
            }
            model.UrlReferrer = Request.UrlReferrer == null ? string.Empty : Request.UrlReferrer.AbsoluteUri;
            return View("User", model);
        }

        [HttpPost]
        public ActionResult Edit(User model)
        {
            ViewBag.IsNewUser = false;
            return Save(model);
        }
        #endregion Edit

        #region Common
        protected ActionResult Save(User model)
        {
            // When validation fails, the posted model is returned unchanged so the view can show
            // its errors. model.Save does the persisting itself.
            if (ModelState.IsValid)
            {
                try
                {
                    model.Save();
                    ViewBag.Message = "The user was saved successfully";
                }
                catch (Exception)
                {
                    ViewBag.Error = "There was an unexpected error while saving the user.";
                }
            }
            return View("User", model);
        }
        #endregion Common
    }
}
