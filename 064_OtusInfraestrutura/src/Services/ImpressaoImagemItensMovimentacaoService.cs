/*
 * Builds report pages showing the product or service image of each item in a movement. When the
 * setting is on, all item images are fetched in one service call and decompressed into the items'
 * product or service objects, overwriting the Imagem there. If any item then has a non-empty image
 * and the user confirms, one report entry is built per distinct item. Otherwise `new
 * PageList(null)` is returned.
 */
using DevExpress.XtraPrinting;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.ImagensItens;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Otus.Infraestrutura.Services
{
    public class ImpressaoImagemItensMovimentacaoService : IImpressaoImagemItensMovimentacaoService
    {
        #region IImpressaoImagemItensMovimentacaoService Members

        public PageList RetornarPaginas(MovimentacaoDto movimentacao)
        {
            if (!DadosSistema.ConfiguracaoDto.Saida.SolicitarImpressaoImagensItensMovimentacao.Valor)
            {
                return new PageList(null);
            }

            // A single call passes the ids of all items, instead of one call per item.
            var todasImagens = DadosSistema.GetService()
                .Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoImagemDto>>
                    (service => service.ObterImagens(movimentacao.Itens.Select(x => x.ProdutoServico.Id)));

            foreach (var item in movimentacao.Itens)
            {
                // Matching compares the returned reference string to the item's id converted to
                // text. For example, id 42 matches reference "42". An item with no match keeps its
                // current image.
                var imagemComprimida = todasImagens
                    .FirstOrDefault(x => x.ProdutoServicoReferencia.Equals(item.ProdutoServico.Id.ToString()))?.Imagem;

                if (imagemComprimida.IsNotNull())
                {
                    // The decompressed image goes into the Servico or the Produto depending on
                    // IsServico, and the report later reads it from that same place.
                    if (item.ProdutoServico.IsServico)
                    {
                        item.ProdutoServico.Servico.Imagem =
                            HelperImage.Decompress(imagemComprimida);
                    }
                    else
                    {
                        item.ProdutoServico.Produto.Imagem =
                            HelperImage.Decompress(imagemComprimida);
                    }
                }
            }

            // The prompt is shown only when at least one item carries a non-empty product image or
            // a non-null, non-empty service image.
            if (movimentacao.Itens.Any(x => x.ProdutoServico.Produto.Imagem.Length != 0
                                           || (x.ProdutoServico.Servico.Imagem?.Length ?? 0) != 0))
            {
                if (DialogoFactory.MostrarDialogoSimNao("Gerar anexo com imagens dos itens?",
                        false, HorizontalAlignment: HorizontalAlignment.Center) == MessageBoxResult.Yes)
                {
                    return ImagemItem.Criar()
                        .ComDadosImagensItens(ObterDadosImagensItensReport(movimentacao))
                        .Build()
                        .Pages;
                }
            }

            return new PageList(null);
        }

        #endregion

        #region Private Methods

        private IEnumerable<DadosImagensItensReport> ObterDadosImagensItensReport(MovimentacaoDto movimentacao)
        {
            // Items with the same ProdutoServicoEmpresaReferencia give a single entry, so a
            // product repeated across lines appears once. The filter repeats the check made before
            // the prompt.
            return movimentacao.Itens.DistinctBy(x => x.ProdutoServicoEmpresaReferencia)
                .Where(x => x.ProdutoServico.Produto.Imagem.Length != 0
                       || (x.ProdutoServico.Servico.Imagem?.Length ?? 0) != 0)
                        .Select(item =>
                        {
                            var produtoServico = item.ProdutoServico;

                            return DadosImagensItensReport
                                .Criar()
                                .ComDescricao($"Código: {produtoServico.CodigoInterno} Descrição: {produtoServico.Descricao}")
                                .ComDadosMovimentacao($"Movimentação: {movimentacao.ToText}")
                                .ComImagem(produtoServico.IsServico ?
                                    (produtoServico.Servico.Imagem == null ? null : HelperImage.ToImage(produtoServico.Servico.Imagem)) :
                                    HelperImage.ToImage(produtoServico.Produto.Imagem));
                        });
        }

        #endregion
    }
}
