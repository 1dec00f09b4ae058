/*
 * An entity-mapped user role: an integer key, a required name, and the users linked through the
 * FK_Users_UserRoles relationship. Scalar setters report changes to the owning context so edits
 * are tracked. The users collection is served by the relationship manager rather than a field.
 * CacheManager.GetUserRoles keeps a list of these roles for reuse across requests.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace HelloWorld.Code.DataAccess
{
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="MvcDemoModel", Name="UserRole")]
    public partial class UserRole : EntityObject
    {
        #region Primitive Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int UserRoleId
        {
            get
            {
                return _UserRoleId;
            }
            set
            {
                // The key setter skips notification when the value is unchanged, unlike the name
                // setter, which reports every assignment.
                if (_UserRoleId != value)
                {
                    this.ReportPropertyChanging("UserRoleId");
                    _UserRoleId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("UserRoleId");
                }
            }
        }
        private int _UserRoleId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string UserRoleName
        {
            get
            {
                return _UserRoleName;
            }
            set
            {
                this.ReportPropertyChanging("UserRoleName");
                // SetValidValue with false refuses null because the column is not nullable.
                _UserRoleName = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("UserRoleName");
            }
        }
        private string _UserRoleName;

        #endregion
        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationPropertyAttribute("MvcDemoModel", "FK_Users_UserRoles", "Users")]
        public EntityCollection<User> Users
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<User>("MvcDemoModel.FK_Users_UserRoles", "Users");
            }
            set
            {
                // A null assignment is ignored, so the existing related collection stays in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<User>("MvcDemoModel.FK_Users_UserRoles", "Users", value);
                }
            }
        }

        #endregion
    }
}
