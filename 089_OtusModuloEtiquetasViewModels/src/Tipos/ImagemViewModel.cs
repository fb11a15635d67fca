/*
 * Represents an image placed on a label: it turns the DTO's compressed image bytes into a
 * BitmapSource for display, compresses the image back into the DTO when saving, and produces a
 * picture-box control with the same position, size, opacity and image for the printed report.
 */
using System.Windows.Media.Imaging;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    /// <summary>
    /// Classe que representa um campo de imagem.
    /// </summary>
    public class ImagemViewModel : CampoBaseViewModel
    {
        /// <summary>
        /// Construtor da classe <see cref="ImagemViewModel"/>
        /// </summary>
        public ImagemViewModel()
        {
        }

        /// <summary>
        /// Construtor da classe <see cref="ImagemViewModel"/>
        /// </summary>
        public ImagemViewModel(CampoEtiquetaDto dto)
            : base(dto)
        {
            // A null image in the DTO leaves Imagem null; otherwise the stored data is
            // decompressed first and then converted to a BitmapSource.
            var imagem = dto.Imagem;
            Imagem = imagem == null ? null : HelperImage.ToBitmapSource(HelperImage.Decompress(imagem));
            Opacidade = dto.Opacidade;
        }

        /// <summary>
        /// Titulo do campo que representa este ViewModel.
        /// </summary>
        public override string Titulo
        {
            get
            {
                return "Imagem";
            }
        }

        public override string NomePropriedade
        {
            get
            {
                return "Imagem";
            }
        }

        /// <summary>
        /// Código do campo que representa este ViewModel.
        /// </summary>
        public override int Codigo
        {
            get
            {
                return 38;
            }
        }

        public BitmapSource Imagem
        {
            get
            {
                return GetProperty(() => Imagem);
            }
            set
            {
                SetProperty(() => Imagem, value);
            }
        }

        public float Opacidade
        {
            get
            {
                return GetProperty(() => Opacidade);
            }
            set
            {
                SetProperty(() => Opacidade, value);
            }
        }

        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new ImagemViewModel(dto);
        }

        /// <summary>
        /// Compression is the reverse of the step in the constructor, so an image loaded from a DTO
        /// and saved again is stored in the same compressed form.
        /// </summary>
        public override void AtualizarDto(CampoEtiquetaDto campoEtiquetaDto)
        {
            base.AtualizarDto(campoEtiquetaDto);
            campoEtiquetaDto.Imagem = HelperImage.Compress(Imagem);
            campoEtiquetaDto.Opacidade = Opacidade;
        }

        public override XRControl ObterXrControl()
        {
            // The BitmapSource is converted with ToImage for the report control, and the picture
            // box receives the opacity together with the position and size.
            return new CustomBaseXRPictureBox(PosicaoX, PosicaoY, Largura, Altura, Opacidade, Imagem.ToImage());
        }
    }
}
