/*
 * Selection setting on Selecao that holds a reference and its description; its label is the same
 * text used by CfopPadraoSaidaAjusteMercadoria.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class CfopPadraoEntradaAjusteMercadoria : Selecao
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CfopPadraoEntradaAjusteMercadoria(string referencia, string descricaoReferencia)
        : base(referencia, descricaoReferencia, "CFOP padrão para nota fiscal de ajuste de estoque")
    { }

    /// <summary>
    /// Chains with empty reference and description, so the default holds no selection.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CfopPadraoEntradaAjusteMercadoria()
    : this(string.Empty, string.Empty)
    { }
  }
}
