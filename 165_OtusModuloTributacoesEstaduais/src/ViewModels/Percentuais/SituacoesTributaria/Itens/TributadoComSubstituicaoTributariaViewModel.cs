/*
 * Adds tax substitution fields to the taxed item view model: an ST base-calculation modality combo
 * box, an ST base percentage above zero, an MVA value of zero or more, an ST-retained FCP
 * percentage, an internal percentage above zero and a list of TipoBaseCalculoFcpSt choices.
 * ProjectedAsViewModel builds them all from the PercentualDto before calling the parent.
 * AtualizarDto copies them back before delegating upward.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComSubstituicaoTributariaViewModel : TributadoViewModel
    {
        public TributadoComSubstituicaoTributariaViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Only this class and its subclasses can replace the combo box; outside code can only read
        /// it.
        /// </summary>
        public ModalidadeBaseCalculoSTComboBoxViewModel ModalidadesBaseCalculoST { get; protected set; }

        [Valid]
        public ValorMaiorQueZeroViewModel PercentualBaseCalculoSt { get; set; }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualMva { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobrezaStInterno { get; set; }

        [Valid]
        public ValorMaiorQueZeroViewModel PercentualInterno { get; set; }

        public Lista<KeyValuePair<string, TipoBaseCalculoFcpSt>> TiposBaseCalculoFcpSt { get; set; }

        public override string Informacao
        {
            get
            {
                // All four value editors must exist for the ST details to appear, and if any one
                // is null the summary falls back to the parent's text alone. For example, parent
                // "A" with children 100, 40, 2 and 18 gives "A - Perc. BC ST: 100 - Perc. MVA: 40
                // - Perc. FCP ST: 2 - Perc. Interno: 18".
                return HelperObject.IsNot(PercentualBaseCalculoSt).Null()
                       && HelperObject.IsNot(PercentualMva).Null()
                       && HelperObject.IsNot(PercentualFundoCombatePobrezaStInterno).Null()
                       && HelperObject.IsNot(PercentualInterno).Null()
                    ? string.Format("{0} - Perc. BC ST: {1} - Perc. MVA: {2}", base.Informacao, PercentualBaseCalculoSt.Informacao, PercentualMva.Informacao)
                      + string.Format(" - Perc. FCP ST: {0} - Perc. Interno: {1}", PercentualFundoCombatePobrezaStInterno.Informacao, PercentualInterno.Informacao)
                    : base.Informacao;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The enum choices are rebuilt on each projection and positioned with a predicate on
            // the entry whose Value equals the DTO's TipoBaseCalculoFcpSt.
            TiposBaseCalculoFcpSt = new Lista<KeyValuePair<string, TipoBaseCalculoFcpSt>>();
            TiposBaseCalculoFcpSt.Adicionar(HelperEnum.ObterParDeValores<TipoBaseCalculoFcpSt>());
            TiposBaseCalculoFcpSt.Posicionar(x => x.Value == Dto.TipoBaseCalculoFcpSt);

            ModalidadesBaseCalculoST = new ModalidadeBaseCalculoSTComboBoxViewModel(Dto.ModalidadeBaseCalculoSt);
            PercentualBaseCalculoSt = new ValorMaiorQueZeroViewModel(SituacaoTributariaDto, Dto.PercentualBaseCalculoSt, "Percentual da base de cálculo ST");
            PercentualMva = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualMva, "MVA/Valor em pauta/Valor operação");
            
            PercentualFundoCombatePobrezaStInterno = new ValorViewModel(Dto.PercentualFundoCombatePobrezaStInterno, "Percentual do FCP retido por ST");
            PercentualInterno = new ValorMaiorQueZeroViewModel(SituacaoTributariaDto, Dto.PercentualInterno, "Percentual interno");
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var percentualDto = dto as PercentualDto;
            if (percentualDto.IsNull()) return;

            // Each child is dereferenced without a null check, so ProjectedAsViewModel must have
            // run before this; the enum choice is read back through ItemSelecionado.
            percentualDto.ModalidadeBaseCalculoSt = ModalidadesBaseCalculoST.Dto();
            percentualDto.PercentualBaseCalculoSt = PercentualBaseCalculoSt.Valor;
            percentualDto.PercentualMva = PercentualMva.Valor;
            percentualDto.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno.Valor;
            percentualDto.PercentualInterno = PercentualInterno.Valor;
            percentualDto.TipoBaseCalculoFcpSt = TiposBaseCalculoFcpSt.ItemSelecionado.Value;
            base.AtualizarDto(ref percentualDto);
        }
    }
}
