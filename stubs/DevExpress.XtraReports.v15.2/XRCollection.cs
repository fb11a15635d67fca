// Stand-in for the typed collections of DevExpress.XtraReports.v15.2 (controls, bands, rows, cells,
// bindings, rules, fields): a list that accepts Add and AddRange as the designer code calls them and,
// for child controls, keeps each item's Parent.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public class XRCollection<T> : Collection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }
    }

    public class XRControlCollection<T> : XRCollection<T> where T : XRControl
    {
        private readonly XRControl _owner;

        public XRControlCollection(XRControl owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.Parent = _owner;
        }

        protected override void SetItem(int index, T item)
        {
            this[index].Parent = null;
            base.SetItem(index, item);
            item.Parent = _owner;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
                item.Parent = null;
            base.ClearItems();
        }
    }

    public class XRControlCollection : XRControlCollection<XRControl>
    {
        public XRControlCollection(XRControl owner) : base(owner)
        {
        }
    }

    public class BandCollection : XRControlCollection<Band>
    {
        public BandCollection(XRControl owner) : base(owner)
        {
        }
    }

    public class SubBandCollection : XRControlCollection<SubBand>
    {
        public SubBandCollection(XRControl owner) : base(owner)
        {
        }
    }

    public class XRTableRowCollection : XRControlCollection<XRTableRow>
    {
        public XRTableRowCollection(XRControl owner) : base(owner)
        {
        }
    }

    public class XRTableCellCollection : XRControlCollection<XRTableCell>
    {
        public XRTableCellCollection(XRControl owner) : base(owner)
        {
        }
    }

    public class XRBindingCollection : XRCollection<XRBinding>
    {
        public void Add(string propertyName, object dataSource, string dataMember)
        {
            Add(new XRBinding(propertyName, dataSource, dataMember));
        }
    }

    public class FormattingRuleCollection : XRCollection<FormattingRule>
    {
    }

    public class CalculatedFieldCollection : XRCollection<CalculatedField>
    {
    }

    public class GroupFieldCollection : XRCollection<GroupField>
    {
    }
}
