using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace HelloWorld.Code.DataAccess
{
    [EdmEntityTypeAttribute(NamespaceName="MvcDemoModel", Name="ContactReason")]
    [Serializable()]
    [DataContract(IsReference=true)]
    public partial class ContactReason : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ContactReason object.
        /// </summary>
        /// <param name="contactReasonId">Initial value of the ContactReasonId property.</param>
        /// <param name="contactReasonText">Initial value of the ContactReasonText property.</param>
        public static ContactReason CreateContactReason(global::System.Int32 contactReasonId, global::System.String contactReasonText)
        {
            // Only the two non-nullable properties are set.
            ContactReason contactReason = new ContactReason();
            contactReason.ContactReasonId = contactReasonId;
            contactReason.ContactReasonText = contactReasonText;
            return contactReason;
        }

        #endregion
        #region Primitive Properties
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 ContactReasonId
        {
            get
            {
                return _ContactReasonId;
            }
            set
            {
                // The key setter skips change reporting when the value is unchanged. The other
                // setters report on every assignment.
                if (_ContactReasonId != value)
                {
                    // The partial hook runs before ReportPropertyChanging. It receives the new
                    // value while the field still holds the old one.
                    OnContactReasonIdChanging(value);
                    ReportPropertyChanging("ContactReasonId");
                    _ContactReasonId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("ContactReasonId");
                    OnContactReasonIdChanged();
                }
            }
        }
        private global::System.Int32 _ContactReasonId;
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String ContactReasonText
        {
            get
            {
                return _ContactReasonText;
            }
            set
            {
                // There is no equality check here, so assigning the same text still raises change
                // notifications.
                OnContactReasonTextChanging(value);
                ReportPropertyChanging("ContactReasonText");
                // Passing false rejects null, matching IsNullable=false on the column.
                _ContactReasonText = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("ContactReasonText");
                OnContactReasonTextChanged();
            }
        }
        private global::System.String _ContactReasonText;

        #endregion

        #region Navigation Properties
    
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("MvcDemoModel", "FK_Messages_ContactReasons", "Messages")]
        public EntityCollection<Message> Messages
        {
            get
            {
                // The relationship name must match the assembly-level EdmRelationshipAttribute in
                // MvcDemoEntities.cs, qualified with MvcDemoModel. On that relationship each
                // message has exactly one reason.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Message>("MvcDemoModel.FK_Messages_ContactReasons", "Messages");
            }
            set
            {
                // Assigning null is ignored and the current collection stays attached.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Message>("MvcDemoModel.FK_Messages_ContactReasons", "Messages", value);
                }
            }
        }

        #endregion
        #region Extension Methods
        /// <summary>
        /// Defines an extension method for the entity. This method will be called before the ContactReasonId property is set.
        /// </summary>
        partial void OnContactReasonIdChanging(Int32 value);

        /// <summary>
        /// Defines an extension method for the entity. This method will be called after the ContactReasonId property is set.
        /// </summary>
        partial void OnContactReasonIdChanged();

        /// <summary>
        /// Defines an extension method for the entity. This method will be called before the ContactReasonText property is set.
        /// </summary>
        partial void OnContactReasonTextChanging(String value);

        /// <summary>
        /// Defines an extension method for the entity. This method will be called after the ContactReasonText property is set.
        /// </summary>
        partial void OnContactReasonTextChanged();
        #endregion
    
    }
}
