/*
 * Edits a tax situation that combines a reduced calculation base with tax substitution and
 * deferral. Projection reads every field from the PercentualDto into combo boxes, enum lists and
 * value view models, and AtualizarDto copies the selections and values back. Because the inherited
 * projection runs last, all of these objects already exist when the root base hooks them to Valido
 * and sets Informacao. The Informacao override adds every percentage to the inherited summary once
 * they all exist.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria.Itens
{
    public class TributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoViewModel : TributadoComReducaoBaseCalculoViewModel
    {
        public TributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Assigned only in ProjectedAsViewModel; AtualizarDto reads back its Dto(), so it has to
        /// run after projection.
        /// </summary>
        public ModalidadeBaseCalculoSTComboBoxViewModel ModalidadesBaseCalculoST { get; protected set; }

        public MotivoDesoneracaoIcmsStComboBoxViewModel MotivoDesoneracaoIcmsSt { get; protected set; }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualBaseCalculoSt { get; set; }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualMva { get; set; }

        [Valid]
        public ValorViewModel PercentualFundoCombatePobrezaStInterno { get; set; }

        /// <summary>
        /// Uses ValorMaiorQueZeroViewModel, where the other percentages in this class use
        /// ValorIgualOuMaiorQueZero or ValorViewModel.
        /// </summary>
        [Valid]
        public ValorMaiorQueZeroViewModel PercentualInterno { get; set; }

        /// <summary>
        /// Holds pairs of display text and enum value; the Value of the selected pair is written
        /// back to the dto.
        /// </summary>
        public Lista<KeyValuePair<string, TipoBaseCalculoFcpSt>> TiposBaseCalculoFcpSt { get; set; }

        public Lista<KeyValuePair<string, TipoBaseCalculoDiferimento>> TiposBaseCalculoDiferimento { get; set; }

        [Valid]
        public ValorIgualOuMaiorQueZero PercentualDiferimento { get; set; }

        /// <summary>
        /// Plain string with change notification rather than a value view model, so it is neither
        /// hooked to Valido nor shown in Informacao.
        /// </summary>
        public string CodigoBeneficioFiscal
        {
            get { return GetProperty(() => CodigoBeneficioFiscal); }
            set { SetProperty(() => CodigoBeneficioFiscal, value); }
        }

        /// <summary>
        /// Declared as ValorViewModel but filled with a ValorIgualOuMaiorQueZero; the base hook
        /// matches on the declared type, so it is still found.
        /// </summary>
        [Valid]
        public ValorViewModel PercentualFundoCombatePobrezaDiferimento { get; set; }

        public override string Informacao
        {
            get
            {
                // All six values must exist. Before projection they are null, and only the
                // inherited text is returned.
                if(HelperObject.IsNull(PercentualBaseCalculoSt) == false && HelperObject.IsNull(PercentualMva) == false && HelperObject.IsNull(PercentualFundoCombatePobrezaStInterno) == false && HelperObject.IsNull(PercentualInterno) == false && HelperObject.IsNull(PercentualDiferimento) == false && HelperObject.IsNull(PercentualFundoCombatePobrezaDiferimento) == false)
                {
                    return $"{base.Informacao} - Perc. BC ST: {PercentualBaseCalculoSt.Informacao} - Perc. MVA: {PercentualMva.Informacao}" +
                           $" - Perc. FCP ST: {PercentualFundoCombatePobrezaStInterno.Informacao} - Perc. Interno: {PercentualInterno.Informacao} - Perc. Diferimento: {PercentualDiferimento.Informacao}" +
                           $" - Perc. FCP Diferimento: {PercentualFundoCombatePobrezaDiferimento.Informacao}";
                }
                return base.Informacao;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The list is rebuilt on every projection from the enum's text/value pairs, and then
            // the entry matching the dto's stored type is selected.
            TiposBaseCalculoDiferimento = new Lista<KeyValuePair<string, TipoBaseCalculoDiferimento>>();
            TiposBaseCalculoDiferimento.Adicionar(HelperEnum.ObterParDeValores<TipoBaseCalculoDiferimento>());
            // Both sides are compared as Int32, so the selection matches on the underlying numeric
            // value of the enum.
            TiposBaseCalculoDiferimento.Posicionar(x => (Int32)x.Value == (Int32)Dto.TipoBaseCalculoDiferimento);

            TiposBaseCalculoFcpSt = new Lista<KeyValuePair<string, TipoBaseCalculoFcpSt>>();
            TiposBaseCalculoFcpSt.Adicionar(HelperEnum.ObterParDeValores<TipoBaseCalculoFcpSt>());
            TiposBaseCalculoFcpSt.Posicionar(x => (Int32)x.Value == (Int32)Dto.TipoBaseCalculoFcpSt);

            // From here on each object takes its starting value from the matching dto field.
            ModalidadesBaseCalculoST = new ModalidadeBaseCalculoSTComboBoxViewModel(Dto.ModalidadeBaseCalculoSt);
            // The selected tax situation is passed to the motive list and to most of the value
            // view models, which is why it must be chosen first.
            MotivoDesoneracaoIcmsSt = new MotivoDesoneracaoIcmsStComboBoxViewModel(Dto.MotivoDesoneracaoIcmsSt, SituacaoTributariaDto);
            PercentualBaseCalculoSt = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualBaseCalculoSt,"Percentual da base de cálculo ST");
            PercentualMva = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualMva, "MVA/Valor em pauta/Valor operação");
            // The ST FCP percentage is a plain ValorViewModel that does not take the tax
            // situation.
            PercentualFundoCombatePobrezaStInterno = new ValorViewModel(Dto.PercentualFundoCombatePobrezaStInterno, "Percentual do FCP retido por ST");
            PercentualInterno = new ValorMaiorQueZeroViewModel(SituacaoTributariaDto, Dto.PercentualInterno, "Percentual interno");
            PercentualDiferimento = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualDiferimento, "Percentual do diferimento");
            CodigoBeneficioFiscal = Dto.CodigoBeneficioFiscal;
            PercentualFundoCombatePobrezaDiferimento = new ValorIgualOuMaiorQueZero(SituacaoTributariaDto, Dto.PercentualFundoCombatePobrezaDiferimento, "Percentual FCP diferimento");
            // Calling the base last ensures the values above exist when the root projection hooks
            // them and builds Informacao.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            // A dto that is not a PercentualDto is left as it is, and the base classes write
            // nothing either.
            if (HelperObject.IsNull(percentualDto)) return;
            // These reads assume projection has already run; the lists and combo boxes are null
            // before it.
            percentualDto.TipoBaseCalculoDiferimento = TiposBaseCalculoDiferimento.ItemSelecionado.Value;
            percentualDto.ModalidadeBaseCalculoSt = ModalidadesBaseCalculoST.Dto();
            percentualDto.MotivoDesoneracaoIcmsSt = MotivoDesoneracaoIcmsSt.Dto();
            percentualDto.PercentualBaseCalculoSt = PercentualBaseCalculoSt.Valor;
            percentualDto.PercentualMva = PercentualMva.Valor;
            percentualDto.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno.Valor;
            percentualDto.PercentualInterno = PercentualInterno.Valor;
            percentualDto.TipoBaseCalculoFcpSt = TiposBaseCalculoFcpSt.ItemSelecionado.Value;
            percentualDto.PercentualDiferimento = PercentualDiferimento.Valor;
            percentualDto.CodigoBeneficioFiscal = CodigoBeneficioFiscal;
            percentualDto.PercentualFundoCombatePobrezaDiferimento = PercentualFundoCombatePobrezaDiferimento.Valor;
            // Writes this level's fields first and then lets the base class chain write its own.
            base.AtualizarDto(ref percentualDto);
        }
    }
}
