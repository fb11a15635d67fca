/*
 * Code-behind for the internal-movement form; the constructor only loads the view's XAML through
 * InitializeComponent.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Otus.Infraestrutura.Views;

namespace Otus.Modulo.EstoquesFisicos.Views
{
    public partial class MovimentacaoInternaFichaView
    {
        public MovimentacaoInternaFichaView()
        {
            InitializeComponent();
        }
    }
}
