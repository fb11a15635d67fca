/*
 * Lets the user pick a promotion and turns each of its products into a temporary label item.
 * Selection goes through a customized command parameter that refreshes the chosen promotion with
 * its products. The promotion's description becomes the reference text. Its products are converted
 * by ObterDadoProduto using the current labels per item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Modulo.Etiquetas.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Behavior;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Modulo.Windows.ViewModels.Base;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Cadastros.Promocoes;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityPromocaoViewModel : BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityViewModel<PromocaoDto>
    {
        public BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityPromocaoViewModel() : base("PromocaoListaView") { }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoPersonalizadoCommandParameter<PromocaoDto>(View, (PromocaoDto dto) =>
            {
                DescricaoReferencia = dto.Descricao;
                DadosTemporarios.Limpar();
                // Replaces the previous contents, so each selection leaves only the chosen
                // promotion's products.
                AdicionarItensTemporarios(dto.ProdutosServicos);

            }, new ParametroAtualizarDtoSelecionadoComProdutoServico());
        }

        /// <summary>
        /// Each product takes NumeroEtiquetasPorItem as it is at selection time; changing it later
        /// does not touch items already added.
        /// </summary>
        private void AdicionarItensTemporarios(IEnumerable<ProdutoServicoEtiquetaDto> lista)
        {
            foreach (ProdutoServicoEtiquetaDto produtoServico in lista)
            {
                DadosTemporarios.Adicionar(ObterDadoProduto(produtoServico, NumeroEtiquetasPorItem));
            }
        }

        /// <summary>
        /// Copies the product's fields onto the DadoProduto builder and creates the items from the
        /// product's stock. PrecoVendaVigente is used both as the current price and as the
        /// promotional price, while the registered price comes from Preco.Venda.Valor. The price
        /// table Id falls back to an empty string when no TabelaPreco is chosen. The per-table
        /// prices are keyed by TabelaPrecoReferencia, and ToDictionary throws if two entries share
        /// a reference.
        /// </summary>
        public IEnumerable<DadoProduto> ObterDadoProduto(ProdutoServicoEtiquetaDto produtoServicoEtiqueta, long etiquetasPorItem)
        {
            return new DadoProdutoFactory()
                .SetarCodigoInterno(produtoServicoEtiqueta.CodigoInterno)
                .SetarDescricao(produtoServicoEtiqueta.Descricao)
                .SetarSiglaUnidadeMedida(produtoServicoEtiqueta.SiglaUnidadeMedida)
                .SetarCaracteristica(produtoServicoEtiqueta.Caracteristica)
                .SetarMarca(produtoServicoEtiqueta.Marca)
                .SetarObservacao(produtoServicoEtiqueta.Observacao)
                .SetarPesoLiquido(produtoServicoEtiqueta.PesoLiquido)
                .SetarPesoBruto(produtoServicoEtiqueta.PesoBruto)
                .SetarCodigoBarras(produtoServicoEtiqueta.CodigoBarras)
                .SetarCodigoBarrasTributavel(produtoServicoEtiqueta.CodigoBarrasTributavel)
                .SetarBaseCalculoPrecoReferencia(produtoServicoEtiqueta.ReferenciaPrecoEtiquetaBaseCalculo)
                .SetarDescricaoPrecoReferencia(produtoServicoEtiqueta.ReferenciaPrecoEtiquetaToText)
                .SetarEtiquetasPorItem(etiquetasPorItem)
                .SetarPrecoCusto(produtoServicoEtiqueta.PrecoCusto)
                .SetarPrecoVendaVigente(produtoServicoEtiqueta.PrecoVendaVigente)
                .SetarLocalizacao(produtoServicoEtiqueta.Localizacao)
                .SetarDataUltimaCompra(produtoServicoEtiqueta.DataUltimaCompra)
                .SetarIdTabelaPreco(TabelaPreco?.Id ?? string.Empty)
                .SetarTabelasPreco(produtoServicoEtiqueta.Preco.ItensTabelaPreco.ToDictionary(
                    item => item.TabelaPrecoReferencia, item => item.Preco))
                .SetarCondicaoEspecial(produtoServicoEtiqueta.CondicaoEspecial)
                .SetarLink(produtoServicoEtiqueta.Link)
                .SetarPrecoVendaCadastro(produtoServicoEtiqueta.Preco.Venda.Valor)
                .SetarPrecoVendaPromocional(produtoServicoEtiqueta.PrecoVendaVigente)
                .Criar(produtoServicoEtiqueta.Estoque);
        }
    }
}
