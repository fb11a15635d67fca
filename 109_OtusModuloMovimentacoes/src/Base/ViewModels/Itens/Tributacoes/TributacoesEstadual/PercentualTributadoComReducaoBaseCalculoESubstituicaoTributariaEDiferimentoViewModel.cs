/*
 * Edits one item's percentual state tax entry that adds St, FundoCombatePobreza and Diferimento
 * fields to the reduced-base data of PercentualComReducaoBaseCalculoViewModel.
 * ProjectedAsViewModel loads every field from the shared Dto and builds the
 * TipoBaseCalculoDiferimento choice list. After that, most setters give SetProperty a callback
 * that writes the value back into the matching Dto field. AtualizarDto copies the edited values
 * into a supplied PercentualDto and derives the St reduction from the St base percentage.
 * Totalizar takes back the computed St amounts. Each override handles its own fields first and
 * then calls the base class.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoViewModel : PercentualComReducaoBaseCalculoViewModel, ICodigoEspecificadorSubstituicaoTributaria
    {
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimentoViewModel(PercentualDto dto) : base(dto)
        {
        }

        #region Substituicao tributaria

        /// <summary>
        /// Share of the value that forms the St base, in percent. AtualizarDto writes its
        /// complement to 100 as the St reduction.
        /// </summary>
        public decimal PercentualBaseCalculoSt
        {
            get { return GetProperty(() => PercentualBaseCalculoSt); }
            set { SetProperty(() => PercentualBaseCalculoSt, value, () => Dto.PercentualBaseCalculoSt = PercentualBaseCalculoSt); }
        }
        public decimal ValorBaseCalculoSt
        {
            get { return GetProperty(() => ValorBaseCalculoSt); }
            set { SetProperty(() => ValorBaseCalculoSt, value, () => Dto.ValorBaseCalculoSt = ValorBaseCalculoSt); }
        }
        public decimal ValorSt
        {
            get { return GetProperty(() => ValorSt); }
            set { SetProperty(() => ValorSt, value, () => Dto.ValorSt = ValorSt); }
        }
        public decimal PercentualInterno
        {
            get { return GetProperty(() => PercentualInterno); }
            set { SetProperty(() => PercentualInterno, value, () => Dto.PercentualInterno = PercentualInterno); }
        }
        public decimal PercentualMva
        {
            get { return GetProperty(() => PercentualMva); }
            set { SetProperty(() => PercentualMva, value, () => Dto.PercentualMva = PercentualMva); }
        }
        public decimal PercentualFundoCombatePobrezaStInterno
        {
            get { return GetProperty(() => PercentualFundoCombatePobrezaStInterno); }
            set
            {
                SetProperty(() => PercentualFundoCombatePobrezaStInterno, value, () => Dto.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno);
            }
        }
        public decimal ValorFundoCombatePobrezaStInterno
        {
            get { return GetProperty(() => ValorFundoCombatePobrezaStInterno); }
            set
            {
                SetProperty(() => ValorFundoCombatePobrezaStInterno, value, () => Dto.ValorFundoCombatePobrezaStInterno = ValorFundoCombatePobrezaStInterno);
            }
        }
        /// <summary>
        /// Unlike the fields above, this setter passes no callback. ProjectedAsViewModel and
        /// AtualizarDto never touch it, so the value lives only on this view model.
        /// </summary>
        public string CodigoEspecificadorSubstituicaoTributaria
        {
            get { return GetProperty(() => CodigoEspecificadorSubstituicaoTributaria); }
            set { SetProperty(() => CodigoEspecificadorSubstituicaoTributaria, value); }
        }
        /// <summary>
        /// With no callback, this value reaches a DTO only when AtualizarDto copies it out.
        /// ProjectedAsViewModel still loads it from Dto.
        /// </summary>
        public decimal ValorBaseCalculoFundoCombatePobrezaStInterno
        {
            get { return GetProperty(() => ValorBaseCalculoFundoCombatePobrezaStInterno); }
            set { SetProperty(() => ValorBaseCalculoFundoCombatePobrezaStInterno, value); }
        }

        /// <summary>
        /// Plain auto-property that does not go through GetProperty/SetProperty like its
        /// neighbours. It moves between view model and DTO only in ProjectedAsViewModel and
        /// AtualizarDto.
        /// </summary>
        public TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; set; }

        #endregion

        #region Diferimento

        /// <summary>
        /// Pairs of names and TipoBaseCalculoDiferimento values. It stays null until
        /// ProjectedAsViewModel creates it. Its selected item is the deferral base type that
        /// AtualizarDto writes out.
        /// </summary>
        public Lista<KeyValuePair<string, TipoBaseCalculoDiferimento>> TiposBaseCalculoDiferimento { get; set; }
        public decimal PercentualDiferimento
        {
            get { return GetProperty(() => PercentualDiferimento); }
            set { SetProperty(() => PercentualDiferimento, value, () => Dto.PercentualDiferimento = PercentualDiferimento); }
        }
        public decimal ValorDiferido
        {
            get { return GetProperty(() => ValorDiferido); }
            set { SetProperty(() => ValorDiferido, value, () => Dto.ValorDiferido = ValorDiferido); }
        }

        public decimal PercentualFundoCombatePobrezaDiferimento
        {
            get { return GetProperty(() => PercentualFundoCombatePobrezaDiferimento); }
            set
            {
                SetProperty(() => PercentualFundoCombatePobrezaDiferimento, value, () => Dto.PercentualFundoCombatePobrezaDiferimento = PercentualFundoCombatePobrezaDiferimento);
            }
        }
        public decimal ValorFundoCombatePobrezaDiferimento
        {
            get { return GetProperty(() => ValorFundoCombatePobrezaDiferimento); }
            set
            {
                SetProperty(() => ValorFundoCombatePobrezaDiferimento, value, () => Dto.ValorFundoCombatePobrezaDiferimento = ValorFundoCombatePobrezaDiferimento);
            }
        }
        public decimal ValorFundoCombatePobrezaEfetivo
        {
            get { return GetProperty(() => ValorFundoCombatePobrezaEfetivo); }
            set
            {
                SetProperty(() => ValorFundoCombatePobrezaEfetivo, value, () => Dto.ValorFundoCombatePobrezaEfetivo = ValorFundoCombatePobrezaEfetivo);
            }
        }
        /// <summary>
        /// Set without a callback, like CodigoEspecificadorSubstituicaoTributaria, but it is loaded
        /// from Dto and copied out by AtualizarDto.
        /// </summary>
        public string CodigoBeneficioFiscal
        {
            get { return GetProperty(() => CodigoBeneficioFiscal); }
            set { SetProperty(() => CodigoBeneficioFiscal, value); }
        }
        #endregion

        /// <summary>
        /// Own fields are filled from Dto first. base.ProjectedAsViewModel runs last and loads the
        /// inherited reduction fields from the same Dto.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualBaseCalculoSt = Dto.PercentualBaseCalculoSt;
            PercentualInterno = Dto.PercentualInterno;
            PercentualMva = Dto.PercentualMva;
            PercentualFundoCombatePobrezaStInterno = Dto.PercentualFundoCombatePobrezaStInterno;
            ValorBaseCalculoSt = Dto.ValorBaseCalculoSt;
            ValorSt = Dto.ValorSt;
            ValorFundoCombatePobrezaStInterno = Dto.ValorFundoCombatePobrezaStInterno;
            ValorBaseCalculoFundoCombatePobrezaStInterno = Dto.ValorBaseCalculoFundoCombatePobrezaStInterno;
            TipoBaseCalculoFcpSt = Dto.TipoBaseCalculoFcpSt;
            // The list is rebuilt on every call. Any earlier selection is discarded and taken
            // again from the Dto value below.
            TiposBaseCalculoDiferimento = new Lista<KeyValuePair<string, TipoBaseCalculoDiferimento>>();
            TiposBaseCalculoDiferimento.Adicionar(HelperEnum.ObterParDeValores<TipoBaseCalculoDiferimento>());
            // Selects the pair whose enum value, compared as int, equals
            // Dto.TipoBaseCalculoDiferimento.
            TiposBaseCalculoDiferimento.Posicionar(x => (int)x.Value == (int)Dto.TipoBaseCalculoDiferimento);
            PercentualDiferimento = Dto.PercentualDiferimento;
            ValorDiferido = Dto.ValorDiferido;
            PercentualFundoCombatePobrezaDiferimento = Dto.PercentualFundoCombatePobrezaDiferimento;
            ValorFundoCombatePobrezaDiferimento = Dto.ValorFundoCombatePobrezaDiferimento;
            ValorFundoCombatePobrezaEfetivo = Dto.ValorFundoCombatePobrezaEfetivo;
            CodigoBeneficioFiscal = Dto.CodigoBeneficioFiscal;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// Writes the edited values into dto. If dto is null or not a PercentualDto, the cast
        /// yields null and the method returns before the base call, so nothing at all is written.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            PercentualDto percentualDto = dto as PercentualDto;
            if (HelperObject.IsNull(percentualDto)) return;
            percentualDto.PercentualBaseCalculoSt = PercentualBaseCalculoSt;
            // The reduction is the complement of the base share. For example,
            // PercentualBaseCalculoSt 70 gives a reduction of 30, and 100 gives 0.
            percentualDto.PercentualReducaoBaseCalculoSt = 100 - PercentualBaseCalculoSt;
            percentualDto.ValorBaseCalculoSt = ValorBaseCalculoSt;
            percentualDto.ValorSt = ValorSt;
            percentualDto.PercentualInterno = PercentualInterno;
            percentualDto.PercentualMva = PercentualMva;
            percentualDto.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno;
            percentualDto.ValorFundoCombatePobrezaStInterno = ValorFundoCombatePobrezaStInterno;
            percentualDto.ValorBaseCalculoFundoCombatePobrezaStInterno = ValorBaseCalculoFundoCombatePobrezaStInterno;
            percentualDto.TipoBaseCalculoFcpSt = TipoBaseCalculoFcpSt;
            // ProjectedAsViewModel must have run first, because TiposBaseCalculoDiferimento is
            // only created there. The Value of the selected pair becomes the DTO's deferral base
            // type.
            percentualDto.TipoBaseCalculoDiferimento = TiposBaseCalculoDiferimento.ItemSelecionado.Value;
            percentualDto.PercentualDiferimento = PercentualDiferimento;
            percentualDto.ValorDiferido = ValorDiferido;
            percentualDto.PercentualFundoCombatePobrezaDiferimento = PercentualFundoCombatePobrezaDiferimento;
            percentualDto.ValorFundoCombatePobrezaDiferimento = ValorFundoCombatePobrezaDiferimento;
            percentualDto.ValorFundoCombatePobrezaEfetivo = ValorFundoCombatePobrezaEfetivo;
            percentualDto.CodigoBeneficioFiscal = CodigoBeneficioFiscal;
            // The local is passed by ref, so the base override runs with T inferred as
            // PercentualDto and fills the inherited fields of the same object.
            base.AtualizarDto(ref percentualDto);
        }
        /// <summary>
        /// Called after a calculation. Only ValorBaseCalculoSt, ValorSt and
        /// ValorFundoCombatePobrezaStInterno are refreshed from percentualDto here. The inherited
        /// totals are left to base.Totalizar.
        /// </summary>
        public override void Totalizar(PercentualDto percentualDto)
        {
            ValorBaseCalculoSt = percentualDto.ValorBaseCalculoSt;
            ValorSt = percentualDto.ValorSt;
            ValorFundoCombatePobrezaStInterno = percentualDto.ValorFundoCombatePobrezaStInterno;
            base.Totalizar(percentualDto);
        }
    }
}
