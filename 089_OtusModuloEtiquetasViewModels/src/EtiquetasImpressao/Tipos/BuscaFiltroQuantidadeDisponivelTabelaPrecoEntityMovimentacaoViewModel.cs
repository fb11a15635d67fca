/*
 * Builds the label print list from a stock movement. A selected or supplied MovimentacaoDto is
 * stored, the company product records for its items are fetched through ICompraModuleService, and
 * the sale price history for the distinct products is fetched in a second call. Each movement item
 * is then turned into DadoProduto entries in DadosTemporarios. MovimentacaoDto is shared state
 * read by the fill step, so it must be set first, which both SelecaoCommand and SetarMovimentacao
 * do.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    /// <summary>
    /// Descreve as propriedades necessarias para o pull do metodo referente 
    /// ao ModuleService de acordo com a tabela de preco
    /// </summary>
    public class BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMovimentacaoViewModel : BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityViewModel<ProdutoServicoEmpresaDto>
    {
        #region constructor

        public BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMovimentacaoViewModel(string listaView)
         : base(listaView)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Recomputes the label count of each DadoProduto already listed. With the flag on, the
        /// count is stock times NumeroEtiquetasPorItem, so stock 4 and 3 per item gives 12; with it
        /// off, every entry gets 3. Entries of other types are skipped by OfType.
        /// </summary>
        protected override void PreencherNumeroEtiquetasPorItem()
        {
            foreach (DadoProduto dado in DadosTemporarios.Itens.OfType<DadoProduto>())
            {
                // The stock is cast to int before the multiplication, so any fractional part is
                // dropped first.
                dado.SetarQuantidadeEtiquetas(this.UtilizarQuantidadeDisponivel ? (int)dado.QuantidadeEstoque * NumeroEtiquetasPorItem : NumeroEtiquetasPorItem);
            }
        }

        public override bool UtilizarQuantidadeDisponivel
        {
            get { return this.GetProperty(() => UtilizarQuantidadeDisponivel); }
            // Passing PreencherNumeroEtiquetasPorItem as the SetProperty callback is what makes
            // toggling the flag recompute counts already in the list.
            set { this.SetProperty(() => UtilizarQuantidadeDisponivel, value, PreencherNumeroEtiquetasPorItem); }
        }

        /// <summary>
        /// The first delegate receives the chosen MovimentacaoDto, stores it and returns the call
        /// that loads its products. PreencherDadosMovimentacaoRetornada then receives that call's
        /// result.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ISelecaoCommandParameter SelecaoCommand()
        {
            return new MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.SelecaoCommandParameter<
                                                                                                                MovimentacaoDto, ICompraModuleService,
                                                                                                                IEnumerable<ProdutoServicoEmpresaDto>
                                                                                                            >(View,
                                                                                                                        dto =>
                                                                                                                        {
                                                                                                                            // Stored before the service delegate is returned
                                                                                                                            // because the fill step later reads
                                                                                                                            // MovimentacaoDto.Itens; the setter also updates
                                                                                                                            // DescricaoReferencia.
                                                                                                                            MovimentacaoDto = dto;

                                                                                                                            return service => service.ObterProdutoServicoEmpresaMovimentacao(MovimentacaoDto);
                                                                                                                        },
                                                                                                                        PreencherDadosMovimentacaoRetornada,
                                                                                                                        true);
        }

        /// <summary>
        /// Clears the current list, then asks for the sale price history of the movement's products
        /// and merges both results item by item.
        /// </summary>
        private void PreencherDadosMovimentacaoRetornada(IEnumerable<ProdutoServicoEmpresaDto> resultado)
        {
            this.DadosTemporarios.Limpar();

            // Distinct keeps one reference per product even when several items share it, so the
            // history request has no repeats.
            var produtoServicoEmpresaReferencias = MovimentacaoDto.Itens.Select(x => x.ProdutoServicoEmpresaReferencia).Distinct();

            var itensPrecoVenda = DadosSistema.GetService().Canal<ICompraModuleService, IEnumerable<ItemPrecoVendaDto>>(service => service.ObterPrecoVendaHistorico(produtoServicoEmpresaReferencias));

            AdicionarItensTemporarios(MovimentacaoDto.Itens, resultado, itensPrecoVenda);
        }

        public MovimentacaoDto MovimentacaoDto
        {
            get { return this.GetProperty(() => MovimentacaoDto); }
            // Assigning a movement also sets DescricaoReferencia to its Pessoa's name, so any
            // assigned value needs a Pessoa.
            set { this.SetProperty(() => MovimentacaoDto, value, () => DescricaoReferencia = value.Pessoa.Nome); }
        }

        /// <summary>
        /// Runs the same store, fetch and fill steps as the selection command, without the
        /// selection UI.
        /// </summary>
        public void SetarMovimentacao(MovimentacaoDto movimentacaoDto)
        {
            MovimentacaoDto = movimentacaoDto;

            var produtosServicoEmpresa = DadosSistema.GetService().Canal<ICompraModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(x => x.ObterProdutoServicoEmpresaMovimentacao(MovimentacaoDto));

            PreencherDadosMovimentacaoRetornada(produtosServicoEmpresa);
        }

        /// <summary>
        /// Adds entries per movement item in movement order, so a product on two items yields two
        /// sets of entries. The product record is matched by ProdutoServico.Id and the history by
        /// ProdutoServicoEmpresaReferencia, each taking the first match.
        /// </summary>
        private void AdicionarItensTemporarios(IEnumerable<ItemDto> lista, IEnumerable<ProdutoServicoEmpresaDto> produtosServicoEmpresa,
            IEnumerable<ItemPrecoVendaDto> itensPrecoVenda)
        {
            foreach (var item in lista)
            {
                var produtoServicoEmpresaDto = produtosServicoEmpresa.FirstOrDefault(x => x.ProdutoServico.Id == item.ProdutoServico.Id);

                var itemPrecoVenda = itensPrecoVenda.FirstOrDefault(x => x.ProdutoServicoEmpresaReferencia == item.ProdutoServicoEmpresaReferencia);

                this.DadosTemporarios.Adicionar(ObterDadoProduto(item, produtoServicoEmpresaDto, this.NumeroEtiquetasPorItem, itemPrecoVenda));
            }
        }

        /// <summary>
        /// Barcodes come from the movement item, and all other product fields come from the fetched
        /// record. PrecoVendaVigente feeds both the current and the promotional price, and the
        /// price table id falls back to an empty string when no TabelaPreco is set. ToDictionary
        /// throws if two price table entries share a TabelaPrecoReferencia, and Criar builds the
        /// entries from the item's Estoque.
        /// </summary>
        public IEnumerable<DadoProduto> ObterDadoProduto(ItemDto itemDto, ProdutoServicoEmpresaDto produtoServicoEmpresaDto, long etiquetasPorItem, ItemPrecoVendaDto itemPrecoVenda)
        {
            return new DadoProdutoFactory()
                   .SetarCodigoInterno(produtoServicoEmpresaDto.ProdutoServico.CodigoInterno)
                   .SetarDescricao(produtoServicoEmpresaDto.ProdutoServico.Descricao)
                   .SetarSiglaUnidadeMedida(produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.Sigla)
                   .SetarCaracteristica(produtoServicoEmpresaDto.ProdutoServico.Caracteristica)
                   .SetarMarca(produtoServicoEmpresaDto.ProdutoServico.Produto.Marca.Descricao)
                   .SetarObservacao(produtoServicoEmpresaDto.ProdutoServico.Observacao)
                   .SetarPesoLiquido(produtoServicoEmpresaDto.ProdutoServico.Produto.PesoLiquido)
                   .SetarPesoBruto(produtoServicoEmpresaDto.ProdutoServico.Produto.PesoBruto)
                   .SetarCodigoBarras(itemDto.ProdutoServico.Produto.CodigoBarras)
                   .SetarCodigoBarrasTributavel(itemDto.ProdutoServico.Produto.CodigoBarrasTributavel)
                   .SetarBaseCalculoPrecoReferencia(produtoServicoEmpresaDto.ProdutoEmpresa.ReferenciaPrecoEtiqueta.BaseCalculo)
                   .SetarDescricaoPrecoReferencia(produtoServicoEmpresaDto.ProdutoEmpresa.ReferenciaPrecoEtiqueta.ToText)
                   .SetarEtiquetasPorItem(etiquetasPorItem)
                   .SetarPrecoCusto(produtoServicoEmpresaDto.Preco.Custo.Valor)
                   .SetarPrecoVendaVigente(produtoServicoEmpresaDto.Preco.PrecoVendaVigente)
                   .SetarLocalizacao(produtoServicoEmpresaDto.ProdutoEmpresa.Localizacao?.Descricao)
                   .SetarDataUltimaCompra(produtoServicoEmpresaDto.ProdutoEmpresa.DataUltimaCompra)
                   .SetarIdTabelaPreco(this.TabelaPreco?.Id ?? string.Empty)
                   .SetarTabelasPreco(produtoServicoEmpresaDto.Preco.ItensTabelaPreco.ToDictionary(item => item.TabelaPrecoReferencia, item => item.Preco))
                   .SetarCondicaoEspecial(produtoServicoEmpresaDto.CondicaoEspecial.PrecoDiferenciadoToText)
                   .SetarLink(produtoServicoEmpresaDto.ProdutoServico.Link)
                   .SetarDataUltimaAlteracaoPrecoVenda(itemPrecoVenda.Data)
                   .SetarCondicaoEspecialN(produtoServicoEmpresaDto.CondicaoEspecial.Quantidade)
                   .SetarCondicaoEspecialX(produtoServicoEmpresaDto.CondicaoEspecial.PrecoToText)
                   .SetarPrecoVendaCadastro(produtoServicoEmpresaDto.Preco.Venda.Valor)
                   .SetarPrecoVendaPromocional(produtoServicoEmpresaDto.Preco.PrecoVendaVigente)
                   .SetarIsPesavel(produtoServicoEmpresaDto.ProdutoServico.Produto.Pesavel)
                   .SetarProdutoServicoEmpresaReferencia(produtoServicoEmpresaDto.Id)
                   .SetarTara(produtoServicoEmpresaDto.ProdutoEmpresa.Tara)
                   .Criar(itemDto.Estoque);
        }
        #endregion

        #region Limpar
        /// <summary>
        /// Turns the flag off through its setter after the base reset, so the label counts are
        /// recomputed as well.
        /// </summary>
        public override void Limpar()
        {
            base.Limpar();
            UtilizarQuantidadeDisponivel = default(bool);
        }
        #endregion

    }
}
