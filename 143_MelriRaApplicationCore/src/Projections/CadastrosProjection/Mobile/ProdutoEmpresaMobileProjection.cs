/*
 * Builds the mobile DTO for a company product or service, optionally with its image, and projects
 * whole sequences of them. The single-entity method first fills the fields common to every
 * IProdutoServicoEmpresa. It then fills the stock, barcode, printer and image fields seen through
 * ProdutoEmpresa, and then the company and active flag. The partly filled DTO goes through
 * ProjectedAsDto before it is returned. Any exception is logged with the entity Id and rethrown
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Domain.Core;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class ProdutoEmpresaMobileProjection
    {
        public static ProdutoEmpresaMobileDto ProjectedAsMobileDto(this ProdutoServicoEmpresa entity, bool projetarImagem)
        {
            try
            {
                var dto = new ProdutoEmpresaMobileDto();
                // A null entity returns a DTO with all properties at their defaults, skipping
                // every lookup below and the final ProjectedAsDto call.
                if (entity.IsNull()) return dto;

                // Fields here are read through the IProdutoServicoEmpresa view of the entity. The
                // ProdutoEmpresa block that follows can overwrite or add to them, so the order of
                // the two blocks matters.
                entity.ToDo<IProdutoServicoEmpresa>(produtoServicoEmpresa =>
                {
                    // The description is passed through accent and diacritic removal and
                    // non-printable character stripping, with null ending as an empty string, so
                    // the mobile client gets plain text.
                    dto.Descricao = produtoServicoEmpresa.ProdutoServico.Descricao.RemoverAcentos(false).RemoveDiacritics().RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull();
                    dto.CodigoInterno = produtoServicoEmpresa.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull();
                    dto.PrecoVenda = produtoServicoEmpresa.Preco.PrecoVendaVigente;
                    dto.PrecoCusto = produtoServicoEmpresa.Preco.Custo.Valor;
                    dto.ItensTabelaPreco = ItemTabelaPrecoMobileProjection.ProjectedAsMobileCollectionDto(produtoServicoEmpresa.Preco.ItensTabelaPreco);
                    dto.SubGrupoReferencia = produtoServicoEmpresa.ProdutoServico.SubGrupoReferencia.ToStringEmptyWhenDefault();
                    dto.UnidadeMedida = produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla.ToStringEmptyWhenNull();
                    dto.Caracteristica = produtoServicoEmpresa.ProdutoServico.Caracteristica.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
                    dto.Vendavel = produtoServicoEmpresa.Vendavel;
                    dto.PrecoReferencia = entity.Preco.Id.ToStringEmptyWhenDefault();
                    dto.DisponivelApp = entity.DisponivelApp;
                });

                entity.ToDo<ProdutoEmpresa>(produtoEmpresa =>
                {
                    dto.CodigoBarras = produtoEmpresa.Produto.CodigoBarras.ToStringEmptyWhenNull();
                    dto.LimiteDesconto = produtoEmpresa.LimiteDesconto;
                    dto.Quantidade = produtoEmpresa.Estoque.Quantidade;
                    dto.QuantidadeSaldo = produtoEmpresa.Estoque.QuantidadeSaldo;
                    dto.ImpressoraReferencia = produtoEmpresa.ImpressoraReferencia.ToStringEmptyWhenDefault();
                    dto.Marca = produtoEmpresa.Produto.Marca?.Descricao;
                    dto.IsEstoqueLote = produtoEmpresa.Estoque.Is<EstoqueLote>();
                    dto.IsEstoqueGrade = produtoEmpresa.Estoque.Is<EstoqueGrade>();
                    dto.IsEstoqueSerial = produtoEmpresa.Estoque.Is<EstoqueSerial>();

                    // CondicaoEspecial is projected only when it exists and IsVigente is true.
                    // Otherwise the DTO property keeps its default.
                    if (produtoEmpresa.CondicaoEspecial?.IsVigente ?? false) dto.CondicaoEspecial = produtoEmpresa.CondicaoEspecial.ProjectedAsMobileDto();

                    // For grade-type stock, each grade item becomes a barcode entry tied back to
                    // this entity's Id. Items that are not IItemEstoqueGrade are dropped by
                    // OfType.
                    produtoEmpresa.Estoque.ToDo<EstoqueGrade>(grade =>
                    {
                        dto.BarrasGrades = grade.Itens.OfType<IItemEstoqueGrade>().Select(itemGrade => new BarrasGradeMobileDto()
                        {
                            CodigoBarras = itemGrade.CodigoBarras.ToStringEmptyWhenNull(),
                            ProdutoEmpresaReferencia = entity.Id.ToStringEmptyWhenDefault()
                        }).ToListEmptyWhenNull();
                    });

                    // Decompressing and Base64-encoding the image runs only on request. The
                    // collection method defaults projetarImagem to false.
                    if (projetarImagem) dto.ImagemBase64 = System.Convert.ToBase64String(produtoEmpresa.Produto.Imagem.Decompress());

                    // This return leaves only the lambda, not the method. The company and Ativo
                    // fields below are still set when there is no printer.
                    if (produtoEmpresa.Impressora.IsNull()) return;

                    // This overwrites the ImpressoraReferencia set from
                    // produtoEmpresa.ImpressoraReferencia above. It uses the loaded printer's Id
                    // whenever a printer is present.
                    dto.ImpressoraReferencia = produtoEmpresa.Impressora.Id.ToStringEmptyWhenDefault();
                    dto.AvancoPapel = produtoEmpresa.Impressora.AvancoPapel;
                    dto.CaminhoImpressora = produtoEmpresa.Impressora.Caminho.ToStringEmptyWhenNull();
                });

                dto.EmpresaReferencia = entity.EmpresaReferencia.ToStringEmptyWhenDefault();
                dto.Ativo = entity.ProdutoServico.Ativo;

                // The result of ProjectedAsDto is cast back to ProdutoEmpresaMobileDto. A
                // different runtime type would raise InvalidCastException here, which the catch
                // below would log.
                return (ProdutoEmpresaMobileDto)dto.ProjectedAsDto(entity);
            }
            catch (Exception)
            {
                // A trace-source log factory is installed before logging. The bare throw then
                // rethrows the original exception with its stack trace intact.
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"ProdutoServicoEmpresa ID: {entity.Id}");
                throw;
            }
        }

        /// <summary>
        /// The input is materialized once into a list, and an empty or null input gives an empty
        /// sequence.
        /// </summary>
        public static IEnumerable<ProdutoEmpresaMobileDto> ProjectedAsMobileCollection(this IEnumerable<ProdutoServicoEmpresa> entities, bool projetarImagem = false)
        {
            var produtosServicoEmpresa = entities.ToListEmptyWhenNull();
            if (!produtosServicoEmpresa.Any()) return Enumerable.Empty<ProdutoEmpresaMobileDto>();
            // Select is lazy, so each projection, and any logging of a failure, happens only when
            // the caller enumerates. It is repeated on every enumeration.
            return produtosServicoEmpresa.Select(produtoServicoEmpresa => ProjectedAsMobileDto(produtoServicoEmpresa, projetarImagem));
        }
    }
}
