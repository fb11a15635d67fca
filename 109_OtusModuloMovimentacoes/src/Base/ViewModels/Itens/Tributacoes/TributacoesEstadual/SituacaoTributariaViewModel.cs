/*
 * Abstract base over an ItemDto that holds Origem, the chosen PercentualViewModel,
 * EnviarCodigoBeneficioFiscal and the two base-calculation modalities. ProjectedAsViewModel reads
 * these from Dto.Percentual. AtualizarDto rebuilds ItemDto.Percentual as a new PercentualDto:
 * PercentualViewModel fills it first, then this class writes origin, modalities and flag. Last,
 * the specifier code is copied from the inner view model when it offers one.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public abstract class SituacaoTributariaViewModel : ViewModelDtoBase<ItemDto>
    {
        protected SituacaoTributariaViewModel(ItemDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Each read creates a new parameter for OrigemMercadoriaListaView. Its callback stores the
        /// selected OrigemMercadoriaDto in Origem.
        /// </summary>
        public ISelecaoCommandParameter OrigemCommandParameter => new SelecaoCommandParameter<OrigemMercadoriaDto>("OrigemMercadoriaListaView",
            origemMercadoria =>
            {
                Origem = origemMercadoria;
            }, true);

        public OrigemMercadoriaDto Origem
        {
            get { return GetProperty(() => Origem); }
            set { SetProperty(() => Origem, value); }
        }

        public PercentualViewModel PercentualViewModel
        {
            get { return GetProperty(() => PercentualViewModel); }
            set { SetProperty(() => PercentualViewModel, value); }
        }

        public bool EnviarCodigoBeneficioFiscal
        {
            get { return GetProperty(() => EnviarCodigoBeneficioFiscal); }
            set { SetProperty(() => EnviarCodigoBeneficioFiscal, value); }
        }

        /// <summary>
        /// Set only in ProjectedAsViewModel and written back unchanged by AtualizarDto, so both
        /// modalities pass straight through from the loaded dto.
        /// </summary>
        public ModalidadeBaseCalculoDto ModalidadeBaseCalculo { get; private set; }

        public ModalidadeBaseCalculoSTDto ModalidadeBaseCalculoSt { get; private set; }

        /// <summary>
        /// Reads through Dto.Percentual, so that must be non-null. PercentualViewModel is not
        /// assigned here and must be set before AtualizarDto dereferences it.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Origem = Dto.Percentual.OrigemMercadoria;
            ModalidadeBaseCalculo = Dto.Percentual.ModalidadeBaseCalculo;
            ModalidadeBaseCalculoSt = Dto.Percentual.ModalidadeBaseCalculoSt;
            EnviarCodigoBeneficioFiscal = Dto.Percentual.EnviarCodigoBeneficioFiscal;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var entity = dto as ItemDto;
            if (HelperObject.IsNull(entity))
                return;

            // This new PercentualDto replaces entity.Percentual, so fields of the old one that
            // neither PercentualViewModel nor this method writes are not kept.
            var percentual = new PercentualDto
            {
                OrigemMercadoria = Origem
            };

            PercentualViewModel.AtualizarDto(ref percentual);
            // Assigned after the call because percentual is passed by ref, so any object the call
            // puts in its place is the one stored.
            entity.Percentual = percentual;
            
            // Written after PercentualViewModel has filled the dto, so these three values override
            // anything it set for them.
            entity.Percentual.ModalidadeBaseCalculo = ModalidadeBaseCalculo;
            entity.Percentual.ModalidadeBaseCalculoSt = ModalidadeBaseCalculoSt;
            entity.Percentual.EnviarCodigoBeneficioFiscal = EnviarCodigoBeneficioFiscal;

            // When To yields an object, for example a
            // PercentualCobradoAnteriormentePorSubstituicaoTributariaViewModel, its code is
            // copied. When To or the code is null, ?? keeps the item's existing value.
            entity.CodigoEspecificadorSubstituicaoTributaria = PercentualViewModel.ViewModel.To<ICodigoEspecificadorSubstituicaoTributaria>()?.CodigoEspecificadorSubstituicaoTributaria ?? entity.CodigoEspecificadorSubstituicaoTributaria;
        }
    }
}
