/*
 * Code-behind for a WPF view; the constructor only calls InitializeComponent to build the XAML
 * layout, and the class holds no other state or logic.
 */
using System.Windows;
using System.Windows.Controls;
using MelriRa.Infrastructure.Crosscutting.Style.Enums;
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views.Estoques.Seriais {
   /// <summary>
   /// Interaction logic for SerialView.xaml
   /// </summary>
   public partial class SerialView {

      public SerialView() {
         InitializeComponent();
      }
   }
}
