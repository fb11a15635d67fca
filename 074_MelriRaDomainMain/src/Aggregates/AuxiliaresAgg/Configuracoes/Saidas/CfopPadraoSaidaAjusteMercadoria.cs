/*
 * Selection setting on Selecao whose label matches CfopPadraoEntradaAjusteMercadoria word for
 * word, so the label alone does not tell the two apart.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class CfopPadraoSaidaAjusteMercadoria : Selecao
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CfopPadraoSaidaAjusteMercadoria(string referencia, string descricaoReferencia)
        : base(referencia, descricaoReferencia, "CFOP padrão para nota fiscal de ajuste de estoque")
    { }

    /// <summary>
    /// Chains with two empty strings, so no reference or description is set by default.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CfopPadraoSaidaAjusteMercadoria()
    : this(string.Empty, string.Empty)
    { }
  }
}
