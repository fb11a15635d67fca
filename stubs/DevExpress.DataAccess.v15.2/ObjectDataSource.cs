// Stand-in for DevExpress.DataAccess.ObjectBinding.ObjectDataSource and ObjectConstructorInfo
// (DevExpress.DataAccess.v15.2): names the object or type that a report reads its records from, and how
// to construct it, as the designer code sets them.
using System.ComponentModel;

namespace DevExpress.DataAccess.ObjectBinding
{
    public class ObjectDataSource : Component, ISupportInitialize
    {
        public ObjectDataSource(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; }
        public object DataSource { get; set; }
        public ObjectConstructorInfo Constructor { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ObjectConstructorInfo
    {
    }
}
