/*
 * User entity mapped to the MvcDemoModel "User" type, with its validation, persistence and role
 * dropdown data. Each mapped setter brackets the field write with ReportPropertyChanging and
 * ReportPropertyChanged so Entity Framework change tracking sees the edit. Data-annotation rules
 * come from UserMetaData through the MetadataType attribute. Validate adds a username-uniqueness
 * check, and Save writes through a fresh UnitOfWork. The UserRole navigation goes through the
 * FK_Users_UserRoles relationship.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Objects.DataClasses;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Mvc;
using System.Xml.Serialization;
using HelloWorld.Code.Util;

namespace HelloWorld.Code.DataAccess
{
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="MvcDemoModel", Name="User")]
    [MetadataType(typeof(UserMetaData))]
    public partial class User : EntityObject, IValidatableObject
    {
        #region Factory Method

        /// <summary>
        /// Every value goes through the property setters, so each assignment raises change
        /// notifications. Email is not a parameter and stays null, which its IsNullable=true
        /// mapping allows.
        /// </summary>
        public static User CreateUser(int userId, string firstName, string lastName, string username, string password, int userRoleId, bool deleted)
        {
            User user = new User();
            user.UserId = userId;
            user.FirstName = firstName;
            user.LastName = lastName;
            user.Username = username;
            user.Password = password;
            user.UserRoleId = userRoleId;
            user.Deleted = deleted;
            return user;
        }

        #endregion
        #region Primitive Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                // Only UserId skips notification when the value is unchanged; the other setters
                // report a change even when the same value is assigned again.
                if (_UserId != value)
                {
                    this.ReportPropertyChanging("UserId");
                    _UserId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("UserId");
                }
            }
        }
        private int _UserId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                this.ReportPropertyChanging("FirstName");
                // With isNullable false, SetValidValue rejects a null string by throwing, so
                // FirstName, LastName, Username and Password can never hold null.
                _FirstName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("FirstName");
            }
        }
        private string _FirstName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                this.ReportPropertyChanging("LastName");
                _LastName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("LastName");
            }
        }
        private string _LastName;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Email
        {
            get
            {
                return _Email;
            }
            set
            {
                this.ReportPropertyChanging("Email");
                // Passing true lets Email be cleared to null, matching its nullable mapping.
                _Email = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Email");
            }
        }
        private string _Email;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Username
        {
            get
            {
                return _Username;
            }
            set
            {
                this.ReportPropertyChanging("Username");
                _Username = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Username");
            }
        }
        private string _Username;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                this.ReportPropertyChanging("Password");
                _Password = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Password");
            }
        }
        private string _Password;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int UserRoleId
        {
            get
            {
                return _UserRoleId;
            }
            set
            {
                this.ReportPropertyChanging("UserRoleId");
                _UserRoleId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("UserRoleId");
            }
        }
        private int _UserRoleId;
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public bool Deleted
        {
            get
            {
                return _Deleted;
            }
            set
            {
                this.ReportPropertyChanging("Deleted");
                _Deleted = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Deleted");
            }
        }
        private bool _Deleted;

        /// <summary>
        /// Carries no EdmScalarProperty attribute, so it is not part of the mapped entity and is
        /// not stored with the other columns.
        /// </summary>
        public String UrlReferrer { get; set; }

        public IEnumerable<SelectListItem> UserRolesList
        {
            get
            {
                // Starts with a "Select..." item whose value is empty; it is selected only while
                // UserRoleId is 0. The argument passed to GetUserRoles is true only when the
                // current request is a POST. HttpContext.Current must be available, so this works
                // only during a web request.
                return new[] { new SelectListItem() { Selected = (UserRoleId == 0), Text = "Select...", Value = string.Empty } }
                    .Union(
                        from c 
                        in CacheManager.GetUserRoles(HttpContext.Current.Request.HttpMethod == "POST")
                        select new SelectListItem() 
                        {
                            // An item is selected when its role id equals UserRoleId. For example,
                            // with UserRoleId 2, the role with id 2 is selected with Value "2",
                            // and the placeholder is not.
                            Selected = (c.UserRoleId == UserRoleId),
                            Text = c.UserRoleName,
                            Value = c.UserRoleId.ToString(CultureInfo.InvariantCulture)
                        });
            }
            
        }
    
        #endregion
        #region Navigation Properties
    
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationPropertyAttribute("MvcDemoModel", "FK_Users_UserRoles", "UserRole")]
        public UserRole UserRole
        {
            get
            {
                // Reads the related UserRole through the relationship's EntityReference. Assigning
                // a value sets that reference instead of UserRoleId directly.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserRole>("MvcDemoModel.FK_Users_UserRoles", "UserRole").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserRole>("MvcDemoModel.FK_Users_UserRoles", "UserRole").Value = value;
            }
        }
        /// <summary>
        /// Exposes the raw EntityReference, for example to load the role or read its key. A null
        /// assignment is ignored, so the existing reference is kept.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMember]
        public EntityReference<UserRole> UserRoleReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserRole>("MvcDemoModel.FK_Users_UserRoles", "UserRole");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserRole>("MvcDemoModel.FK_Users_UserRoles", "UserRole", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// UserId 0 marks a user that is not yet stored, so it is inserted; any other id is
        /// updated. Changes are committed only by unitOfWork.Save, and the unit of work is disposed
        /// after each call.
        /// </summary>
        public void Save()
        {
            using (UnitOfWork unitOfWork = new UnitOfWork())
            {
                IRepository<User> userRepository = unitOfWork.GetUserRepository;
                if (UserId == 0)
                    userRepository.Insert(this);
                else
                    userRepository.Update(this);

                unitOfWork.Save();
            }
        }

        /// <summary>
        /// Looks for other users, excluding this UserId, whose Username matches ignoring case under
        /// the current culture. For example, "Alice" conflicts with a stored "alice" that has a
        /// different id. Because this is an iterator, the query runs only when the results are
        /// enumerated, and the UnitOfWork is disposed when enumeration ends.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            using (UnitOfWork unitOfWork = new UnitOfWork())
            {
                IRepository<User> userRepository = unitOfWork.GetUserRepository;
                IList<User> usersWithSameUsername = userRepository.Search(
                    u => u.UserId != this.UserId &&
                        String.Compare(u.Username, this.Username,
                        StringComparison.CurrentCultureIgnoreCase) == 0, null, null);
                // At most one error is returned, and it is attached to the Username field.
                if(usersWithSameUsername.Count > 0)
                {
                    yield return new ValidationResult(
                        "Username already taken. Please choose another username.",
                        new[] { "Username" });
                }
            }
        }
    }

    /// <summary>
    /// Holds annotation rules only; each property name must match a User property for MetadataType
    /// to apply its attributes.
    /// </summary>
    public class UserMetaData
    {
        [Required(ErrorMessage = "Required")]
        [Display(Name = "First Name")]
        [StringLength(100, MinimumLength = 3, ErrorMessage = "The first name must be a string of at least 3 characters and at most 100 characters")]
        public string FirstName { get; set; }

        [Required(ErrorMessage = "Required")]
        [Display(Name = "Last Name")]
        [StringLength(100, MinimumLength = 3, ErrorMessage = "The last name must be a string of at least 3 characters and at most 100 characters")]
        public string LastName { get; set; }

        /// <summary>
        /// Required here even though the entity mapping allows null. The value must also match the
        /// pattern and be at most 100 characters.
        /// </summary>
        [Display(Name = "E-mail")]
        [RegularExpression(@"^\w+([-+.]*[\w-]+)*@(\w+([-.]?\w+)){1,}\.\w{2,4}$", ErrorMessage = "Invalid e-mail")]
        [StringLength(100, ErrorMessage = "The e-mail can't have more than 100 characters")]
        [Required(ErrorMessage = "Required")]
        public string Email { get; set; }

        [Required(ErrorMessage = "Required")]
        [StringLength(50, MinimumLength = 3, ErrorMessage = "The username must be a string of at least 3 characters and at most 50 characters")]
        public string Username { get; set; }

        [Required(ErrorMessage = "Required")]
        [StringLength(50, MinimumLength = 3, ErrorMessage = "The password must be a string of at least 3 characters and at most 50 characters")]
        public string Password { get; set; }

        /// <summary>
        /// Range 1 to 2 rejects the placeholder value 0 from UserRolesList, reporting it as
        /// "Required".
        /// </summary>
        [Required(ErrorMessage = "Required")]
        [Display(Name = "User role")]
        [Range(1, 2, ErrorMessage = "Required")]
        public int UserRoleId { get; set; }
    }  
}
