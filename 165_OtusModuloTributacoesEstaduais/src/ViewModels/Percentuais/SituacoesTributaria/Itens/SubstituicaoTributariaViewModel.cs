/*
 * Edits the tax-substitution part of a percentage entry. It covers the ST base-calculation
 * modality and FCP-ST base type pickers, and the ST base, MVA, FCP retained by ST, internal and
 * interstate ICMS percentages. For situation code 30 it also adds a MotivoDesoneracaoIcms picker.
 * ProjectedAsViewModel builds every wrapper from the inherited Dto, Informacao composes a summary
 * from them, and AtualizarDto writes them back into a PercentualDto before deferring to
 * SituacaoTributariaItemViewModel. The Simples Nacional subclasses chain onto each of these three
 * overrides.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class SubstituicaoTributariaViewModel : SituacaoTributariaItemViewModel
    {
        public SubstituicaoTributariaViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// The protected setter means only this class and its subclasses replace the combo box,
        /// which ProjectedAsViewModel rebuilds from Dto.ModalidadeBaseCalculoSt.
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

        [Valid]
        public ValorViewModel PercentualIcmsInterestadual { get; set; }
        
        /// <summary>
        /// Holds one KeyValuePair per enum entry. Projection positions the list on the entry
        /// matching the DTO, and AtualizarDto reads ItemSelecionado.Value back.
        /// </summary>
        public Lista<KeyValuePair<string, TipoBaseCalculoFcpSt>> TiposBaseCalculoFcpSt { get; set; }

        /// <summary>
        /// Stays null unless the situation code is 30; Informacao and AtualizarDto both allow for
        /// that.
        /// </summary>
        [ValidNotNull]
        public MotivoDesoneracaoIcmsComboBoxViewModel MotivoDesoneracaoIcms { get; set; }

        public override string Informacao
        {
            get
            {
                // The ST block is appended only when all five wrappers exist; if any is null, as
                // before projection, the result is just base.Informacao. Example: base "A" with
                // wrapper texts "100", "40", "2", "18" and "12" gives "A - Perc. BC ST: 100 -
                // Perc. MVA: 40- Perc. FCP ST: 2 - Perc. Interno: 18- Perc. ICMS Interestadual:
                // 12".
                var resultado = HelperObject.IsNull(PercentualBaseCalculoSt) || HelperObject.IsNull(PercentualMva) ||
                                HelperObject.IsNull(PercentualFundoCombatePobrezaStInterno) ||
                                HelperObject.IsNull(PercentualInterno) || HelperObject.IsNull(PercentualIcmsInterestadual)
                                    ? base.Informacao
                                    : string.Format("{0} - Perc. BC ST: {1} - Perc. MVA: {2}",
                                                    base.Informacao,
                                                    PercentualBaseCalculoSt.Informacao,
                                                    PercentualMva.Informacao)
                                      + string.Format("- Perc. FCP ST: {0} - Perc. Interno: {1}",
                                                      PercentualFundoCombatePobrezaStInterno.Informacao,
                                                      PercentualInterno.Informacao)
                                      + string.Format("- Perc. ICMS Interestadual: {0}",
                                                      PercentualIcmsInterestadual.Informacao);

                // Appended directly after the text above with no separator, and also when the ST
                // block was skipped.
                if (HelperObject.IsNotNull(MotivoDesoneracaoIcms))
                {
                    resultado += MotivoDesoneracaoIcms.Informacao;
                }

                return resultado;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // A fresh list is built on every projection, so any earlier choice is discarded and
            // reselected from the value stored in Dto.
            TiposBaseCalculoFcpSt = new Lista<KeyValuePair<string, TipoBaseCalculoFcpSt>>();
            TiposBaseCalculoFcpSt.Adicionar(HelperEnum.ObterParDeValores<TipoBaseCalculoFcpSt>());
            TiposBaseCalculoFcpSt.Posicionar(x => x.Value == Dto.TipoBaseCalculoFcpSt);

            ModalidadesBaseCalculoST = new ModalidadeBaseCalculoSTComboBoxViewModel(Dto.ModalidadeBaseCalculoSt);
            PercentualBaseCalculoSt = new ValorMaiorQueZeroViewModel(SituacaoTributariaDto, Dto.PercentualBaseCalculoSt,
                                                                     "Percentual da base de cálculo ST");
            PercentualMva = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualMva,
                                                         "MVA/Valor em pauta/Valor operação");
            PercentualFundoCombatePobrezaStInterno = new ValorViewModel(Dto.PercentualFundoCombatePobrezaStInterno,
                                                                        "Percentual do FCP retido por ST");
            PercentualInterno = new ValorMaiorQueZeroViewModel(SituacaoTributariaDto, Dto.PercentualInterno,
                                                               "Percentual interno");
            // The interstate ICMS rate lives in the DTO's general Percentual field, and
            // AtualizarDto writes it back to that same field.
            PercentualIcmsInterestadual = new ValorViewModel(Dto.Percentual, "Percentual do ICMS interestadual");
            // The picker is created only for situation code 30; for every other code it remains
            // null.
            if (SituacaoTributariaDto.Codigo.Equals(30))
            {
                MotivoDesoneracaoIcms = new MotivoDesoneracaoIcmsComboBoxViewModel(Dto.MotivoDesoneracaoIcms, SituacaoTributariaDto);
            }

            // Called last, once all the ST wrappers exist.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoProjetado = dto as PercentualDto;
            if (HelperObject.IsNull(dtoProjetado))
            {
                return;
            }

            // Every wrapper and the list selection are dereferenced here without a guard, so
            // ProjectedAsViewModel must come before this call.
            dtoProjetado.ModalidadeBaseCalculoSt = ModalidadesBaseCalculoST.Dto();
            dtoProjetado.PercentualBaseCalculoSt = PercentualBaseCalculoSt.Valor;
            dtoProjetado.PercentualMva = PercentualMva.Valor;
            dtoProjetado.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno.Valor;
            dtoProjetado.PercentualInterno = PercentualInterno.Valor;
            dtoProjetado.Percentual = PercentualIcmsInterestadual.Valor;
            dtoProjetado.TipoBaseCalculoFcpSt = TiposBaseCalculoFcpSt.ItemSelecionado.Value;
            // When no picker was created, an empty CodigoDescricaoDto is stored, so this DTO field
            // is never left null.
            dtoProjetado.MotivoDesoneracaoIcms = MotivoDesoneracaoIcms?.Dto() ?? new MelriRa.Infrastructure.Crosscutting.Dto.CodigoDescricaoDto();

            // dtoProjetado refers to the caller's object, so the base class writes onto the same
            // instance.
            base.AtualizarDto(ref dtoProjetado);
        }
    }
}
