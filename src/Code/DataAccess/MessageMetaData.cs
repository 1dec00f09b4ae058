/*
 * Declares validation and display rules for the fields of a contact message, using data-annotation
 * attributes that MVC validation reads. All five fields are required. The e-mail must also match a
 * pattern, stay within 50 characters and pass a remote check by the Home controller's
 * ValidateEmail action.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace HelloWorld.Code.DataAccess
{
    public class MessageMetaData 
    {
        [StringLength(50, MinimumLength = 3, ErrorMessage = "The name must be a string of at least 3 characters and at most 50 characters")]
        [Required(ErrorMessage = "Required")]
        public string Name { get; set; }

        [StringLength(50, ErrorMessage = "The e-mail can't have more than 50 characters")]
        [Required(ErrorMessage = "Required")]
        [RegularExpression(@"^\w+([-+.]*[\w-]+)*@(\w+([-.]?\w+)){1,}\.\w{2,4}$", ErrorMessage = "Invalid e-mail")]
        [Remote("ValidateEmail", "Home")]
        [Display(Name = "E-mail")]
        public string Email { get; set; }

        /// <summary>
        /// The id is nullable so that Required fails when no reason is chosen. A plain int would
        /// bind as 0 and pass.
        /// </summary>
        [Display(Name = "Contact reason")]
        [Required(ErrorMessage = "Required")]
        public int? ContactReasonId { get; set; }

        [StringLength(100, ErrorMessage = "The subject must be a string with a maximum length of 100 characters")]
        [Required(ErrorMessage = "Required")]
        public string Subject { get; set; }

        [Required(ErrorMessage = "Required")]
        [Display(Name = "Message")]
        public string Message1 { get; set; }
    }
}
