/*
 * Stand-in for the host SDK's namespace DesktopHelp.CustomProperty: an object whose properties are
 * a list of descriptors made at run time, such a descriptor, and a drop-down editor that picks a
 * value by its key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DesktopHelp.CustomProperty
{
    public class CCustomProperty : ICustomTypeDescriptor
    {
        protected PropertyDescriptorCollection m_PropertyColl = new PropertyDescriptorCollection(null);

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public PropertyDescriptorCollection GetProperties() { return m_PropertyColl; }
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return m_PropertyColl; }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }

    public abstract class CCustomPropertyDescriptor : PropertyDescriptor
    {
        private readonly Type m_PropertyType;

        protected CCustomPropertyDescriptor(string strName, Type vType)
            : base(strName, null)
        {
            m_PropertyType = vType;
        }

        public override Type ComponentType { get { return typeof(CCustomProperty); } }
        public override bool IsReadOnly { get { return false; } }
        public override Type PropertyType { get { return m_PropertyType; } }
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
    }

    /// <summary>Lists the dictionary's keys in a drop-down; picking one gives that key's value.</summary>
    public class CListPropertyEditor : UITypeEditor
    {
        private readonly Dictionary<string, object> m_Dic;

        public CListPropertyEditor(Dictionary<string, object> vDic)
        {
            m_Dic = vDic;
        }

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = provider == null ? null
                : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (service == null)
            {
                return value;
            }
            ListBox list = new ListBox();
            list.BorderStyle = BorderStyle.None;
            foreach (string key in m_Dic.Keys)
            {
                list.Items.Add(key);
            }
            list.SelectedItem = value as string;
            list.Click += delegate { service.CloseDropDown(); };
            service.DropDownControl(list);
            string picked = list.SelectedItem as string;
            return picked == null ? value : m_Dic[picked];
        }
    }
}
