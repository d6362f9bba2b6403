using System.Collections.Generic;

namespace Siemens.Automation.TcGateway.Basic
{
    /// <summary>
    /// The mapped properties of one level of an item type.
    /// </summary>
    public interface ITcAdditionalProperties
    {
        /// <summary>Gets or sets the type name.</summary>
        string Name { get; set; }

        /// <summary>Gets or sets the type's display name.</summary>
        string DisplayName { get; set; }

        /// <summary>Gets or sets the level the properties are on.</summary>
        TcPropertyMappingLevel PropertyMappingLevel { get; set; }

        /// <summary>Gets the mapped properties.</summary>
        List<ITcProperty> MappedPropertiesList { get; }
    }

    /// <summary>
    /// The mapped properties of one level of an item type.
    /// </summary>
    public class TcAdditionalProperties : ITcAdditionalProperties
    {
        /// <inheritdoc/>
        public string Name { get; set; }

        /// <inheritdoc/>
        public string DisplayName { get; set; }

        /// <inheritdoc/>
        public TcPropertyMappingLevel PropertyMappingLevel { get; set; }

        /// <inheritdoc/>
        public List<ITcProperty> MappedPropertiesList { get; } = new List<ITcProperty>();
    }

    /// <summary>
    /// A mapped property, its definition and value.
    /// </summary>
    public interface ITcProperty
    {
        /// <summary>Gets or sets the name.</summary>
        string Name { get; set; }

        /// <summary>Gets or sets the display name.</summary>
        string DisplayName { get; set; }

        /// <summary>Gets or sets the value.</summary>
        object Value { get; set; }

        /// <summary>Gets or sets the lowest value.</summary>
        string LowerBound { get; set; }

        /// <summary>Gets or sets the highest value.</summary>
        string UpperBound { get; set; }

        /// <summary>Gets or sets the longest value.</summary>
        int MaxFieldLength { get; set; }

        /// <summary>Gets or sets the value type.</summary>
        TcMappedAttributeType PropertyType { get; set; }

        /// <summary>Gets or sets whether a value is required.</summary>
        bool IsRequired { get; set; }

        /// <summary>Gets or sets whether it is a compound property.</summary>
        bool IsCompoundProperty { get; set; }

        /// <summary>Gets or sets whether it is read-only.</summary>
        bool IsReadOnly { get; set; }

        /// <summary>Gets or sets the list of values, if any.</summary>
        ITcPropertyListOfValues LovAttributeValue { get; set; }
    }

    /// <summary>
    /// A mapped property, its definition and value.
    /// </summary>
    public class TcProperty : ITcProperty
    {
        /// <inheritdoc/>
        public string Name { get; set; }

        /// <inheritdoc/>
        public string DisplayName { get; set; }

        /// <inheritdoc/>
        public object Value { get; set; }

        /// <inheritdoc/>
        public string LowerBound { get; set; }

        /// <inheritdoc/>
        public string UpperBound { get; set; }

        /// <inheritdoc/>
        public int MaxFieldLength { get; set; }

        /// <inheritdoc/>
        public TcMappedAttributeType PropertyType { get; set; }

        /// <inheritdoc/>
        public bool IsRequired { get; set; }

        /// <inheritdoc/>
        public bool IsCompoundProperty { get; set; }

        /// <inheritdoc/>
        public bool IsReadOnly { get; set; }

        /// <inheritdoc/>
        public ITcPropertyListOfValues LovAttributeValue { get; set; }
    }

    /// <summary>
    /// A list of values of a property.
    /// </summary>
    public interface ITcPropertyListOfValues
    {
        /// <summary>Gets the values.</summary>
        IList<object> ListOfValues { get; }

        /// <summary>Gets the display values.</summary>
        List<string> ListOfDisplayValues { get; }

        /// <summary>Gets the descriptions.</summary>
        List<string> ListOfDescriptions { get; }

        /// <summary>Gets or sets how the list is used.</summary>
        ListofValuesUsage LOVUsage { get; set; }

        /// <summary>Gets or sets the lower limit of a range.</summary>
        object LowerLimit { get; set; }

        /// <summary>Gets or sets the upper limit of a range.</summary>
        object UpperLimit { get; set; }
    }

    /// <summary>
    /// A list of values of a property.
    /// </summary>
    public class TcPropertyListOfValues : ITcPropertyListOfValues
    {
        /// <inheritdoc/>
        public IList<object> ListOfValues { get; } = new List<object>();

        /// <inheritdoc/>
        public List<string> ListOfDisplayValues { get; } = new List<string>();

        /// <inheritdoc/>
        public List<string> ListOfDescriptions { get; } = new List<string>();

        /// <inheritdoc/>
        public ListofValuesUsage LOVUsage { get; set; }

        /// <inheritdoc/>
        public object LowerLimit { get; set; }

        /// <inheritdoc/>
        public object UpperLimit { get; set; }
    }
}
