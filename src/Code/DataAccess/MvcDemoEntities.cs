using System.Data.EntityClient;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using HelloWorld.Code.DataAccess;

[assembly: EdmSchemaAttribute()]
[assembly: EdmRelationshipAttribute("MvcDemoModel", "FK_Messages_ContactReasons", "ContactReason", RelationshipMultiplicity.One, typeof(ContactReason), "Messages", RelationshipMultiplicity.Many, typeof(Message), true)]
[assembly: EdmRelationshipAttribute("MvcDemoModel", "FK_Users_UserRoles", "UserRole", RelationshipMultiplicity.One, typeof(UserRole), "Users", RelationshipMultiplicity.Many, typeof(User), true)]

namespace HelloWorld.Code.DataAccess
{
    public partial class MvcDemoEntities : ObjectContext
    {
        #region Constructors

        /// <summary>
        /// Initializes a new MvcDemoEntities object using the connection string found in the 'MvcDemoEntities' section of the application configuration file.
        /// </summary>
        public MvcDemoEntities() : 
                base("name=MvcDemoEntities", "MvcDemoEntities")
        {
            // Lazy loading lets navigation properties such as User.UserRole and
            // ContactReason.Messages load on first access. That only works while this context has
            // not been disposed. The second base argument is the default container name, which
            // lets the set names below resolve without a prefix.
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new MvcDemoEntities object.
        /// </summary>
        public MvcDemoEntities(string connectionString) : 
                base(connectionString, "MvcDemoEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        /// <summary>
        /// Initialize a new MvcDemoEntities object.
        /// </summary>
        public MvcDemoEntities(EntityConnection connection) : 
                base(connection, "MvcDemoEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }

        #endregion

        #region ObjectSet Properties

        public ObjectSet<ContactReason> ContactReasons
        {
            get
            {
                // Each set is created on first access and then reused for the lifetime of this
                // context.
                if ((_ContactReasons == null))
                {
                    _ContactReasons = base.CreateObjectSet<ContactReason>("ContactReasons");
                }
                return _ContactReasons;
            }
        }
        private ObjectSet<ContactReason> _ContactReasons;

        public ObjectSet<Message> Messages
        {
            get
            {
                if ((_Messages == null))
                {
                    _Messages = base.CreateObjectSet<Message>("Messages");
                }
                return _Messages;
            }
        }
        private ObjectSet<Message> _Messages;

        public ObjectSet<UserRole> UserRoles
        {
            get
            {
                if ((_UserRoles == null))
                {
                    _UserRoles = base.CreateObjectSet<UserRole>("UserRoles");
                }
                return _UserRoles;
            }
        }
        private ObjectSet<UserRole> _UserRoles;

        public ObjectSet<User> Users
        {
            get
            {
                if ((_Users == null))
                {
                    _Users = base.CreateObjectSet<User>("Users");
                }
                return _Users;
            }
        }
        private ObjectSet<User> _Users;

        #endregion
        #region AddTo Methods
    
        /// <summary>
        /// Method for adding a new object to the ContactReasons EntitySet.
        /// </summary>
        public void AddToContactReasons(ContactReason contactReason)
        {
            // The set name must match the string used in CreateObjectSet. The entity joins the
            // context in the Added state and is written on the next save.
            base.AddObject("ContactReasons", contactReason);
        }
    
        /// <summary>
        /// Method for adding a new object to the Messages EntitySet.
        /// </summary>
        public void AddToMessages(Message message)
        {
            base.AddObject("Messages", message);
        }
    
        /// <summary>
        /// Method for adding a new object to the UserRoles EntitySet.
        /// </summary>
        public void AddToUserRoles(UserRole userRole)
        {
            base.AddObject("UserRoles", userRole);
        }
    
        /// <summary>
        /// Method for adding a new object to the Users EntitySet.
        /// </summary>
        public void AddToUsers(User user)
        {
            base.AddObject("Users", user);
        }

        #endregion
    }
}
