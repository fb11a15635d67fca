/*
 * Text setting on Texto that stores free text and the fixed label for the default nature of
 * operation.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class NaturezaOperacaoPadrao : Texto
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public NaturezaOperacaoPadrao(string valor)
        : base(valor, "Natureza de operação padrão")
    { }

    /// <summary>
    /// Chains with string.Empty, so a default instance holds empty text.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public NaturezaOperacaoPadrao()
    : this(string.Empty)
    { }
  }
}
