/*
 * CustomProperty names one property of a source object and adds a display name, category,
 * description, optional display type, read-only and visible flags, and an editor or converter
 * type. CustomPropertyCollection implements ICustomTypeDescriptor, so a PropertyGrid given it
 * lists only the entries that are visible and whose property exists on the source. Each listed
 * entry is wrapped in a private descriptor that reads and writes the source object through
 * reflection, ignoring the component the grid passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 属性栏中的一项：以显示名称、分类和说明显示源对象的一个属性
    /// </summary>
    public class CustomProperty
    {
        private string name;
        private string propertyName;
        private Type valueType;
        private bool readOnly;
        /// <summary>
        /// The first two constructors leave this at true.
        /// </summary>
        private bool visible = true;
        private string category;
        private string description;
        private object objectSource;
        private Type editorType;

        /// <summary>
        /// 按属性本身的类型显示和编辑
        /// </summary>
        public CustomProperty(string name, string propertyName, string category, string description, object objectSource)
            : this(name, propertyName, category, description, objectSource, null)
        {
        }

        /// <summary>
        /// editorType为UITypeEditor或TypeConverter
        /// </summary>
        public CustomProperty(string name, string propertyName, string category, string description, object objectSource, Type editorType)
        {
            this.name = name;
            this.propertyName = propertyName;
            this.category = category;
            this.description = description;
            this.objectSource = objectSource;
            this.editorType = editorType;
        }

        /// <summary>
        /// 以valueType显示（如以字符串显示），readOnly为只读
        /// </summary>
        public CustomProperty(string name, string[] propertyNames, Type valueType, object defaultValue, object value,
            bool readOnly, bool visible, string category, string description, object objectSource)
            : this(name, propertyNames[0], category, description, objectSource, null)
        {
            // Setting ValueType changes the type the grid sees; typeof(string) makes the
            // descriptor hand out the value's ToString.
            this.valueType = valueType;
            this.readOnly = readOnly;
            this.visible = visible;
        }

        public string Name { get { return name; } }
        public string PropertyName { get { return propertyName; } }
        public Type ValueType { get { return valueType; } }
        public bool ReadOnly { get { return readOnly; } }
        public bool Visible { get { return visible; } }
        public string Category { get { return category; } }
        public string Description { get { return description; } }
        public object ObjectSource { get { return objectSource; } }
        public Type EditorType { get { return editorType; } }
    }

    /// <summary>
    /// 交给属性栏的对象：只显示加入的属性
    /// </summary>
    public class CustomPropertyCollection : List<CustomProperty>, ICustomTypeDescriptor
    {
        /// <summary>
        /// Only GetProperties carries information; the other members return empty or null, so the
        /// grid falls back to its defaults.
        /// </summary>
        public AttributeCollection GetAttributes() { return AttributeCollection.Empty; }
        public string GetClassName() { return null; }
        public string GetComponentName() { return null; }
        public TypeConverter GetConverter() { return null; }
        public EventDescriptor GetDefaultEvent() { return null; }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return null; }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return EventDescriptorCollection.Empty; }
        public EventDescriptorCollection GetEvents() { return EventDescriptorCollection.Empty; }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> list = new List<PropertyDescriptor>();
            foreach (CustomProperty property in this)
            {
                // Invisible entries, and entries whose PropertyName is not a public property of
                // the source's runtime type, are left out; the attributes filter is ignored.
                if (property.Visible && property.ObjectSource.GetType().GetProperty(property.PropertyName) != null)
                {
                    list.Add(new CustomPropertyDescriptor(property));
                }
            }
            return new PropertyDescriptorCollection(list.ToArray());
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The collection itself is reported as the owner, so the component the grid passes
            // back is the collection, not the source.
            return this;
        }

        private class CustomPropertyDescriptor : PropertyDescriptor
        {
            private CustomProperty property;
            private System.Reflection.PropertyInfo info;

            public CustomPropertyDescriptor(CustomProperty property)
                : base(property.Name, new Attribute[] { new CategoryAttribute(property.Category), new DescriptionAttribute(property.Description) })
            {
                this.property = property;
                // Looked up once on the source's runtime type; GetProperties has already checked
                // that it exists.
                info = property.ObjectSource.GetType().GetProperty(property.PropertyName);
            }

            public override Type ComponentType { get { return typeof(CustomPropertyCollection); } }
            /// <summary>
            /// Read-only when flagged, or when the property has no setter.
            /// </summary>
            public override bool IsReadOnly { get { return property.ReadOnly || !info.CanWrite; } }
            /// <summary>
            /// ValueType, when given, overrides the property's own type.
            /// </summary>
            public override Type PropertyType { get { return property.ValueType ?? info.PropertyType; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }

            public override object GetValue(object component)
            {
                object value = info.GetValue(property.ObjectSource, null);
                // Example: an int 5 with ValueType string is returned as "5"; other values pass
                // through unchanged.
                if (property.ValueType == typeof(string) && value != null)
                {
                    return value.ToString();
                }
                return value;
            }

            public override void SetValue(object component, object value)
            {
                info.SetValue(property.ObjectSource, value, null);
                // Raising ValueChanged lets the grid and any other subscribers learn of the edit.
                OnValueChanged(component, EventArgs.Empty);
            }

            public override TypeConverter Converter
            {
                get
                {
                    if (property.EditorType != null && typeof(TypeConverter).IsAssignableFrom(property.EditorType))
                    {
                        // A new converter is created on each access; the true argument allows a
                        // non-public parameterless constructor.
                        return (TypeConverter)Activator.CreateInstance(property.EditorType, true);
                    }
                    return base.Converter;
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                // An editor is supplied only when the grid asks for a UITypeEditor and EditorType
                // is one.
                if (property.EditorType != null && typeof(UITypeEditor).IsAssignableFrom(property.EditorType)
                    && editorBaseType == typeof(UITypeEditor))
                {
                    return Activator.CreateInstance(property.EditorType, true);
                }
                return base.GetEditor(editorBaseType);
            }
        }
    }
}
