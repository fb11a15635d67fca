/*
 * Boolean setting that pairs its value with the fixed label about issuing the electronic invoice
 * with the exit date and time left blank.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco(bool valor)
        : base(valor, "Emitir nota fiscal eletrônica com data/hora de saída em branco")
    { }

    /// <summary>
    /// Defaults to false by chaining to the value constructor.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EmitirNotaFiscalEletronicaComDataHoraSaidaEmBranco()
    : this(false)
    { }
  }
}
