/*
 * Holds the ordinary taxed-percentage data for an item: base amount, rate, tax value, and internal
 * poverty-fund (FCP) rate and value. It is the root for the ST and interstate variants. Each
 * setter stores the value and copies it into Dto through the SetProperty callback.
 * ProjectedAsViewModel loads every field from Dto, AtualizarDto writes them into a given dto
 * before calling ViewModelDtoBase, and Totalizar replaces only the computed amounts.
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
  public class PercentualTributadoViewModel : ViewModelDtoBase<PercentualDto>, IPercentualViewModel {
    public PercentualTributadoViewModel(PercentualDto dto) : base(dto) { }

    public decimal ValorBaseCalculo {
      get { return GetProperty(() => ValorBaseCalculo); }
      set {
        SetProperty(
            () => ValorBaseCalculo,
            value,
            () => { Dto.ValorBaseCalculo = ValorBaseCalculo; }
            );
      }
    }

    public decimal Percentual {
      get { return GetProperty(() => Percentual); }
      set {
        SetProperty(
            () => Percentual,
            value,
            () => { Dto.Percentual = Percentual; }
            );
      }
    }

    public decimal Valor {
      get { return GetProperty(() => Valor); }
      set {
        SetProperty(
            () => Valor,
            value,
            () => { Dto.Valor = Valor; }
            );
      }
    }

    public decimal PercentualFundoCombatePobrezaInterno {
      get { return GetProperty(() => PercentualFundoCombatePobrezaInterno); }
      set {
        SetProperty(
            () => PercentualFundoCombatePobrezaInterno,
            value,
            () => { Dto.PercentualFundoCombatePobrezaInterno = PercentualFundoCombatePobrezaInterno; }
            );
      }
    }

    public decimal ValorFundoCombatePobrezaInterno {
      get { return GetProperty(() => ValorFundoCombatePobrezaInterno); }
      set {
        SetProperty(
            () => ValorFundoCombatePobrezaInterno,
            value,
            () => { Dto.ValorFundoCombatePobrezaInterno = ValorFundoCombatePobrezaInterno; }
            );
      }
    }

    /// <summary>
    /// Virtual so that the ST subclasses can add their own amounts. It copies only the value, base
    /// and FCP value from the recomputed dto. Percentual and the FCP rate are left as entered.
    /// </summary>
    public virtual void Totalizar(PercentualDto percentualDto) {
      Valor = percentualDto.Valor;
      ValorBaseCalculo = percentualDto.ValorBaseCalculo;
      ValorFundoCombatePobrezaInterno = percentualDto.ValorFundoCombatePobrezaInterno;
    }

    /// <summary>
    /// This does not call the base class, unlike the subclasses, which call this method after
    /// loading their own fields.
    /// </summary>
    public override void ProjectedAsViewModel() {
      ValorBaseCalculo = Dto.ValorBaseCalculo;
      Percentual = Dto.Percentual;
      Valor = Dto.Valor;
      PercentualFundoCombatePobrezaInterno = Dto.PercentualFundoCombatePobrezaInterno;
      ValorFundoCombatePobrezaInterno = Dto.ValorFundoCombatePobrezaInterno;
    }

    public override void AtualizarDto<T>(ref T dto) {
      var percentualDto = dto as PercentualDto;

      // Checks for null directly instead of calling IsNull like the subclasses. A dto of another
      // type makes the as-cast null, so nothing is written.
      if (percentualDto == null)
        return;

      percentualDto.ValorBaseCalculo = ValorBaseCalculo;
      percentualDto.Percentual = Percentual;
      percentualDto.Valor = Valor;
      percentualDto.PercentualFundoCombatePobrezaInterno = PercentualFundoCombatePobrezaInterno;
      percentualDto.ValorFundoCombatePobrezaInterno = ValorFundoCombatePobrezaInterno;

      base.AtualizarDto<PercentualDto>(ref percentualDto);
    }
  }

}
