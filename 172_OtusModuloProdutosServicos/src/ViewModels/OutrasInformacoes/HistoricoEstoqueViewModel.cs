/*
 * Shows the stock movement history of one lot, grade or serial entry of a product between
 * DataInicial and DataFinal. ProjectedAsViewModel builds the selectable entries from the product's
 * stock through EstoqueReferenciaLista and fills Lista with them. PesquisarItemCommand narrows
 * Lista by text. Pesquisar asks the product service for the history of the selected entry's Id and
 * stores the result in Itens. PosicionarNoItem combines these steps so that another screen can
 * jump straight to one entry's history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    #region HistoricoEstoqueViewModel

    public class HistoricoEstoqueViewModel : PesquisaViewModel<HistoricoEstoqueMovimentacaoDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        #region Construtor        

        public HistoricoEstoqueViewModel(ProdutoServicoEmpresaDto dto, IWService service) : base(dto, service)
        {
            PesquisarItemCommand = new DelegateCommand(PesquisarItem);
        }

        #endregion        

        #region PesquisarItem

        /// <summary>
        /// The filter works on ItensLista, the full set, not on the current Lista, so widening the
        /// text brings back entries that were hidden before. The match ignores case and looks for a
        /// substring: "azul" matches "L1 Azul". A null or empty InformacaoPesquisa matches every
        /// entry. FocoLista is flipped so that it changes on every search.
        /// </summary>
        private void PesquisarItem()
        {            
            Lista.Limpar();
            var itensLista = ItensLista.Where(x => x.Descricao.ToLower().Contains(InformacaoPesquisa?.ToLower() ?? string.Empty)).ToListEmptyWhenNull();
            Lista.Adicionar(itensLista);            
            Lista.PosicionarNoPrimeiro();
            FocoLista = !FocoLista;
        }

        #endregion

        #region Propriedades

        public bool FocoLista
        {
            get { return GetProperty(() => FocoLista); }
            set { SetProperty(() => FocoLista, value); }
        }

        public Lista<EstoqueReferencia> Lista
        {
            get { return GetProperty(() => Lista); }
            set { SetProperty(() => Lista, value); }
        }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        #endregion

        #region PodePesquisar

        protected override bool PodePesquisar()
        {
            // The search is enabled only when an entry is selected, since Pesquisar reads the
            // selected entry's Id.
            return base.PodePesquisar() && Lista.Valid && Lista.PossuiItemSelecionado;
        }

        #endregion

        #region Pesquisar

        /// <summary>
        /// The history comes from IProdutoServicoModuleService through the service channel, using
        /// the selected Id and the current date range.
        /// </summary>
        protected override void Pesquisar()
        {            
            Itens = Service.Canal<IProdutoServicoModuleService, IEnumerable<HistoricoEstoqueMovimentacaoDto>>(service => 
                service.ObterHistoricosEstoqueMovimentacao(Lista.ItemSelecionado.Id, DataInicial, DataFinal));
        }

        #endregion        

        #region Propriedades

        public IEnumerable<EstoqueReferencia> ItensLista { get; protected set; }

        /// <summary>
        /// The base projection runs first, and then Lista is rebuilt from the product's stock, with
        /// the first entry selected.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            ItensLista = EstoqueReferenciaLista.Criar(Model.ProdutoEmpresa.Estoque);
            Lista = new Lista<EstoqueReferencia>();
            Lista.Adicionar(ItensLista);
            Lista.PosicionarNoPrimeiro();
        }

        public string Titulo => "Histórico do Estoque";

        public string SubTitulo => "Histórico lote, grade ou serial";

        public string TagProperty => "HistoricoEstoqueGridControl";

        #endregion

        #region IViewModelImprimir
        
        /// <summary>
        /// Reads the selected entry, so it relies on the same selection that PodePesquisar
        /// requires.
        /// </summary>
        public string TituloRelatorio => $"Histórico {Lista.ItemSelecionado.Descricao} - Produto: {Model.ToText}";

        public string SubTituloRelatorio => $"Data inicial: {DataInicial:dd/MM/yyyy}  -  Data final: {DataFinal:dd/MM/yyyy}";

        public bool Retrato => false;

        #endregion                

        #region Commands

        public ICommand PesquisarItemCommand { get; set; }

        #endregion   
        
        #region PosicionarNoItem

        /// <summary>
        /// The filter is cleared and the list refilled before positioning, so an entry hidden by an
        /// earlier filter can still be found by its Id. Pesquisar then loads the history of that
        /// entry.
        /// </summary>
        public void PosicionarNoItem(string idItemEstoque)
        {
            InformacaoPesquisa = string.Empty;
            PesquisarItem();
            Lista.Posicionar(x=>x.Id.Equals(idItemEstoque));
            Pesquisar();
        }

        #endregion
    }

    #endregion
}
