/*
 * Read-only tab content showing a FormatoAro record's picture. It keeps the DTO it was given and,
 * on projection, turns the compressed image bytes into a BitmapSource.
 */
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Windows.Media.Imaging;

namespace Otus.Modulo.Pessoas.ViewModels.Imagens
{
    public class ImagemViewModel : ViewModelBase<FormatoAroDto>, IViewModelInformacaoAba
    {
        private readonly FormatoAroDto _formatoAroDto;

        public ImagemViewModel(FormatoAroDto formatoAroDto)
            : base(formatoAroDto)
        {
            _formatoAroDto = formatoAroDto;
        }

        public override void ProjectedAsViewModel()
        {
            // Reads the DTO kept in the field and decompresses it before conversion, the same way
            // FormatoAroViewModel does.
            Imagem = HelperImage.ToBitmapSource(HelperImage.Decompress(_formatoAroDto.Imagem));
        }

        public BitmapSource Imagem { get; set; }

        /// <summary>
        /// Reports valid unconditionally, since this tab has no validation rules of its own.
        /// </summary>
        public override bool Valido { get { return true; } }

        public string Titulo
        {
            get { return "IMAGEM"; }
        }

        public string SubTitulo
        {
            get { return "Foto do formato do aro"; }
        }
    }
}
