/*
 * Extends the reduced-base item with the tax-substitution fields. These are the ST modality and
 * MotivoDesoneracaoIcmsSt pickers, a selectable FCP-ST base type, and the ST base, MVA, FCP
 * retained by ST and internal percentages. ProjectedAsViewModel builds them from the shared Dto
 * and then calls TributadoComReducaoBaseCalculoViewModel, and AtualizarDto copies them into a
 * PercentualDto and then does the same. Informacao adds them to the parent summary, and the
 * Simples Nacional and interstate subclasses add their own fields around these calls.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel : TributadoComReducaoBaseCalculoViewModel
    {
        public TributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Both pickers have protected setters and are created on every projection, whatever the
        /// situation code. By contrast, the exemption picker in SubstituicaoTributariaViewModel is
        /// created only for code 30.
        /// </summary>
        public ModalidadeBaseCalculoSTComboBoxViewModel ModalidadesBaseCalculoST { get; protected set; }
        public MotivoDesoneracaoIcmsStComboBoxViewModel MotivoDesoneracaoIcmsSt { get; protected set; }

        /// <summary>
        /// The ST base percentage uses ValorIgualOuMaiorQueZero here, where
        /// SubstituicaoTributariaViewModel uses ValorMaiorQueZeroViewModel for the same DTO field.
        /// </summary>
        [Valid]
        public ValorIgualOuMaiorQueZero PercentualBaseCalculoSt { get; set; }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualMva { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobrezaStInterno { get; set; }

        [Valid]
        public ValorMaiorQueZeroViewModel PercentualInterno { get; set; }
        
        /// <summary>
        /// Holds one entry per enum pair and is rebuilt on each projection; the selected pair's
        /// Value is saved to TipoBaseCalculoFcpSt.
        /// </summary>
        public Lista<KeyValuePair<string, TipoBaseCalculoFcpSt>> TiposBaseCalculoFcpSt { get; set; }

        public override string Informacao
        {
            get
            {
                // All four wrappers must exist, otherwise only the parent text is returned.
                // Example: parent "A" with texts "100", "40", "2" and "18" gives "A - Perc. BC ST:
                // 100 - Perc. MVA: 40 - Perc. FCP ST: 2 - Perc. Interno: 18". The pickers are not
                // shown.
                return HelperObject.IsNull(PercentualBaseCalculoSt) || HelperObject.IsNull(PercentualMva) ||
                       HelperObject.IsNull(PercentualFundoCombatePobrezaStInterno) ||
                       HelperObject.IsNull(PercentualInterno)
                           ? base.Informacao
                           : string.Format("{0} - Perc. BC ST: {1} - Perc. MVA: {2}",
                                           base.Informacao,
                                           PercentualBaseCalculoSt.Informacao,
                                           PercentualMva.Informacao)
                             + string.Format(" - Perc. FCP ST: {0} - Perc. Interno: {1}",
                                    PercentualFundoCombatePobrezaStInterno.Informacao,
                                    PercentualInterno.Informacao);
            }
        }

        public override void ProjectedAsViewModel()
        {
            // A new list each time discards any earlier selection; Posicionar then positions it on
            // the entry whose Value equals Dto.TipoBaseCalculoFcpSt.
            TiposBaseCalculoFcpSt = new Lista<KeyValuePair<string, TipoBaseCalculoFcpSt>>();
            TiposBaseCalculoFcpSt.Adicionar(HelperEnum.ObterParDeValores<TipoBaseCalculoFcpSt>());
            TiposBaseCalculoFcpSt.Posicionar(x => x.Value == Dto.TipoBaseCalculoFcpSt);

            ModalidadesBaseCalculoST = new ModalidadeBaseCalculoSTComboBoxViewModel(Dto.ModalidadeBaseCalculoSt);
            // The picker receives SituacaoTributariaDto along with the stored reason.
            MotivoDesoneracaoIcmsSt = new MotivoDesoneracaoIcmsStComboBoxViewModel(Dto.MotivoDesoneracaoIcmsSt, SituacaoTributariaDto);
            PercentualBaseCalculoSt = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualBaseCalculoSt,
                                                                   "Percentual da base de cálculo ST");
            PercentualMva = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualMva, "MVA/Valor em pauta/Valor operação");
            PercentualFundoCombatePobrezaStInterno = new ValorViewModel(Dto.PercentualFundoCombatePobrezaStInterno,
                                                                        "Percentual do FCP retido por ST");
            PercentualInterno = new ValorMaiorQueZeroViewModel(SituacaoTributariaDto, Dto.PercentualInterno,
                                                               "Percentual interno");

            // The parent projection runs once this class's wrappers are in place.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoProjetado = dto as PercentualDto;
            if (HelperObject.IsNull(dtoProjetado))
            {
                return;
            }

            // Nothing is null-checked here, so every picker, wrapper and the list must already
            // have been created by ProjectedAsViewModel, and the list needs a selected item.
            dtoProjetado.ModalidadeBaseCalculoSt = ModalidadesBaseCalculoST.Dto();
            dtoProjetado.MotivoDesoneracaoIcmsSt = MotivoDesoneracaoIcmsSt.Dto();
            dtoProjetado.PercentualBaseCalculoSt = PercentualBaseCalculoSt.Valor;
            dtoProjetado.PercentualMva = PercentualMva.Valor;
            dtoProjetado.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno.Valor;
            dtoProjetado.PercentualInterno = PercentualInterno.Valor;
            dtoProjetado.TipoBaseCalculoFcpSt = TiposBaseCalculoFcpSt.ItemSelecionado.Value;

            // The base class then writes its own fields into the same PercentualDto through the
            // local reference.
            base.AtualizarDto(ref dtoProjetado);
        }
    }
}
