/*
 * Selection setting on Selecao that stores a reference, its description and the fixed label for
 * the internal-operation CFOP.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class CfopPadraoCteOperacaoInterna : Selecao
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CfopPadraoCteOperacaoInterna(string referencia, string descricaoReferencia)
        : base(referencia, descricaoReferencia, "CFOP padrão para operação interna")
    { }

    /// <summary>
    /// Chains with two empty strings, so no reference or description is chosen by default.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CfopPadraoCteOperacaoInterna()
    : this(string.Empty, string.Empty)
    { }
  }
}
