/*
 * Base view model for label-search filters over products that also lets the user pick a price
 * table. Chosen products become DadoProduto entries in DadosTemporarios. AdicionarItensTemporarios
 * fetches the sale-price history for the whole list in one service call, then builds each entry
 * through ObterDadoProduto and stamps it with the current table's Id. Picking a different table
 * later re-stamps the DadoProduto entries already in the list. Removing the table swaps in a
 * TabelaPrecoDtoNull, which those entries ignore. Limpar drops the table before the base clears
 * the list.
 */
namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    using System.Linq;
    using System.Linq.Expressions;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Modulo.Etiquetas.ViewModels.Tipos;

    public abstract class BuscaFiltroQuantidadeDisponivelTabelaPrecoViewModelBase : BuscaFiltroViewModelBase
    {
        protected BuscaFiltroQuantidadeDisponivelTabelaPrecoViewModelBase(string view) : base(view) =>
            this.RemoverTabelaPrecoCommand = new DelegateCommand(this.RemoverTabelaPreco);

        /// <summary>
        /// A new parameter is built on every read. Its callback assigns the picked table to
        /// TabelaPreco, which in turn runs OnAlterouTabelaPreco.
        /// </summary>
        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter =>
            new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", tabelaPreco => this.TabelaPreco = tabelaPreco, true);

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => this.TabelaPreco); }
            // DevExpress SetProperty calls OnAlterouTabelaPreco only when the stored value
            // actually changes, so assigning the same table again re-stamps nothing.
            set { SetProperty(() => this.TabelaPreco, value, this.OnAlterouTabelaPreco); }
        }

        public virtual void OnAlterouTabelaPreco()
        {
            // Removing the table stores a TabelaPrecoDtoNull, and the method returns here, so
            // entries already in the list keep the table Id they last received.
            if (HelperObject.Is<TabelaPrecoDtoNull>(this.TabelaPreco))
                return;

            // Only DadoProduto entries carry a table Id, so any other IDado in the list is
            // skipped. A plain null TabelaPreco stamps string.Empty.
            foreach (var itemDado in this.DadosTemporarios.Itens.OfType<DadoProduto>())
                itemDado.SetarIdTabelaPreco(this.TabelaPreco?.Id ?? string.Empty);
        }

        private void RemoverTabelaPreco() =>
            this.TabelaPreco = new TabelaPrecoDtoNull();

        /// <summary>
        /// Changing this flag triggers no callback and does not touch the list, unlike the base
        /// without a price table, which refills the label counts.
        /// </summary>
        public virtual bool UtilizarQuantidadeDisponivel
        {
            get { return GetProperty(() => this.UtilizarQuantidadeDisponivel); }
            set { SetProperty(() => this.UtilizarQuantidadeDisponivel, value); }
        }

        public void AdicionarItensTemporarios(System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto> lista)
        {
            // The Ids of every product in lista go out in one ObterPrecoVendaHistorico call on
            // ICompraModuleService through Canal, and the loop below matches the results locally.
            var precoVendaHistorico = Infraestrutura.Models.DadosSistema.GetService()
                                                                        .Canal<MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo.ICompraModuleService, System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ItemPrecoVendaDto>>(service => service.ObterPrecoVendaHistorico(lista.Select(y => y.Id)));

            foreach (var produtoServicoEmpresa in lista)
            {
                // Pairs the product with the first history entry whose
                // ProdutoServicoEmpresaReferencia equals its Id; later entries for the same Id are
                // ignored.
                var itemPrecoVenda = precoVendaHistorico.FirstOrDefault(x => x.ProdutoServicoEmpresaReferencia == produtoServicoEmpresa.Id);
                // Entries are built with the NumeroEtiquetasPorItem in force at this moment. A
                // later change reaches them through the base PropertyChanged handler.
                this.DadosTemporarios.Adicionar(this.ObterDadoProduto(produtoServicoEmpresa, this.NumeroEtiquetasPorItem, itemPrecoVenda));
            }
        }

        public ICommand RemoverTabelaPrecoCommand { get; set; }

        public override void Limpar()
        {
            // Swapping in the null object first makes OnAlterouTabelaPreco return without touching
            // the items. base.Limpar then discards them, along with the reference text, and sets
            // the label count back to 1.
            this.RemoverTabelaPreco();
            base.Limpar();
        }

        /// <summary>
        /// Copies product, company-product and price fields into a DadoProdutoFactory builder, then
        /// lets Criar, given the stock, produce the entries. The table Id is read from TabelaPreco
        /// at build time, so products added after a table is picked are already stamped.
        /// ItensTabelaPreco becomes a dictionary keyed by TabelaPrecoReferencia, and two items with
        /// the same key make ToDictionary throw ArgumentException. Only Localizacao is
        /// null-guarded; the other navigation properties are dereferenced directly.
        /// </summary>
        public System.Collections.Generic.IEnumerable<DadoProduto> ObterDadoProduto(MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto produtoServicoEmpresa,
                                                                                    long etiquetasPorItem, MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ItemPrecoVendaDto itemPrecoVenda) =>
            new DadoProdutoFactory().SetarCodigoInterno(produtoServicoEmpresa.ProdutoServico.CodigoInterno)
                                    .SetarDescricao(produtoServicoEmpresa.ProdutoServico.Descricao)
                                    .SetarSiglaUnidadeMedida(produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla)
                                    .SetarCaracteristica(produtoServicoEmpresa.ProdutoServico.Caracteristica)
                                    .SetarMarca(produtoServicoEmpresa.ProdutoServico.Produto.Marca.Descricao)
                                    .SetarObservacao(produtoServicoEmpresa.ProdutoServico.Observacao)
                                    .SetarPesoLiquido(produtoServicoEmpresa.ProdutoServico.Produto.PesoLiquido)
                                    .SetarPesoBruto(produtoServicoEmpresa.ProdutoServico.Produto.PesoBruto)
                                    .SetarCodigoBarras(produtoServicoEmpresa.ProdutoServico.Produto.CodigoBarras)
                                    .SetarCodigoBarrasTributavel(produtoServicoEmpresa.ProdutoServico.Produto.CodigoBarrasTributavel)
                                    .SetarBaseCalculoPrecoReferencia(produtoServicoEmpresa.ProdutoEmpresa.ReferenciaPrecoEtiqueta.BaseCalculo)
                                    .SetarDescricaoPrecoReferencia(produtoServicoEmpresa.ProdutoEmpresa.ReferenciaPrecoEtiqueta.ToText)
                                    .SetarEtiquetasPorItem(etiquetasPorItem)
                                    .SetarPrecoCusto(produtoServicoEmpresa.Preco.Custo.Valor)
                                    .SetarPrecoVendaVigente(produtoServicoEmpresa.Preco.PrecoVendaVigente)
                                    .SetarLocalizacao(produtoServicoEmpresa.ProdutoEmpresa.Localizacao?.Descricao)
                                    .SetarDataUltimaCompra(produtoServicoEmpresa.ProdutoEmpresa.DataUltimaCompra)
                                    .SetarIdTabelaPreco(this.TabelaPreco?.Id ?? string.Empty)
                                    .SetarTabelasPreco(produtoServicoEmpresa.Preco.ItensTabelaPreco.ToDictionary(item => item.TabelaPrecoReferencia, item => item.Preco))
                                    .SetarCondicaoEspecial(produtoServicoEmpresa.CondicaoEspecial.PrecoDiferenciadoToText)
                                    .SetarCondicaoEspecialN(produtoServicoEmpresa.CondicaoEspecial.Quantidade)
                                    .SetarCondicaoEspecialX(produtoServicoEmpresa.CondicaoEspecial.PrecoToText)
                                    .SetarLink(produtoServicoEmpresa.ProdutoServico.Link)
                                    .SetarDataUltimaAlteracaoPrecoVenda(itemPrecoVenda.Data)
                                    .SetarPrecoVendaCadastro(produtoServicoEmpresa.Preco.Venda.Valor)
                                    .SetarPrecoVendaPromocional(produtoServicoEmpresa.Preco.PrecoVendaVigente)
                                    .SetarIsPesavel(produtoServicoEmpresa.ProdutoServico.Produto.Pesavel)
                                    .SetarProdutoServicoEmpresaReferencia(produtoServicoEmpresa.Id)
                                    .SetarTara(produtoServicoEmpresa.ProdutoEmpresa.Tara)
                                    .Criar(produtoServicoEmpresa.ProdutoEmpresa.Estoque);
    }
}
