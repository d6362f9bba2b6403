// Stand-in for the model classes of the Teamcenter SOA client (Teamcenter is not available here).
// The client's model objects are the objects of the in-process Site: a property read gives the current value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Teamcenter.Soa.Client;

namespace Teamcenter.Soa.Client.Model
{
    /// <summary>
    /// A business object of the server.
    /// </summary>
    public class ModelObject
    {
        /// <summary>Gets the unique id.</summary>
        public string Uid { get; internal set; }

        /// <summary>Gets the type.</summary>
        public SoaType SoaType { get; internal set; }

        /// <summary>Gets the stored property values.</summary>
        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();

        /// <summary>Gets or sets the site that holds the object.</summary>
        internal Site Site { get; set; }

        /// <summary>Gets or sets a value indicating whether the object was deleted.</summary>
        internal bool IsDeleted { get; set; }

        /// <summary>
        /// Gets a property's current value.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <returns>The property; IsNull when it has no value.</returns>
        public Property GetProperty(string name)
        {
            // Reads the site on every call, so a property never has to be loaded first. The
            // Teamcenter client instead throws NotLoadedException for a property that was not
            // loaded.
            return new Property(this.Site.Read(this, name));
        }

        /// <summary>
        /// Gets a property's value as it is displayed.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <returns>The displayed value.</returns>
        public string GetPropertyDisplayableValue(string name)
        {
            var value = this.Site.Read(this, name);
            switch (value)
            {
                case null:
                    return string.Empty;
                case ModelObject modelObject:
                    return modelObject.GetPropertyDisplayableValue("object_string");
                case IEnumerable<ModelObject> modelObjects:
                    return string.Join(",", modelObjects.Select(m => m.GetPropertyDisplayableValue("object_string")));
                case DateTime date:
                    return date.ToString("dd-MMM-yyyy HH:mm", CultureInfo.InvariantCulture);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// The value of a property, converted on reading.
    /// </summary>
    public class Property
    {
        private readonly object m_Value;

        /// <summary>
        /// Initializes a new instance of the <see cref="Property"/> class.
        /// </summary>
        /// <param name="value">The stored value.</param>
        internal Property(object value)
        {
            this.m_Value = value;
        }

        /// <summary>Gets a value indicating whether the property has no value.</summary>
        public bool IsNull => this.m_Value == null;

        /// <summary>Gets the value as a string.</summary>
        public string StringValue => this.m_Value == null ? null : Convert.ToString(this.m_Value, CultureInfo.InvariantCulture);

        /// <summary>Gets the value as an integer.</summary>
        public int IntValue => this.m_Value == null ? 0 : Convert.ToInt32(this.m_Value, CultureInfo.InvariantCulture);

        /// <summary>Gets the value as a boolean.</summary>
        public bool BoolValue => this.m_Value != null && Convert.ToBoolean(this.m_Value, CultureInfo.InvariantCulture);

        /// <summary>Gets the value as a double.</summary>
        public double DoubleValue => this.m_Value == null ? 0 : Convert.ToDouble(this.m_Value, CultureInfo.InvariantCulture);

        /// <summary>Gets the value as a float.</summary>
        public float FloatValue => this.m_Value == null ? 0 : Convert.ToSingle(this.m_Value, CultureInfo.InvariantCulture);

        /// <summary>Gets the value as a character.</summary>
        public char CharValue => this.m_Value is string text ? (text.Length > 0 ? text[0] : '\0') : this.m_Value == null ? '\0' : Convert.ToChar(this.m_Value, CultureInfo.InvariantCulture);

        /// <summary>Gets the value as a date.</summary>
        public DateTime DateValue => this.m_Value == null ? DateTime.MinValue : Convert.ToDateTime(this.m_Value, CultureInfo.InvariantCulture);

        /// <summary>Gets the value as a reference.</summary>
        public ModelObject ModelObjectValue => this.m_Value as ModelObject;

        /// <summary>Gets the value as references; empty when there are none.</summary>
        public ModelObject[] ModelObjectArrayValue => (this.m_Value as IEnumerable<ModelObject>)?.ToArray() ?? new ModelObject[0];
    }

    /// <summary>
    /// One partial error of a service call.
    /// </summary>
    public class ErrorStack
    {
        /// <summary>Gets or sets the error codes.</summary>
        public int[] Codes { get; set; }

        /// <summary>Gets or sets the messages.</summary>
        public string[] Messages { get; set; }

        /// <summary>Gets or sets the codes with their messages.</summary>
        public ErrorValue[] ErrorValues { get; set; }

        /// <summary>Gets or sets the object the error concerns.</summary>
        public ModelObject AssociatedObject { get; set; }
    }

    /// <summary>
    /// An error code with its message.
    /// </summary>
    public class ErrorValue
    {
        /// <summary>Gets or sets the code.</summary>
        public int Code { get; set; }

        /// <summary>Gets or sets the message.</summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// The objects and partial errors that a service call returns.
    /// </summary>
    public class ServiceData
    {
        private readonly List<ErrorStack> m_PartialErrors = new List<ErrorStack>();
        private readonly List<ModelObject> m_CreatedObjects = new List<ModelObject>();
        private readonly List<ModelObject> m_PlainObjects = new List<ModelObject>();

        /// <summary>
        /// Gets the number of partial errors.
        /// </summary>
        /// <returns>The number.</returns>
        public int sizeOfPartialErrors()
        {
            return this.m_PartialErrors.Count;
        }

        /// <summary>
        /// Gets a partial error.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The error.</returns>
        public ErrorStack GetPartialError(int index)
        {
            return this.m_PartialErrors[index];
        }

        /// <summary>
        /// Gets a created object.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The object, or null.</returns>
        public ModelObject GetCreatedObject(int index)
        {
            return index < this.m_CreatedObjects.Count ? this.m_CreatedObjects[index] : null;
        }

        /// <summary>
        /// Gets a plain object.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The object, or null.</returns>
        public ModelObject GetPlainObject(int index)
        {
            return index < this.m_PlainObjects.Count ? this.m_PlainObjects[index] : null;
        }

        /// <summary>
        /// Adds a partial error.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="message">The message.</param>
        /// <param name="associatedObject">The object it concerns.</param>
        internal void AddError(int code, string message, ModelObject associatedObject = null)
        {
            this.m_PartialErrors.Add(new ErrorStack
            {
                Codes = new[] { code },
                Messages = new[] { message },
                ErrorValues = new[] { new ErrorValue { Code = code, Message = message } },
                AssociatedObject = associatedObject
            });
        }

        /// <summary>
        /// Adds a created object.
        /// </summary>
        /// <param name="modelObject">The object.</param>
        internal void AddCreated(ModelObject modelObject)
        {
            this.m_CreatedObjects.Add(modelObject);
        }

        /// <summary>
        /// Adds a plain object.
        /// </summary>
        /// <param name="modelObject">The object.</param>
        internal void AddPlain(ModelObject modelObject)
        {
            this.m_PlainObjects.Add(modelObject);
        }
    }

    /// <summary>
    /// A business object type of the server's metamodel.
    /// </summary>
    public class SoaType
    {
        /// <summary>Gets the name.</summary>
        public string Name { get; internal set; }

        /// <summary>Gets the class name, the name.</summary>
        public string ClassName => this.Name;

        /// <summary>Gets the display name.</summary>
        public string UIFValue { get; internal set; }

        /// <summary>Gets or sets the parent type.</summary>
        internal SoaType Parent { get; set; }

        /// <summary>Gets the type's own property definitions.</summary>
        internal Dictionary<string, PropertyDescription> Properties { get; } = new Dictionary<string, PropertyDescription>();

        /// <summary>
        /// Determines whether this type is the named type or derives from it.
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <returns>True if it is.</returns>
        public bool IsInstanceOf(string typeName)
        {
            for (var type = this; type != null; type = type.Parent)
            {
                if (type.Name == typeName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the definition of a property, own or inherited.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        /// <returns>The definition, or null.</returns>
        public PropertyDescription GetPropDesc(string propertyName)
        {
            for (var type = this; type != null; type = type.Parent)
            {
                if (type.Properties.TryGetValue(propertyName, out var description))
                {
                    return description;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// The definition of a property.
    /// </summary>
    public class PropertyDescription
    {
        /// <summary>Gets the display name.</summary>
        public string UiName { get; internal set; }

        /// <summary>Gets the initial value.</summary>
        public string InitialValue { get; internal set; }

        /// <summary>Gets the lowest value.</summary>
        public string MinValue { get; internal set; }

        /// <summary>Gets the highest value.</summary>
        public string MaxValue { get; internal set; }

        /// <summary>Gets the longest value.</summary>
        public int MaxLength { get; internal set; }

        /// <summary>Gets a value indicating whether a value is required.</summary>
        public bool Required { get; internal set; }

        /// <summary>Gets the value type, numbered as Teamcenter's (1 char ... 8 string, 9-11 references, 12 text).</summary>
        internal int ValueType { get; set; }

        /// <summary>Gets the property kind (1 attribute, 2 reference, 4 compound, 5 runtime).</summary>
        internal int PropType { get; set; }

        /// <summary>Gets a value indicating whether the property holds a list of values.</summary>
        internal bool IsArray { get; set; }

        /// <summary>Gets a value indicating whether the property is displayed.</summary>
        internal bool IsDisplayable { get; set; }

        /// <summary>Gets a value indicating whether the property can be changed.</summary>
        internal bool IsModifiable { get; set; }

        /// <summary>Gets the list of values attached to the property.</summary>
        internal ModelObject Lov { get; set; }
    }

    /// <summary>
    /// The client's view of the server's metamodel.
    /// </summary>
    public class ClientMetaModel
    {
        private readonly Site m_Site;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientMetaModel"/> class.
        /// </summary>
        /// <param name="site">The site.</param>
        internal ClientMetaModel(Site site)
        {
            this.m_Site = site;
        }

        /// <summary>
        /// Gets a type by name.
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <param name="connection">The connection.</param>
        /// <returns>The type, or null if unknown.</returns>
        public SoaType GetType(string typeName, Connection connection)
        {
            return typeName != null && this.m_Site.Types.TryGetValue(typeName, out var type) ? type : null;
        }
    }
}

namespace Teamcenter.Soa.Client.Model.Strong
{
    /// <summary>An item.</summary>
    public class Item : ModelObject
    {
        /// <summary>Gets the revisions, oldest first.</summary>
        public ItemRevision[] Revision_list => this.GetProperty("revision_list").ModelObjectArrayValue.Cast<ItemRevision>().ToArray();
    }

    /// <summary>An item revision.</summary>
    public class ItemRevision : ModelObject
    {
        /// <summary>Gets the id of the revision's item.</summary>
        public string Item_id => this.GetProperty("item_id").StringValue;
    }

    /// <summary>A dataset.</summary>
    public class Dataset : ModelObject
    {
        /// <summary>Gets the highest version number.</summary>
        public int Highest_rev_prop => this.GetProperty("highest_rev_prop").IntValue;

        /// <summary>Gets the versions, oldest first.</summary>
        public ModelObject[] Revisions_prop => this.GetProperty("revisions_prop").ModelObjectArrayValue;
    }

    /// <summary>A folder.</summary>
    public class Folder : ModelObject
    {
    }

    /// <summary>A user.</summary>
    public class User : ModelObject
    {
    }

    /// <summary>A project.</summary>
    public class TC_Project : ModelObject
    {
        /// <summary>Gets the project id.</summary>
        public string Project_id => this.GetProperty("project_id").StringValue;

        /// <summary>Gets the project name.</summary>
        public string Project_name => this.GetProperty("project_name").StringValue;
    }

    /// <summary>A saved query.</summary>
    public class ImanQuery : ModelObject
    {
    }
}
