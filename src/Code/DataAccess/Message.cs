/*
 * An entity-mapped contact message that also serves as the contact form's model. Scalar properties
 * raise change notifications for the object context. ContactReasonsList builds the reason dropdown
 * from the cached reasons. Save and EmailAlradyExists each open their own short-lived context, one
 * to write the message and one to check its address. A POST request makes the dropdown reload the
 * reasons cache, so a posted form sees the current reasons.
 */
using System;
using System.Collections.Generic;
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
    [EdmEntityTypeAttribute(NamespaceName="MvcDemoModel", Name="Message")]
    [MetadataType(typeof(MessageMetaData))]
    public partial class Message : EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// This is the key property, so the setter reports a change only when the value differs;
        /// assigning the same id to a tracked entity leaves it unmodified.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int MessageId
        {
            get
            {
                return _MessageId;
            }
            set
            {
                if (_MessageId != value)
                {
                    this.ReportPropertyChanging("MessageId");
                    _MessageId = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("MessageId");
                }
            }
        }
        private int _MessageId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                // Passing false to SetValidValue refuses null because the column is mapped as
                // non-nullable; Email, Subject and Message1 follow the same rule.
                _Name = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
            }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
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
                _Email = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Email");
            }
        }
        private string _Email;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public int ContactReasonId
        {
            get
            {
                return _ContactReasonId;
            }
            set
            {
                this.ReportPropertyChanging("ContactReasonId");
                _ContactReasonId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ContactReasonId");
            }
        }
        private int _ContactReasonId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Subject
        {
            get
            {
                return _Subject;
            }
            set
            {
                this.ReportPropertyChanging("Subject");
                _Subject = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Subject");
            }
        }
        private string _Subject;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public string Message1
        {
            get
            {
                return _Message1;
            }
            set
            {
                this.ReportPropertyChanging("Message1");
                _Message1 = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Message1");
            }
        }
        private string _Message1;

        public IEnumerable<SelectListItem> ContactReasonsList
        {
            get
            {
                // A placeholder with an empty value comes first and is selected while
                // ContactReasonId is 0. One item per cached reason follows, selected when its id
                // matches. Ids are formatted with the invariant culture so the posted value parses
                // back the same way. The property reads HttpContext.Current, so it can only be
                // evaluated during a request.
                return new[] { new SelectListItem() { Selected = (ContactReasonId == 0), Text = "Select...", Value = string.Empty } }
                    .Union(
                        from c
                        in CacheManager.GetContactReasons(HttpContext.Current.Request.HttpMethod == "POST")
                        select new SelectListItem()
                        {
                            Selected = (c.ContactReasonId == ContactReasonId),
                            Text = c.ContactReasonText,
                            Value = c.ContactReasonId.ToString(CultureInfo.InvariantCulture)
                        });
            }
        }

        #endregion
        #region Navigation Properties

        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        [EdmRelationshipNavigationPropertyAttribute("MvcDemoModel", "FK_Messages_ContactReasons", "ContactReason")]
        public ContactReason ContactReason
        {
            get
            {
                // Reads and writes go through the relationship manager's reference for the
                // FK_Messages_ContactReasons role, not through ContactReasonId.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContactReason>("MvcDemoModel.FK_Messages_ContactReasons", "ContactReason").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ContactReason>("MvcDemoModel.FK_Messages_ContactReasons", "ContactReason").Value = value;
            }
        }

        #endregion

        public bool Save(out string saveResultMessage)
        {
            try
            {
                // Each call uses a fresh context: AddToMessages marks this entity as added,
                // SaveChanges writes it, and the context is then disposed.
                using (MvcDemoEntities context = new MvcDemoEntities())
                {
                    context.AddToMessages(this);
                    context.SaveChanges();
                }
                saveResultMessage = "Thank you, your message was sent";
                return true;
            }
            catch (Exception)
            {
                // Any failure from the context or the database is reported only through the false
                // result and a generic text; the exception itself is dropped.
                saveResultMessage = "There was an unexpected error while sending your message.";
                return false;
            }
        }

        public static bool EmailAlradyExists(string email, out string emailInUseMessage)
        {
            using (MvcDemoEntities context = new MvcDemoEntities())
            {
                // Any becomes an existence query, so no rows are loaded. For example, a first-time
                // sender gets false and a null message.
                bool exists = context.Messages.Any(m => m.Email == email);
                emailInUseMessage = exists ? "A message was already sent from this e-mail" : null;
                return exists;
            }
        }
    }
}
