/*
 * Code-behind for a WPF view; the constructor only builds the layout defined in its XAML, and
 * there is no other logic.
 */
using System.Windows.Controls;
using Otus.Infraestrutura.UserControls;
using DevExpress.Data;
using DevExpress.Xpf.Grid;

namespace Otus.Infraestrutura.Views.Estoques.Seriais {
   /// <summary>
   /// Interaction logic for SerialFichaView.xaml
   /// </summary>
   public partial class SerialFichaView {

      public SerialFichaView() {
         InitializeComponent();
      }
   }

}
