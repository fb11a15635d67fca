/*
 * Partial view class whose constructor only builds its XAML layout.
 */
namespace Otus.Infraestrutura.Views.Estoques.Seriais {

   public partial class SerialListaView {
      public SerialListaView() {
         InitializeComponent();
      }

   }

}
