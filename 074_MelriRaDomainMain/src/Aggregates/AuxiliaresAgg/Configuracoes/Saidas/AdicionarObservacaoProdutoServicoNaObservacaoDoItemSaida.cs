/*
 * Boolean setting that hands the chosen value and a fixed label to the Boleano base, so every
 * instance of this class carries the same label text.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
  public class AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida : Boleano
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida(bool valor)
        : base(valor, "Adicionar observação do cadastro do produto/serviço no item da venda")
    { }

    /// <summary>
    /// Chains to the value constructor with false, so a new instance starts switched off;
    /// NoInlining keeps the JIT from inlining it into callers.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida()
    : this(false)
    { }
  }
}
