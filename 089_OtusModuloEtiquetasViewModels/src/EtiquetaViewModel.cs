/*
 * Edits a label's height and width, each validated to be greater than zero. Both values are loaded
 * from the label DTO, and on save they are written into the configuration DTO as a newly created
 * label DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class EtiquetaViewModel : ViewModelDtoBase<EtiquetaDto> {
        public EtiquetaViewModel(EtiquetaDto dto) : base(dto) {
        }

        #region Propriedades extras

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "A 'Altura' deve ser maior que zero.")]
        public decimal Altura {
            get { return GetProperty(() => Altura); }
            set { SetProperty(() => Altura, value); }
        }

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "A 'Largura' deve ser maior que zero.")]
        public decimal Largura {
            get { return GetProperty(() => Largura); }
            set { SetProperty(() => Largura, value); }
        }

        #endregion

        #region Métodos

        public override void ProjectedAsViewModel() {
            Altura = Dto.Altura;
            Largura = Dto.Largura;
        }

        /// <summary>
        /// Expects the whole configuration DTO rather than a label DTO; any other type is ignored.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto) {
            var configuracao = dto as EtiquetaConfiguracaoDto;
            if (HelperObject.IsNull(configuracao))
                return;
            
            // Replaces the label object instead of updating it, so only height and width are
            // carried over.
            configuracao.Etiqueta = new EtiquetaDto {Altura = Altura, Largura = Largura};
            base.AtualizarDto(ref configuracao);
        }
        #endregion
    }
}
