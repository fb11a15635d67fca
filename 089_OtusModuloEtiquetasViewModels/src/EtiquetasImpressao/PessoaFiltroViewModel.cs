/*
 * Person filter offering five filter types, from FiltroPessoa to FiltroUf, in the order they are
 * added. PosicionarNoPrimeiro makes FiltroPessoa, the first one added, the starting choice.
 */
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao
{
    public class PessoaFiltroViewModel : FiltroViewModel
    {
        public PessoaFiltroViewModel()
        {
            TipoComboBox.Adicionar(new FiltroPessoa());
            TipoComboBox.Adicionar(new FiltroPessoaMovimentacaoEntrada());
            TipoComboBox.Adicionar(new FiltroPessoaMovimentacaoSaida());
            TipoComboBox.Adicionar(new FiltroMunicipio());
            TipoComboBox.Adicionar(new FiltroUf());
            TipoComboBox.PosicionarNoPrimeiro();
        }
    }
}
