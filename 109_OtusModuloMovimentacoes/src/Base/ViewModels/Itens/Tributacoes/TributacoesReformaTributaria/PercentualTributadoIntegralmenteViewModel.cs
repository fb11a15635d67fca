/*
 * View model for a full-taxation IBS/CBS percent line. It wraps a PercentualReformaTributariaDto
 * held by ViewModelDtoBase, plus the emission purpose passed to the constructor. Most decimal
 * properties copy each new value into Dto through their SetProperty callback, while the presumed
 * credit values, the donation flag and the lists stay only in the view model until AtualizarDto.
 * ProjectedAsViewModel fills the properties and two selection lists from Dto, Totalizar takes
 * recalculated amounts from another DTO, and AtualizarDto writes everything into a target DTO
 * before passing it to the base class. The monofasico subclass overrides the load and write steps
 * and then calls this AtualizarDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualTributadoIntegralmenteViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        /// <summary>
        /// Stored as given by the constructor. ProjectedAsViewModel, here and in the subclass,
        /// reads its Codigo to set ValoresEstornarVisiveis.
        /// </summary>
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        public PercentualTributadoIntegralmenteViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto)
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        /// <summary>
        /// Like every property with a third SetProperty argument, this writes each new value into
        /// the matching Dto field, so Dto tracks edits.
        /// </summary>
        public decimal ValorBaseCalculo
        {
            get => GetProperty(() => ValorBaseCalculo);
            set => SetProperty(() => ValorBaseCalculo, value, () => 
                Dto.ValorBaseCalculo = ValorBaseCalculo);
        }

        public decimal Percentual
        {
            get => GetProperty(() => Percentual);
            set => SetProperty(() => Percentual, value, () => 
                Dto.Percentual = Percentual);
        }

        public decimal AliquotaIbsUf
        {
            get => GetProperty(() => AliquotaIbsUf);
            set => SetProperty(() => AliquotaIbsUf, value, () =>
                Dto.AliquotaIbsUf = AliquotaIbsUf);
        }

        public decimal AliquotaCbs
        {
            get => GetProperty(() => AliquotaCbs);
            set => SetProperty(() => AliquotaCbs, value, () =>
                Dto.AliquotaCbs = AliquotaCbs);
        }

        public decimal AliquotaIbsMunicipio
        {
            get => GetProperty(() => AliquotaIbsMunicipio);
            set => SetProperty(() => AliquotaIbsMunicipio, value, () =>
                Dto.AliquotaIbsMunicipio = AliquotaIbsMunicipio);
        }

        public decimal ValorIbsUf
        {
            get => GetProperty(() => ValorIbsUf);
            set => SetProperty(() => ValorIbsUf, value, () =>
                Dto.ValorIbsUf = ValorIbsUf);
        }

        public decimal ValorIbsMunicipio
        {
            get => GetProperty(() => ValorIbsMunicipio);
            set => SetProperty(() => ValorIbsMunicipio, value, () =>
                Dto.ValorIbsMunicipio = ValorIbsMunicipio);
        }

        public decimal ValorCbsUf
        {
            get => GetProperty(() => ValorCbsUf);
            set => SetProperty(() => ValorCbsUf, value, () =>
                Dto.ValorCbsUf = ValorCbsUf);
        }

        public decimal PercentualCreditoPresumidoIbs
        {
            get => GetProperty(() => PercentualCreditoPresumidoIbs);
            set => SetProperty(() => PercentualCreditoPresumidoIbs, value, () => 
                Dto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs);
        }

        public decimal PercentualCreditoPresumidoCbs
        {
            get => GetProperty(() => PercentualCreditoPresumidoCbs);
            set => SetProperty(() => PercentualCreditoPresumidoCbs, value, () =>
                Dto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs);
        }

        /// <summary>
        /// Selection list for the classification. It is built in ProjectedAsViewModel and read
        /// through ItemSelecionado in AtualizarDto, so ProjectedAsViewModel must run before
        /// AtualizarDto.
        /// </summary>
        public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get => GetProperty(() => Classificacoes);
            set => SetProperty(() => Classificacoes, value);
        }
        
        public Lista<CodigoCreditoPresumidoIbsCbsDto> CodigosCreditoPresumidoIbsCbs
        {
            get => GetProperty(() => CodigosCreditoPresumidoIbsCbs);
            set => SetProperty(() => CodigosCreditoPresumidoIbsCbs, value);
        }

        /// <summary>
        /// Has no Dto callback. This value, ValorCreditoPresumidoCbs and IndicadorDeDoacao reach a
        /// DTO only through AtualizarDto.
        /// </summary>
        public decimal ValorCreditoPresumidoIbs
        {
            get => GetProperty(() => ValorCreditoPresumidoIbs);
            set => SetProperty(() => ValorCreditoPresumidoIbs, value);
        }

        public decimal ValorCreditoPresumidoCbs
        {
            get => GetProperty(() => ValorCreditoPresumidoCbs);
            set => SetProperty(() => ValorCreditoPresumidoCbs, value);
        }

        public bool IndicadorDeDoacao
        {
            get => GetProperty(() => IndicadorDeDoacao);
            set => SetProperty(() => IndicadorDeDoacao, value);
        }

        public decimal ValorIbsASerEstornado
        {
            get => GetProperty(() => ValorIbsASerEstornado);
            set => SetProperty(() => ValorIbsASerEstornado, value, () => 
                Dto.ValorIbsASerEstornado = ValorIbsASerEstornado);
        }

        public decimal ValorCbsASerEstornado
        {
            get => GetProperty(() => ValorCbsASerEstornado);
            set => SetProperty(() => ValorCbsASerEstornado, value,() => 
                Dto.ValorCbsASerEstornado = ValorCbsASerEstornado);
        }

        /// <summary>
        /// Set from the emission purpose in ProjectedAsViewModel. When it is false, AtualizarDto
        /// writes zero for both reversal amounts.
        /// </summary>
        public bool ValoresEstornarVisiveis
        {
            get => GetProperty(() => ValoresEstornarVisiveis);
            set => SetProperty(() => ValoresEstornarVisiveis, value);
        }

        /// <summary>
        /// Copies recalculated amounts from percentualDto into the view model and leaves rates and
        /// percentages as they are. Amounts with a Dto callback reach Dto at once, but the two
        /// presumed credit values do not. The method is virtual so subclasses can take more fields.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto)
        {
            ValorIbsUf = percentualDto.ValorIbsUf;
            ValorCbsUf = percentualDto.ValorCbsUf;
            ValorIbsMunicipio = percentualDto.ValorIbsMunicipio;
            ValorBaseCalculo = percentualDto.ValorBaseCalculo;
            ValorCreditoPresumidoIbs = percentualDto.ValorCreditoPresumidoIbs;
            ValorCreditoPresumidoCbs = percentualDto.ValorCreditoPresumidoCbs;
            ValorIbsASerEstornado = percentualDto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = percentualDto.ValorCbsASerEstornado;
        }

        /// <summary>
        /// Each list is created before Adicionar and Posicionar run on it. Posicionar's predicates
        /// read Dto.ClassificacaoTributariaIbsCbs.Codigo and
        /// Dto.CodigoCreditoPresumidoIbsCbs.Codigo, so both must be non-null.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Classificacoes = new Lista<ClassificacaoTributariaIbsCbsDto>();
            // Only the CST000 classifications are offered, so a Dto code outside that set matches
            // no entry in the predicate below.
            Classificacoes.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST000));
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
            
            ValorBaseCalculo = Dto.ValorBaseCalculo;
            Percentual = Dto.Percentual;

            AliquotaIbsMunicipio = Dto.AliquotaIbsMunicipio;
            AliquotaIbsUf = Dto.AliquotaIbsUf;
            AliquotaCbs = Dto.AliquotaCbs;

            ValorCbsUf = Dto.ValorCbsUf;
            ValorIbsUf = Dto.ValorIbsUf;
            ValorIbsMunicipio = Dto.ValorIbsMunicipio;

            ValorCreditoPresumidoIbs = Dto.ValorCreditoPresumidoIbs;
            ValorCreditoPresumidoCbs = Dto.ValorCreditoPresumidoCbs;

            PercentualCreditoPresumidoIbs = Dto.PercentualCreditoPresumidoIbs;
            PercentualCreditoPresumidoCbs = Dto.PercentualCreditoPresumidoCbs;

            CodigosCreditoPresumidoIbsCbs = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumidoIbsCbs.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumidoIbsCbs.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));

            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            // True only for emission purpose code 6. Every other code hides the reversal amounts,
            // and AtualizarDto then zeroes them.
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6);
        }

        /// <summary>
        /// Returns without change for a dto that is not a PercentualReformaTributariaDto. Otherwise
        /// it fills the pattern variable and passes it by ref to ViewModelDtoBase.AtualizarDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (dto is not PercentualReformaTributariaDto percentualReformaTributariaDto)
            {
                return;
            }

            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            percentualReformaTributariaDto.ValorBaseCalculo = ValorBaseCalculo;
            percentualReformaTributariaDto.Percentual = Percentual;

            percentualReformaTributariaDto.AliquotaIbsUf = AliquotaIbsUf;
            percentualReformaTributariaDto.AliquotaIbsMunicipio = AliquotaIbsMunicipio;
            percentualReformaTributariaDto.AliquotaCbs = AliquotaCbs;

            percentualReformaTributariaDto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
            percentualReformaTributariaDto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;

            percentualReformaTributariaDto.ValorIbsUf = ValorIbsUf;
            percentualReformaTributariaDto.ValorCbsUf = ValorCbsUf;
            percentualReformaTributariaDto.ValorIbsMunicipio = ValorIbsMunicipio;

            percentualReformaTributariaDto.ValorCreditoPresumidoIbs = ValorCreditoPresumidoIbs;
            percentualReformaTributariaDto.ValorCreditoPresumidoCbs = ValorCreditoPresumidoCbs;
            // When the list or its selection is null, a CodigoCreditoPresumidoIbsCbsDtoNull is
            // stored instead. The monofasico subclass never builds this list, so its calls take
            // this branch whenever the list reads null.
            percentualReformaTributariaDto.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumidoIbsCbs?.ItemSelecionado ?? new CodigoCreditoPresumidoIbsCbsDtoNull();

            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;
            // With ValoresEstornarVisiveis false and ValorCbsASerEstornado at 3.20, the DTO gets
            // 0m; with it true, 3.20 passes through unchanged.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : 0m;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : 0m;

            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
