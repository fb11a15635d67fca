/*
 * Adds seven product-related filter options to the inherited TipoComboBox and selects the first
 * one, so a product filter is already chosen when the view opens.
 */
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
  public class ProdutoFiltroViewModel : FiltroViewModel
  {
    public ProdutoFiltroViewModel()
      : base()
    {
      TipoComboBox.Adicionar(new FiltroProduto());
      TipoComboBox.Adicionar(new FiltroSubGrupo());
      TipoComboBox.Adicionar(new FiltroMarca());
      TipoComboBox.Adicionar(new FiltroPromocao());
      TipoComboBox.Adicionar(new FiltroProdutoMovimentacaoEntrada());
      TipoComboBox.Adicionar(new FiltroProdutoMovimentacaoSaida());
      TipoComboBox.Adicionar(new FiltroProdutoOrdemProducao());
      // Runs after every Adicionar, so FiltroProduto, the first option added, is the one selected.
      TipoComboBox.PosicionarNoPrimeiro();
    }
  }
}
