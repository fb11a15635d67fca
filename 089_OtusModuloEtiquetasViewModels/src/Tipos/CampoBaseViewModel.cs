/*
 * Base for the view model of one label field. Each concrete field supplies its title, property
 * name and code and builds itself from a CampoEtiquetaDto through Criar. The base holds the
 * validated size and position and copies them to and from the DTO. ObterXrControl turns the field
 * into a DevExpress report control.
 */
using System.Linq.Expressions;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public abstract class CampoBaseViewModel : ViewModelValidationBase
    {
        public abstract string Titulo { get; }
        public abstract string NomePropriedade { get; }
        public abstract int Codigo { get; }
        /// <summary>
        /// The attribute marks zero or negative values invalid with this message, so a DTO with
        /// Largura 0 yields an invalid field.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "A 'Largura' deve ser maior que zero.")]
        public decimal Largura
        {
            get { return GetProperty(() => Largura); }
            set { SetProperty(() => Largura, value); }
        }
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "A 'Altura' deve ser maior que zero.")]
        public decimal Altura
        {
            get { return GetProperty(() => Altura); }
            set { SetProperty(() => Altura, value); }
        }
        /// <summary>
        /// Position has no range check, so zero and negative offsets are accepted.
        /// </summary>
        public decimal PosicaoX
        {
            get { return GetProperty(() => PosicaoX); }
            set { SetProperty(() => PosicaoX, value); }
        }
        public decimal PosicaoY
        {
            get { return GetProperty(() => PosicaoY); }
            set { SetProperty(() => PosicaoY, value); }
        }

        public abstract CampoBaseViewModel Criar(CampoEtiquetaDto dto);
        public abstract XRControl ObterXrControl();

        protected CampoBaseViewModel() { }
        /// <summary>
        /// Reads only the four geometric values; title, name and code come from the concrete type.
        /// </summary>
        protected CampoBaseViewModel(CampoEtiquetaDto dto)
        {
            Largura = dto.Largura;
            Altura = dto.Altura;
            PosicaoX = dto.PosicaoX;
            PosicaoY = dto.PosicaoY;
        }

        /// <summary>
        /// Writes CodigoCampo from Codigo, which the DTO-reading constructor never reads back;
        /// virtual so subclasses can write their own settings too.
        /// </summary>
        public virtual void AtualizarDto(CampoEtiquetaDto campoEtiquetaDto)
        {
            campoEtiquetaDto.Altura = Altura;
            campoEtiquetaDto.Largura = Largura;
            campoEtiquetaDto.CodigoCampo = Codigo;
            campoEtiquetaDto.PosicaoX = PosicaoX;
            campoEtiquetaDto.PosicaoY = PosicaoY;
        }
    }
}
