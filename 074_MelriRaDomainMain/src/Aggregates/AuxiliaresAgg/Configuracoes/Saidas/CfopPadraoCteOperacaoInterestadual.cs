/*
 * Selection setting on Selecao that takes a reference and its description, and adds the fixed
 * label for the interstate CFOP.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class CfopPadraoCteOperacaoInterestadual : Selecao
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CfopPadraoCteOperacaoInterestadual(string referencia, string descricaoReferencia)
        : base(referencia, descricaoReferencia, "CFOP padrão para operação interestadual")
    { }

    /// <summary>
    /// Passes two empty strings, so a default instance has neither a reference nor a description.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CfopPadraoCteOperacaoInterestadual()
    : this(string.Empty, string.Empty)
    { }
  }
}
