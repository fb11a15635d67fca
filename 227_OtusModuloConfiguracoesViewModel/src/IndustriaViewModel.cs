/*
 * Edits the industry section of a ConfiguracaoDto: four default physical stock selections and a
 * flag that allows production without raw material. The properties go through the base
 * GetProperty/SetProperty, keyed by their own expressions. They stay unset until
 * ProjectedAsViewModel builds them from Dto.Industria, so it must run before AtualizarDto, which
 * reads each one's Dto. AtualizarDto copies the values back onto the given configuration and then
 * calls the base implementation.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class IndustriaViewModel : ViewModelDtoBase<ConfiguracaoDto>
    {
        public IndustriaViewModel(ConfiguracaoDto configuracaoDto)
            : base(configuracaoDto)
        {
        }

        /// <summary>
        /// Default stock for inbound movements; it is null until ProjectedAsViewModel runs.
        /// </summary>
        public SelecaoViewModel<EstoqueFisicoDto> EstoqueFisicoPadraoEntrada
        {
            get { return GetProperty(() => EstoqueFisicoPadraoEntrada); }
            set { SetProperty(() => EstoqueFisicoPadraoEntrada, value); }
        }

        public SelecaoViewModel<EstoqueFisicoDto> EstoqueFisicoPadraoSaida
        {
            get { return GetProperty(() => EstoqueFisicoPadraoSaida); }
            set { SetProperty(() => EstoqueFisicoPadraoSaida, value); }
        }

        public SelecaoViewModel<EstoqueFisicoDto> EstoqueFisicoPadraoProducao
        {
            get { return GetProperty(() => EstoqueFisicoPadraoProducao); }
            set { SetProperty(() => EstoqueFisicoPadraoProducao, value); }
        }

        /// <summary>
        /// The only non-stock option here, wrapped in a BoleanoViewModel rather than a selection.
        /// </summary>
        public BoleanoViewModel PermitirProducaoSemMateriaPrima
        {
            get { return GetProperty(() => PermitirProducaoSemMateriaPrima); }
            set { SetProperty(() => PermitirProducaoSemMateriaPrima, value); }
        }

        public SelecaoViewModel<EstoqueFisicoDto> EstoqueFisicoPadraoComposicao
        {
            get { return GetProperty(() => EstoqueFisicoPadraoComposicao); }
            set { SetProperty(() => EstoqueFisicoPadraoComposicao, value); }
        }

        /// <summary>
        /// Dereferences Dto.Industria without a null check, so it requires a Dto whose Industria is
        /// set. Each call replaces all five child view models.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // All four stock selections open the same "EstoqueFisicoListaView" list to pick an
            // EstoqueFisicoDto.
            EstoqueFisicoPadraoEntrada = new SelecaoViewModel<EstoqueFisicoDto>(Dto.Industria.EstoqueFisicoPadraoEntrada, "EstoqueFisicoListaView");
            EstoqueFisicoPadraoSaida = new SelecaoViewModel<EstoqueFisicoDto>(Dto.Industria.EstoqueFisicoPadraoSaida, "EstoqueFisicoListaView");
            EstoqueFisicoPadraoProducao = new SelecaoViewModel<EstoqueFisicoDto>(Dto.Industria.EstoqueFisicoPadraoProducao, "EstoqueFisicoListaView");
            PermitirProducaoSemMateriaPrima = new BoleanoViewModel(Dto.Industria.PermitirProducaoSemMateriaPrima);
            EstoqueFisicoPadraoComposicao = new SelecaoViewModel<EstoqueFisicoDto>(Dto.Industria.EstoqueFisicoPadraoComposicao, "EstoqueFisicoListaView");
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracaoDto = dto as ConfiguracaoDto;
            // Returns without changes when dto is not a ConfiguracaoDto.
            if (HelperObject.IsNull(configuracaoDto)) return;

            // The child Dto objects are assigned directly onto configuracaoDto.Industria.
            configuracaoDto.Industria.EstoqueFisicoPadraoEntrada = EstoqueFisicoPadraoEntrada.Dto;
            configuracaoDto.Industria.EstoqueFisicoPadraoSaida = EstoqueFisicoPadraoSaida.Dto;
            configuracaoDto.Industria.EstoqueFisicoPadraoProducao = EstoqueFisicoPadraoProducao.Dto;
            configuracaoDto.Industria.PermitirProducaoSemMateriaPrima = PermitirProducaoSemMateriaPrima.Dto;
            configuracaoDto.Industria.EstoqueFisicoPadraoComposicao = EstoqueFisicoPadraoComposicao.Dto;

            // Runs the base update only after the industry fields are copied.
            base.AtualizarDto(ref configuracaoDto);
        }

        /// <summary>
        /// Always reports valid, so these selections never block saving.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }
    }
}
