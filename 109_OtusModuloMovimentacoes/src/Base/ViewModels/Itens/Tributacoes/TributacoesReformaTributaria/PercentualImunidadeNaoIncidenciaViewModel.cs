/*
 * View model for the PercentualImunidadeNaoIncidencia percentage, built directly on
 * ViewModelDtoBase rather than on the taxed percentage view models. It offers a classification
 * list from the ClassificacaoTributariaIbsCbsCST410 set, presumed-credit percentages and code, a
 * donation flag and two credit-reversal amounts. ProjectedAsViewModel fills these from Dto and
 * hooks classification selection, whose handler decides whether the reversal amounts are visible.
 * AtualizarDto copies the fields to a target and writes zero for the reversal amounts while they
 * are hidden.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Atributos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.Internals;
using Otus.Modulo.Movimentacoes.Base.Itens.Tributacoes.TributacoesIcms;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesReformaTributaria
{
    public class PercentualImunidadeNaoIncidenciaViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>, IPercentualReformaTributariaViewModel
    {
        /// <summary>
        /// The emission purpose is set once at construction. A Codigo equal to 6 forces the
        /// reversal amounts visible, whatever classification is selected.
        /// </summary>
        protected readonly CodigoDescricaoDto _finalidadeEmissao;

        public PercentualImunidadeNaoIncidenciaViewModel(PercentualReformaTributariaDto dto, CodigoDescricaoDto finalidadeEmissao) : base(dto)
        {
            _finalidadeEmissao = finalidadeEmissao;
        }

        /// <summary>
        /// The list is created in ProjectedAsViewModel, so it is null until that method runs, and
        /// AtualizarDto reads its ItemSelecionado.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.ClassificacaoTributaria)]
        public Lista<ClassificacaoTributariaIbsCbsDto> Classificacoes
        {
            get { return GetProperty(() => Classificacoes); }
            set { SetProperty(() => Classificacoes, value); }
        }


        [LocalizableDisplayName(Globalization.I18N.Name.CodigoCreditoPresumidoIbsCbsDto)]
        public Lista<CodigoCreditoPresumidoIbsCbsDto> CodigosCreditoPresumidoIbsCbs
        {
            get { return GetProperty(() => CodigosCreditoPresumidoIbsCbs); }
            set { SetProperty(() => CodigosCreditoPresumidoIbsCbs, value); }
        }

        /// <summary>
        /// Range allows 0.00 to 100.00 inclusive. The setter callback copies the value into
        /// Dto.PercentualCreditoPresumidoIbs.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.PercentualCreditoPresumidoIbs)]
        [Range(typeof(decimal), "0.00", "100.00", ErrorMessageResourceName = "PercentualMenorQue100", ErrorMessageResourceType = typeof(Globalization.I18N.Messages))]
        public decimal PercentualCreditoPresumidoIbs
        {
            get { return GetProperty(() => PercentualCreditoPresumidoIbs); }
            set
            {
                SetProperty(() => PercentualCreditoPresumidoIbs, value, () =>
                {
                    Dto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
                });
            }
        }

        /// <summary>
        /// Set by the classification-selection handler. When it is false, AtualizarDto writes zero
        /// instead of the entered reversal amounts.
        /// </summary>
        public bool ValoresEstornarVisiveis
        {
            get { return GetProperty(() => ValoresEstornarVisiveis); }
            set { SetProperty(() => ValoresEstornarVisiveis, value); }
        }

        [LocalizableDisplayName(Globalization.I18N.Name.PercentualCreditoPresumidoCbs)]
        [Range(typeof(decimal), "0.00", "100.00", ErrorMessageResourceName = "PercentualMenorQue100", ErrorMessageResourceType = typeof(Globalization.I18N.Messages))]
        public decimal PercentualCreditoPresumidoCbs
        {
            get { return GetProperty(() => PercentualCreditoPresumidoCbs); }
            set
            {
                SetProperty(() => PercentualCreditoPresumidoCbs, value, () =>
                {
                    Dto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;
                });
            }
        }

        /// <summary>
        /// The setter keeps this amount in Dto. It reaches an AtualizarDto target only while
        /// ValoresEstornarVisiveis is true.
        /// </summary>
        [LocalizableDisplayName(Globalization.I18N.Name.ValorIbsASerEstornado)]
        [Currency]
        public decimal ValorIbsASerEstornado
        {
            get { return GetProperty(() => ValorIbsASerEstornado); }
            set
            {
                SetProperty(() => ValorIbsASerEstornado, value, () =>
                {
                    Dto.ValorIbsASerEstornado = ValorIbsASerEstornado;
                });
            }
        }

        [LocalizableDisplayName(Globalization.I18N.Name.ValorCbsASerEstornado)]
        [Currency]
        public decimal ValorCbsASerEstornado
        {
            get { return GetProperty(() => ValorCbsASerEstornado); }
            set
            {
                SetProperty(() => ValorCbsASerEstornado, value, () =>
                {
                    Dto.ValorCbsASerEstornado = ValorCbsASerEstornado;
                });
            }
        }

        [LocalizableDisplayName(Globalization.I18N.Name.IndicadorDoacao)]
        public bool IndicadorDeDoacao
        {
            get { return GetProperty(() => IndicadorDeDoacao); }
            set { SetProperty(() => IndicadorDeDoacao, value); }
        }

        /// <summary>
        /// Does nothing in this class. It is virtual so a subclass can pull computed values from
        /// percentualDto.
        /// </summary>
        public virtual void Totalizar(PercentualReformaTributariaDto percentualDto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            // A new list replaces any earlier one on each call, filled only from the
            // ClassificacaoTributariaIbsCbsCST410 set.
            Classificacoes = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ClassificacaoTributariaIbsCbsDto>();
            Classificacoes.Adicionar(MelriRa.Infrastructure.Crosscutting.Projection.ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST410));
            // The handler is attached before Posicionar, so if positioning raises
            // AlterouItemSelecionadoEvent, the initial selection already sets
            // ValoresEstornarVisiveis.
            Classificacoes.AlterouItemSelecionadoEvent += ClassificacoesOnAlterouItemSelecionadoEvent;
            // The lambda reads Dto.ClassificacaoTributariaIbsCbs.Codigo, so that reference must be
            // set whenever the lambda is evaluated.
            Classificacoes.Posicionar(x => x.Codigo.Equals(Dto.ClassificacaoTributariaIbsCbs.Codigo));
            PercentualCreditoPresumidoIbs = Dto.PercentualCreditoPresumidoIbs;
            PercentualCreditoPresumidoCbs = Dto.PercentualCreditoPresumidoCbs;
            CodigosCreditoPresumidoIbsCbs = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumidoIbsCbs.Adicionar(MelriRa.Infrastructure.Crosscutting.Projection.CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumidoIbsCbs.Posicionar(x => x.Codigo.Equals(Dto.CodigoCreditoPresumidoIbsCbs.Codigo));
            ValorIbsASerEstornado = Dto.ValorIbsASerEstornado;
            ValorCbsASerEstornado = Dto.ValorCbsASerEstornado;
            IndicadorDeDoacao = Dto.IndicadorDeDoacao;
        }

        /// <summary>
        /// An emission purpose code of 6 gives true regardless of the item. Otherwise the item's
        /// ExibirValoresDeEstornoDeCredito decides, and a null item gives false because null ==
        /// true is false. For example, code 1 with the flag false hides the amounts.
        /// </summary>
        private void ClassificacoesOnAlterouItemSelecionadoEvent(object sender, ClassificacaoTributariaIbsCbsDto classificacaoTributariaIbsCbsDto)
        {
            ValoresEstornarVisiveis = _finalidadeEmissao.Codigo.Equals(6) ? true : classificacaoTributariaIbsCbsDto?.ExibirValoresDeEstornoDeCredito == true;
        }

        /// <summary>
        /// Writes the selections and values into dto, then runs the base update on the same object.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualReformaTributariaDto = dto as PercentualReformaTributariaDto;

            // A target that is not a PercentualReformaTributariaDto, or is null, is returned
            // unchanged and the base update is skipped.
            if (percentualReformaTributariaDto == null)
            {
                return;
            }

            percentualReformaTributariaDto.ClassificacaoTributariaIbsCbs = Classificacoes.ItemSelecionado;
            percentualReformaTributariaDto.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs;
            percentualReformaTributariaDto.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs;
            percentualReformaTributariaDto.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumidoIbsCbs.ItemSelecionado;
            // Hidden reversal amounts are sent as zero even if the fields still hold values. For
            // example, a CBS amount of 8.00 with visibility off becomes 0.
            percentualReformaTributariaDto.ValorIbsASerEstornado = ValoresEstornarVisiveis ? ValorIbsASerEstornado : System.Decimal.Zero;
            percentualReformaTributariaDto.ValorCbsASerEstornado = ValoresEstornarVisiveis ? ValorCbsASerEstornado : System.Decimal.Zero;
            percentualReformaTributariaDto.IndicadorDeDoacao = IndicadorDeDoacao;

            // The base runs after these assignments, so any field it also writes ends with the
            // base's value.
            base.AtualizarDto(ref percentualReformaTributariaDto);
        }
    }
}
