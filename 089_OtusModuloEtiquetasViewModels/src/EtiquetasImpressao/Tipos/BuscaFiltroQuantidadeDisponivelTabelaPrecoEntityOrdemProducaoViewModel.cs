/*
 * Builds the label print list from a production order. The selection command stores the chosen
 * OrdemProducaoDto and sets DescricaoReferencia from it. It then fetches the company record of the
 * produced product through IProdutoServicoModuleService and replaces DadosTemporarios with the
 * entries built from that single product. Label counts scale with stock when
 * UtilizarQuantidadeDisponivel is on. The stored order supplies the completion date and the stock
 * used to create the entries, so it must be set before any entries are built.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityOrdemProducaoViewModel : BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityViewModel<ProdutoServicoEmpresaDto>
    {
        #region constructor

        /// <summary>
        /// Fixes the list view name passed to the base class, so this view model is always tied to
        /// the production order list.
        /// </summary>
        public BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityOrdemProducaoViewModel()
            : base("OrdemProducaoListaView")
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Sets each listed DadoProduto's count to stock times NumeroEtiquetasPorItem when the flag
        /// is on, or to NumeroEtiquetasPorItem alone when it is off. For stock 5 and 2 per item,
        /// that is 10 or 2.
        /// </summary>
        protected override void PreencherNumeroEtiquetasPorItem()
        {
            foreach (DadoProduto dado in DadosTemporarios.Itens.OfType<DadoProduto>())
            {
                dado.SetarQuantidadeEtiquetas(this.UtilizarQuantidadeDisponivel ? (int)dado.QuantidadeEstoque * NumeroEtiquetasPorItem : NumeroEtiquetasPorItem);
            }
        }

        public override bool UtilizarQuantidadeDisponivel
        {
            get { return this.GetProperty(() => UtilizarQuantidadeDisponivel); }
            // The recompute runs as the SetProperty callback, so toggling the flag changes counts
            // already in the list.
            set { this.SetProperty(() => UtilizarQuantidadeDisponivel, value, PreencherNumeroEtiquetasPorItem); }
        }

        /// <summary>
        /// Here the service result is a single ProdutoServicoEmpresaDto rather than a list, because
        /// only the produced product is loaded.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ISelecaoCommandParameter SelecaoCommand()
        {
            return new MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.SelecaoCommandParameter<OrdemProducaoDto, IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(
                                                                                                                        View,
                                                                                                                        dto =>
                                                                                                                        {
                                                                                                                            // Stored first because ObterDadoProduto later reads
                                                                                                                            // its stages and produced product when the result
                                                                                                                            // arrives.
                                                                                                                            OrdemProducaoDto = dto;

                                                                                                                            DescricaoReferencia = dto.ToText;

                                                                                                                            return service => service.ObterProdutoServicoEmpresaPorIdentificador(dto.ProdutoProduzidoReferencia);
                                                                                                                        },
                                                                                                                        resultado =>
                                                                                                                        {
                                                                                                                            // Clearing before adding makes each selection
                                                                                                                            // replace the previous order's entries instead of
                                                                                                                            // appending to them.
                                                                                                                            this.DadosTemporarios.Limpar();

                                                                                                                            this.DadosTemporarios.Adicionar(ObterDadoProduto(resultado, NumeroEtiquetasPorItem));
                                                                                                                        },
                                                                                                                        true);
        }

        public OrdemProducaoDto OrdemProducaoDto
        {
            get { return this.GetProperty(() => OrdemProducaoDto); }
            // This setter triggers nothing, so DescricaoReferencia is set separately in the
            // selection delegate.
            set { this.SetProperty(() => OrdemProducaoDto, value); }
        }
        /// <summary>
        /// Takes barcodes from the product record itself and creates the entries from the order's
        /// ProdutoProduzido.EstoqueSaida. The completion date is the latest stage DataHoraFim only
        /// when every stage is concluded, otherwise DateTime.MinValue. For example, stages ending
        /// at 10:00 and 14:00, both concluded, give 14:00, and if either is open the date is
        /// MinValue. PrecoVendaVigente feeds both the current and the promotional price.
        /// </summary>
        private IEnumerable<DadoProduto> ObterDadoProduto(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, long etiquetasPorItem)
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
                   .SetarCodigoBarras(produtoServicoEmpresaDto.ProdutoServico.Produto.CodigoBarras)
                   .SetarCodigoBarrasTributavel(produtoServicoEmpresaDto.ProdutoServico.Produto.CodigoBarrasTributavel)
                   .SetarBaseCalculoPrecoReferencia(produtoServicoEmpresaDto.ProdutoEmpresa.ReferenciaPrecoEtiqueta.BaseCalculo)
                   .SetarDescricaoPrecoReferencia(produtoServicoEmpresaDto.ProdutoEmpresa.ReferenciaPrecoEtiqueta.ToText)
                   .SetarEtiquetasPorItem(etiquetasPorItem)
                   .SetarPrecoCusto(produtoServicoEmpresaDto.Preco.Custo.Valor)
                   .SetarPrecoVendaVigente(produtoServicoEmpresaDto.Preco.PrecoVendaVigente)
                   .SetarLocalizacao(produtoServicoEmpresaDto.ProdutoEmpresa.Localizacao?.Descricao)
                   .SetarDataUltimaCompra(produtoServicoEmpresaDto.ProdutoEmpresa.DataUltimaCompra)
                   .SetarDataConclusaoOrdemProducao(OrdemProducaoDto.Etapas.All(x => x.Concluida) ? OrdemProducaoDto.Etapas.Max(x => x.DataHoraFim) : DateTime.MinValue)
                   .SetarIdTabelaPreco(this.TabelaPreco?.Id ?? string.Empty)
                   .SetarTabelasPreco(produtoServicoEmpresaDto.Preco.ItensTabelaPreco.ToDictionary(item => item.TabelaPrecoReferencia, item => item.Preco))
                   .SetarCondicaoEspecial(produtoServicoEmpresaDto.CondicaoEspecial.PrecoDiferenciadoToText)
                   .SetarCondicaoEspecialN(produtoServicoEmpresaDto.CondicaoEspecial.Quantidade)
                   .SetarCondicaoEspecialX(produtoServicoEmpresaDto.CondicaoEspecial.PrecoToText)
                   .SetarLink(produtoServicoEmpresaDto.ProdutoServico.Link)
                   .SetarPrecoVendaCadastro(produtoServicoEmpresaDto.Preco.Venda.Valor)
                   .SetarPrecoVendaPromocional(produtoServicoEmpresaDto.Preco.PrecoVendaVigente)
                   .SetarIsPesavel(produtoServicoEmpresaDto.ProdutoServico.Produto.Pesavel)
                   .SetarProdutoServicoEmpresaReferencia(produtoServicoEmpresaDto.Id)
                   .SetarTara(produtoServicoEmpresaDto.ProdutoEmpresa.Tara)
                   .Criar(OrdemProducaoDto.ProdutoProduzido.EstoqueSaida);
        }
        #endregion

        #region Limpar
        /// <summary>
        /// Clears the flag through its setter after the base reset, so the label counts are
        /// recomputed too.
        /// </summary>
        public override void Limpar()
        {
            base.Limpar();
            UtilizarQuantidadeDisponivel = default(bool);
        }
        #endregion
    }
}
