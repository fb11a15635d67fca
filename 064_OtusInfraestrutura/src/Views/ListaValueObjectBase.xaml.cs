/*
 * Code-behind whose constructor only loads the XAML layout.
 */
using System.Windows.Controls;


namespace Otus.Infraestrutura.Views
{
    public partial class ListaValueObjectBase 
    {
        public ListaValueObjectBase()
        {
            InitializeComponent();
        }

    }
}
