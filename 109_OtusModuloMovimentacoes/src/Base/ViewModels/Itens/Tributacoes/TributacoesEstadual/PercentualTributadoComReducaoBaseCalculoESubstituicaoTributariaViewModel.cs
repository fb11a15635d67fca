/*
 * Extends the reduced-base percentage view model with tax-substitution (ST) data: ST base rate, ST
 * base and value, internal rate, MVA rate, and poverty-fund (FCP) ST rate, base and value.
 * ProjectedAsViewModel loads these from Dto and then lets the base class load its own fields.
 * AtualizarDto writes them into the target dto, adds the derived ST reduction percentage, and then
 * defers to the base. Totalizar takes the recomputed ST amounts first and then the base totals.
 */
using System.Runtime.CompilerServices;
using MelriRa.Application.Core.AppServices.Cadastros;
using MelriRa.Application.Core.AppServices.Movimentacoes;
using MelriRa.Application.Main.Config;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Enum.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezaBaseCalculoCredito;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezaBaseCalculoDebito;
using MelriRa.Infrastructure.Crosscutting.Model.NCM;
using MelriRa.Infrastructure.ModelsUI.TipoNotas;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Base.Constantes;
using Otus.Modulo.Movimentacoes.Base.Extensions;
using Otus.Modulo.Movimentacoes.Base.Infraestrutura;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual {
  public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel : PercentualComReducaoBaseCalculoViewModel, ICodigoEspecificadorSubstituicaoTributaria {
    public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel(PercentualDto dto) : base(dto) { }

    /// <summary>
    /// The callback copies each new value into Dto.PercentualBaseCalculoSt. The matching ST
    /// reduction percentage in Dto is updated only in AtualizarDto.
    /// </summary>
    public decimal PercentualBaseCalculoSt {
      get { return GetProperty(() => PercentualBaseCalculoSt); }
      set {
        SetProperty(
            () => PercentualBaseCalculoSt,
            value,
            () => { Dto.PercentualBaseCalculoSt = PercentualBaseCalculoSt; }
            );
      }
    }

    public decimal ValorBaseCalculoSt {
      get { return GetProperty(() => ValorBaseCalculoSt); }
      set {
        SetProperty(
            () => ValorBaseCalculoSt,
            value,
            () => { Dto.ValorBaseCalculoSt = ValorBaseCalculoSt; }
            );
      }
    }

    public decimal ValorSt {
      get { return GetProperty(() => ValorSt); }
      set {
        SetProperty(
            () => ValorSt,
            value,
            () => { Dto.ValorSt = ValorSt; }
            );
      }
    }

    public decimal PercentualInterno {
      get { return GetProperty(() => PercentualInterno); }
      set {
        SetProperty(
            () => PercentualInterno,
            value,
            () => { Dto.PercentualInterno = PercentualInterno; }
            );
      }
    }

    public decimal PercentualMva {
      get { return GetProperty(() => PercentualMva); }
      set {
        SetProperty(
           () => PercentualMva,
           value,
           () => { Dto.PercentualMva = PercentualMva; }
           );
      }
    }

    public decimal PercentualFundoCombatePobrezaStInterno {
      get { return GetProperty(() => PercentualFundoCombatePobrezaStInterno); }
      set {
        SetProperty(
            () => PercentualFundoCombatePobrezaStInterno,
            value,
            () => { Dto.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno; }
            );
      }
    }

    public decimal ValorFundoCombatePobrezaStInterno {
      get { return GetProperty(() => ValorFundoCombatePobrezaStInterno); }
      set {
        SetProperty(
            () => ValorFundoCombatePobrezaStInterno,
            value,
            () => { Dto.ValorFundoCombatePobrezaStInterno = ValorFundoCombatePobrezaStInterno; }
            );
      }
    }

    /// <summary>
    /// This setter does not write to Dto. Neither ProjectedAsViewModel nor AtualizarDto in this
    /// class reads or writes this value.
    /// </summary>
    public string CodigoEspecificadorSubstituicaoTributaria {
      get { return GetProperty(() => CodigoEspecificadorSubstituicaoTributaria); }
      set { SetProperty(() => CodigoEspecificadorSubstituicaoTributaria, value); }
    }

    /// <summary>
    /// Unlike the other ST amounts, this setter does not update Dto. The value reaches a dto only
    /// through AtualizarDto.
    /// </summary>
    public decimal ValorBaseCalculoFundoCombatePobrezaStInterno {
      get { return GetProperty(() => ValorBaseCalculoFundoCombatePobrezaStInterno); }
      set { SetProperty(() => ValorBaseCalculoFundoCombatePobrezaStInterno, value); }
    }

    /// <summary>
    /// A plain auto-property: it does not go through GetProperty or SetProperty like the other
    /// values. It is copied from Dto and back in ProjectedAsViewModel and AtualizarDto.
    /// </summary>
    public TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; set; }

    /// <summary>
    /// Loads the ST fields first and then calls the base, which loads the reduced-base and ordinary
    /// rate fields. Each assignment goes through a setter that writes the same value back into Dto.
    /// </summary>
    public override void ProjectedAsViewModel() {

      PercentualBaseCalculoSt = Dto.PercentualBaseCalculoSt;
      PercentualInterno = Dto.PercentualInterno;
      PercentualMva = Dto.PercentualMva;
      PercentualFundoCombatePobrezaStInterno = Dto.PercentualFundoCombatePobrezaStInterno;
      ValorBaseCalculoSt = Dto.ValorBaseCalculoSt;
      ValorSt = Dto.ValorSt;
      ValorFundoCombatePobrezaStInterno = Dto.ValorFundoCombatePobrezaStInterno;
      ValorBaseCalculoFundoCombatePobrezaStInterno = Dto.ValorBaseCalculoFundoCombatePobrezaStInterno;
      TipoBaseCalculoFcpSt = Dto.TipoBaseCalculoFcpSt;
      base.ProjectedAsViewModel();
    }

    /// <summary>
    /// Returns without doing anything when dto is not a PercentualDto. Otherwise it fills the ST
    /// fields and then the base fields.
    /// </summary>
    public override void AtualizarDto<T>(ref T dto) {
      var percentualDto = dto as PercentualDto;

      if (percentualDto.IsNull())
        return;

      percentualDto.PercentualBaseCalculoSt = PercentualBaseCalculoSt;
      // The reduction is kept as the complement of the base rate. For example, a
      // PercentualBaseCalculoSt of 60 gives a reduction of 100 - 60 = 40, and 100 gives 0.
      percentualDto.PercentualReducaoBaseCalculoSt = 100 - PercentualBaseCalculoSt;
      percentualDto.ValorBaseCalculoSt = ValorBaseCalculoSt;
      percentualDto.ValorSt = ValorSt;
      percentualDto.PercentualInterno = PercentualInterno;
      percentualDto.PercentualMva = PercentualMva;
      percentualDto.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno;
      percentualDto.ValorFundoCombatePobrezaStInterno = ValorFundoCombatePobrezaStInterno;
      percentualDto.ValorBaseCalculoFundoCombatePobrezaStInterno = ValorBaseCalculoFundoCombatePobrezaStInterno;
      percentualDto.TipoBaseCalculoFcpSt = TipoBaseCalculoFcpSt;

      base.AtualizarDto<PercentualDto>(ref percentualDto);
    }

    /// <summary>
    /// Copies only the computed ST amounts (base, value and FCP value), not the rates the user
    /// entered. The base call then copies the base class's totals.
    /// </summary>
    public override void Totalizar(PercentualDto percentualDto) {

      ValorBaseCalculoSt = percentualDto.ValorBaseCalculoSt;
      ValorSt = percentualDto.ValorSt;
      ValorFundoCombatePobrezaStInterno = percentualDto.ValorFundoCombatePobrezaStInterno;
      base.Totalizar(percentualDto);
    }
  }

}
