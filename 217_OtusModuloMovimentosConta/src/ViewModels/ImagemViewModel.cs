/*
 * Pairs a bitmap with its file name for binding. Later changes to either property are not
 * announced to the view.
 */
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;

namespace Otus.Modulo.MovimentosConta.ViewModels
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
