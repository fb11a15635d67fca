/*
 * Adds tax-substitution (ST) data to the taxed percentage view model: ST base rate, ST base and
 * value, internal rate, MVA rate, and poverty-fund (FCP) ST rate, base and value. Most setters
 * also copy the new value into Dto. ProjectedAsViewModel loads from Dto and AtualizarDto writes
 * back into a given dto, each doing the ST fields first and then calling the base. Totalizar
 * refreshes only the computed ST amounts before the base refreshes the ordinary amounts.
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
  public class PercentualTributadoComSubstituicaoTributariaViewModel : PercentualTributadoViewModel, ICodigoEspecificadorSubstituicaoTributaria {
    public PercentualTributadoComSubstituicaoTributariaViewModel(PercentualDto dto) : base(dto) { }

    /// <summary>
    /// This class, unlike the reduced-base ST view model, does not store a derived ST reduction
    /// percentage. Only the base rate itself is kept.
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

    /// <summary>
    /// The callback keeps Dto.ValorSt equal to the value shown, and Totalizar overwrites it with
    /// the recomputed amount.
    /// </summary>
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
    /// This setter does not write to Dto, and this class's load and save steps leave it untouched.
    /// The value stays in the view model.
    /// </summary>
    public string CodigoEspecificadorSubstituicaoTributaria {
      get { return GetProperty(() => CodigoEspecificadorSubstituicaoTributaria); }
      set { SetProperty(() => CodigoEspecificadorSubstituicaoTributaria, value); }
    }

    /// <summary>
    /// Not mirrored into Dto by its setter. It reaches a dto only through AtualizarDto.
    /// </summary>
    public decimal ValorBaseCalculoFundoCombatePobrezaStInterno {
      get { return GetProperty(() => ValorBaseCalculoFundoCombatePobrezaStInterno); }
      set { SetProperty(() => ValorBaseCalculoFundoCombatePobrezaStInterno, value); }
    }

    /// <summary>
    /// A plain auto-property with no change notification. It is copied from and to Dto only in
    /// ProjectedAsViewModel and AtualizarDto.
    /// </summary>
    public TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; set; }

    /// <summary>
    /// The ST fields load before base.ProjectedAsViewModel, which loads the ordinary base, rate,
    /// value and FCP fields. Each setter writes the same value back into Dto.
    /// </summary>
    public override void ProjectedAsViewModel() {

      PercentualInterno = Dto.PercentualInterno;
      PercentualBaseCalculoSt = Dto.PercentualBaseCalculoSt;
      ValorBaseCalculoSt = Dto.ValorBaseCalculoSt;
      ValorSt = Dto.ValorSt;
      PercentualMva = Dto.PercentualMva;
      PercentualFundoCombatePobrezaStInterno = Dto.PercentualFundoCombatePobrezaStInterno;
      ValorFundoCombatePobrezaStInterno = Dto.ValorFundoCombatePobrezaStInterno;
      ValorBaseCalculoFundoCombatePobrezaStInterno = Dto.ValorBaseCalculoFundoCombatePobrezaStInterno;
      TipoBaseCalculoFcpSt = Dto.TipoBaseCalculoFcpSt;

      base.ProjectedAsViewModel();
    }

    public override void AtualizarDto<T>(ref T dto) {
      var percentualDto = dto as PercentualDto;

      // Stops when dto is not a PercentualDto, so the ordinary fields are not written either.
      if (percentualDto.IsNull())
        return;

      percentualDto.PercentualBaseCalculoSt = PercentualBaseCalculoSt;
      percentualDto.ValorBaseCalculoSt = ValorBaseCalculoSt;
      percentualDto.ValorSt = ValorSt;
      percentualDto.PercentualInterno = PercentualInterno;
      percentualDto.PercentualMva = PercentualMva;
      percentualDto.ValorFundoCombatePobrezaStInterno = ValorFundoCombatePobrezaStInterno;
      percentualDto.PercentualFundoCombatePobrezaStInterno = PercentualFundoCombatePobrezaStInterno;
      percentualDto.ValorBaseCalculoFundoCombatePobrezaStInterno = ValorBaseCalculoFundoCombatePobrezaStInterno;
      percentualDto.TipoBaseCalculoFcpSt = TipoBaseCalculoFcpSt;

      base.AtualizarDto<PercentualDto>(ref percentualDto);
    }

    /// <summary>
    /// Only the computed amounts are replaced. Rates the user entered, such as MVA or internal
    /// rate, stay unchanged.
    /// </summary>
    public override void Totalizar(PercentualDto percentualDto) {

      ValorBaseCalculoSt = percentualDto.ValorBaseCalculoSt;
      ValorSt = percentualDto.ValorSt;
      ValorFundoCombatePobrezaStInterno = percentualDto.ValorFundoCombatePobrezaStInterno;
      base.Totalizar(percentualDto);
    }
  }

}
