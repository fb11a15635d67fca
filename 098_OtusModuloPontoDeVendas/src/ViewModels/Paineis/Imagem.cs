/*
 * Holds one image source shown in the point-of-sale rotating image list.
 */
using System.Windows.Media;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class Imagem
    {
        public ImageSource ImagemPontoDeVenda { get; set; }
    }
}
