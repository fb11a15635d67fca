/*
 * Boolean setting passing its value and a fixed label about issuing one fiscal document that
 * covers both products and services.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class EmitirDocumentoFiscalConjugado : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EmitirDocumentoFiscalConjugado(bool valor)
        : base(valor, "Emitir documento fiscal conjugado com produtos e serviços")
    { }

    /// <summary>
    /// Chains to the value constructor with false, so the option starts off.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EmitirDocumentoFiscalConjugado()
    : this(false)
    { }
  }
}
