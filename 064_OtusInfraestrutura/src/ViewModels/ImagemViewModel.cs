/*
 * Holds a bindable attached image: the bitmap, file name and creation date given at construction,
 * optional raw bytes and ObjetoReferencia, and a caption built from the date.
 */
namespace Otus.Infraestrutura.ViewModels
{
    using DevExpress.Mvvm;
    using System.Windows.Media.Imaging;
    public class ImagemViewModel : BindableBase
    {
        public ImagemViewModel(BitmapSource imagem, string fileName, string dataCriacao)
        {
            Imagem = imagem;
            FileName = fileName;
            DataCriacao = dataCriacao;
        }

        public BitmapSource Imagem { get; set; }

        /// <summary>
        /// The constructor does not set Bytes, so it stays null until it is assigned separately.
        /// </summary>
        public byte[] Bytes { get; set; }

        public string FileName { get; set; }

        public string DataCriacao { get; set; }

        public string ObjetoReferencia { get; set; }

        public string DataCriacaoToText
        {
            get { return string.Format("Anexado em: {0}", DataCriacao); }
        }
    }
}
