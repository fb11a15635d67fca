/*
 * Holds a bitmap together with its file name. The auto-properties raise no change notification
 * when they are reassigned.
 */
using DevExpress.Mvvm;
using System.Windows.Media.Imaging;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class ImagemViewModel : BindableBase
    {
        public ImagemViewModel(BitmapSource imagem, string fileName)
        {
            Imagem = imagem;
            FileName = fileName;
        }

        public BitmapSource Imagem { get; set; }
        public string FileName { get; set; }
    }
}
