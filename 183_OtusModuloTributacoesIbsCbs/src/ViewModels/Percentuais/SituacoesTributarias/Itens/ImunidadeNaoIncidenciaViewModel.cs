/*
 * Edits an entry for the CST410 classification set. It derives directly from
 * SituacaoTributariaReformaTributariaItemViewModel, so it carries only a classification list, a
 * CreditoPresumido code list and two credit percentages. It plugs into the base's hidden-value
 * handling in two places: the code list setter calls LimparValoresEscondidosAoAlterarSelecao, and
 * ObterValoresEscondidos tells the base which values belong to that selection. AtualizarDto writes
 * the four values back and needs ProjectedAsViewModel to have built them first.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public class ImunidadeNaoIncidenciaViewModel : SituacaoTributariaReformaTributariaItemViewModel
    {
        public ImunidadeNaoIncidenciaViewModel(PercentualReformaTributariaDto dto) : base(dto)
        {
        }

        public override string Informacao => !HelperObject.IsNull(SituacaoTributariaDto) ?
        $"CST {SituacaoTributariaDto?.Codigo:000} - Classificação: {ClassificacoesTributarias?.ItemSelecionado?.Codigo:000000}" : string.Empty;

        /// <summary>
        /// The property is backed by GetProperty/SetProperty, so each assignment raises
        /// PropertyChanged and then passes the new list to LimparValoresEscondidosAoAlterarSelecao.
        /// </summary>
        public Lista<CodigoCreditoPresumidoIbsCbsDto> CodigosCreditoPresumido
        {
            get => GetProperty(() => CodigosCreditoPresumido);
            set
            {
                SetProperty(() => CodigosCreditoPresumido, value);
                LimparValoresEscondidosAoAlterarSelecao(value);
            }
        }

        /// <summary>
        /// These are plain auto-properties, null until ProjectedAsViewModel assigns them.
        /// </summary>
        public ValorViewModel PercentualCreditoPresumidoIbs { get; set; }

        public ValorViewModel PercentualCreditoPresumidoCbs { get; set; }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            ClassificacoesTributarias = new Lista<ClassificacaoTributariaIbsCbsDto>();
            ClassificacoesTributarias.Adicionar(ClassificacaoTributariaProjection.ProjectedAsCollectionDto(ClassificacaoTributariaIbsCbsValueObjectRepository.ClassificacaoTributariaIbsCbsCST410));
            ClassificacoesTributarias.Posicionar(x => x.Codigo.Equals(this.Dto.ClassificacaoTributariaIbsCbs.Codigo));
            PercentualCreditoPresumidoIbs = new ValorViewModel(Dto.PercentualCreditoPresumidoIbs, "% Crédito presumido IBS");
            PercentualCreditoPresumidoCbs = new ValorViewModel(Dto.PercentualCreditoPresumidoCbs, "% Crédito presumido CBS");
            // The list is assigned before Adicionar and Posicionar run. The setter's call
            // therefore sees an empty, unpositioned list.
            CodigosCreditoPresumido = new Lista<CodigoCreditoPresumidoIbsCbsDto>();
            CodigosCreditoPresumido.Adicionar(CodigoCreditoPresumidoIbsCbsProjection.ProjectedAsCollectionDto(CodigoCreditoPresumidoIbsCbsValueObjectRepository.CodigoCreditoPresumidoIbsCbs));
            CodigosCreditoPresumido.Posicionar(x => x.Codigo.Equals(this.Dto.CodigoCreditoPresumidoIbsCbs.Codigo));
        }
        protected override IEnumerable<ValorViewModel> ObterValoresEscondidos()
        {
            // Hands the base helper the code list and both credit percentages. These are the only
            // values this class exposes to the hidden-value logic.
            return ObterCreditoPresumidoEscondido(CodigosCreditoPresumido, PercentualCreditoPresumidoIbs,
                PercentualCreditoPresumidoCbs);
        }
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoLocal = dto as PercentualReformaTributariaDto;
            if (HelperObject.IsNull(dtoLocal))
            {
                return;
            }
            dtoLocal.ClassificacaoTributariaIbsCbs = ClassificacoesTributarias.ItemSelecionado;
            dtoLocal.PercentualCreditoPresumidoIbs = PercentualCreditoPresumidoIbs.Valor;
            dtoLocal.PercentualCreditoPresumidoCbs = PercentualCreditoPresumidoCbs.Valor;
            dtoLocal.CodigoCreditoPresumidoIbsCbs = CodigosCreditoPresumido.ItemSelecionado;
            base.AtualizarDto(ref dtoLocal);
        }
    }
}
