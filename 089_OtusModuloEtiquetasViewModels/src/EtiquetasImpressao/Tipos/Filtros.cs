/*
 * Filtro pairs a display text with the search view model behind one filter option. Each subclass
 * fixes both in its constructor, so choosing a subclass decides which search runs. Several options
 * share one text: "Movimentação de saída", for example, labels the item, object, volume, product
 * and person searches, so the text alone does not identify the option. ViewModel raises
 * PropertyChanged, so bound views follow a replaced view model.
 */
namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    using DevExpress.Mvvm;

    public class Filtro : BindableBase
    {
        /// <summary>
        /// Subclasses override only the getter, with a constant. Assigning Descricao on a subclass
        /// instance writes the base backing field, which that getter never reads.
        /// </summary>
        public virtual string Descricao { get; set; }

        public BuscaFiltroViewModelBase ViewModel
        {
            get { return this.GetProperty(() => this.ViewModel); }
            set { this.SetProperty(() => this.ViewModel, value); }
        }
    }

    public class FiltroMovimentacaoItemMovimentacaoSaida : Filtro
    {
        public FiltroMovimentacaoItemMovimentacaoSaida()
        {
            // The view model is created once per Filtro instance and kept until ViewModel is
            // reassigned.
            this.ViewModel = new BuscaFiltroEntityMovimentacaoItemMovimentacaoItemSaidaViewModel();
        }

        public override string Descricao => "Movimentação de saída";
    }

    public class FiltroMovimentacaoObjetoMovimentacaoSaida : Filtro
    {
        public FiltroMovimentacaoObjetoMovimentacaoSaida()
        {
            this.ViewModel = new BuscaFiltroEntityMovimentacaoObjetoMovimentacaoObjetoSaidaViewModel();
        }

        public override string Descricao => "Movimentação de saída";
    }

    public class FiltroMovimentacaoVolumeMovimentacaoSaida : Filtro
    {
        public FiltroMovimentacaoVolumeMovimentacaoSaida()
        {
            this.ViewModel = new BuscaFiltroEntityMovimentacaoVolumeMovimentacaoVolumeSaidaViewModel();
        }

        public override string Descricao => "Movimentação de saída";
    }

    public class FiltroProdutoMovimentacaoSaida : Filtro
    {
        public FiltroProdutoMovimentacaoSaida()
        {
            // The same view model type serves both the entrada and saída product filters. Only the
            // list view name passed in differs: "MovimentacaoSaidaListaView" here and
            // "MovimentacaoEntradaListaView" in FiltroProdutoMovimentacaoEntrada.
            this.ViewModel = new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMovimentacaoViewModel("MovimentacaoSaidaListaView");
        }

        public override string Descricao => "Movimentação de saída";
    }

    public class FiltroProdutoOrdemProducao : Filtro
    {
        public FiltroProdutoOrdemProducao()
        {
            // The product-oriented options (ordem de produção, subgrupo, marca, produto, promoção
            // and the two product movement filters) build view models whose names start with
            // BuscaFiltroQuantidadeDisponivelTabelaPreco. The person, place and other movement
            // options build BuscaFiltroEntity ones.
            this.ViewModel = new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityOrdemProducaoViewModel();
        }

        public override string Descricao => "Ordem de produção";
    }

    public class FiltroSubGrupo : Filtro
    {
        public FiltroSubGrupo()
        {
            this.ViewModel = new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntitySubGrupoViewModel();
        }

        public override string Descricao => "Subgrupo";
    }

    public class FiltroMarca : Filtro
    {
        public FiltroMarca()
        {
            this.ViewModel = new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMarcaViewModel();
        }

        public override string Descricao => "Marca";
    }

    public class FiltroMunicipio : Filtro
    {
        public FiltroMunicipio()
        {
            this.ViewModel = new BuscaFiltroEntityMunicipioViewModel();
        }

        public override string Descricao => "Município";
    }

    public class FiltroPessoa : Filtro
    {
        public FiltroPessoa()
        {
            this.ViewModel = new BuscaFiltroEntityPessoaViewModel();
        }

        public override string Descricao => "Pessoa";
    }

    public class FiltroPessoaMovimentacaoEntrada : Filtro
    {
        public FiltroPessoaMovimentacaoEntrada()
        {
            // Person search over entry movements; FiltroPessoaMovimentacaoSaida below builds the
            // saída counterpart.
            this.ViewModel = new BuscaFiltroEntityPessoaMovimentacaoEntradaViewModel();
        }

        public override string Descricao => "Movimentação de entrada";
    }

    public class FiltroPessoaMovimentacaoSaida : Filtro
    {
        public FiltroPessoaMovimentacaoSaida()
        {
            this.ViewModel = new BuscaFiltroEntityPessoaMovimentacaoSaidaViewModel();
        }

        public override string Descricao => "Movimentação de saída";
    }

    public class FiltroProduto : Filtro
    {
        public FiltroProduto()
        {
            this.ViewModel = new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityProdutoViewModel();
        }

        public override string Descricao => "Produto";
    }

    public class FiltroProdutoMovimentacaoEntrada : Filtro
    {
        public FiltroProdutoMovimentacaoEntrada()
        {
            // Entry counterpart of FiltroProdutoMovimentacaoSaida, differing only in the view name
            // and Descricao.
            this.ViewModel = new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMovimentacaoViewModel("MovimentacaoEntradaListaView");
        }

        public override string Descricao => "Movimentação de entrada";
    }

    public class FiltroPromocao : Filtro
    {
        public FiltroPromocao()
        {
            this.ViewModel = new BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityPromocaoViewModel();
        }

        public override string Descricao => "Promoção";
    }

    public class FiltroUf : Filtro
    {
        public FiltroUf()
        {
            this.ViewModel = new BuscaFiltroEntityUfViewModel();
        }

        public override string Descricao => "UF";
    }
}
