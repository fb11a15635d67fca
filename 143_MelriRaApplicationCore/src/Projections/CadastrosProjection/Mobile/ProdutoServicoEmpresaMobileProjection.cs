using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperImage;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperIEnumerable;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    /// <summary>
    /// Extension methods com os mapeamentos das propriedades das entidades para dto ao enviar dados que são utilizados pela aplicaçao mobile de Vendas Externas
    /// </summary>
    public static class ProdutoServicoEmpresaMobileProjection
    {
        /// <summary>
        /// Extensão que acessa os itens de uma entidade e setar no Dto
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="projetarImagem"></param>
        /// <returns>Dto ProdutoEmpresaMobileDto</returns>
        public static ProdutoServicoEmpresaMobileDto ProjectedAsMobileDto(this Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa entity, bool projetarImagem)
        {
            var dto = new ProdutoServicoEmpresaMobileDto();
            // A null entity yields an empty DTO, not an exception.
            if (entity.IsNull())
                return dto;

            dto.Ativo = entity.ProdutoServico.Ativo;
            dto.IsVendavel = entity.Vendavel;
            dto.IsProduto = entity.Is<ProdutoEmpresa>();

            dto.Id = entity.Id.ToStringEmptyWhenDefault();
            dto.Descricao = entity.ProdutoServico.Descricao.ToStringEmptyWhenNull();
            dto.Caracteristica = entity.ProdutoServico.Caracteristica.ToStringEmptyWhenNull();
            dto.CodigoInterno = entity.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull();

            dto.UnidadeMedida = entity.ProdutoServico.UnidadeMedida.Sigla;
            // Falls back to the commercial unit when no taxable unit is set, so a missing
            // UnidadeMedidaTributavel reports the same sigla as UnidadeMedida.
            dto.UnidadeMedidaTributavel = entity.ProdutoServico.UnidadeMedidaTributavel?.Sigla ?? entity.ProdutoServico.UnidadeMedida.Sigla;
            // Three prices travel side by side: the price currently in force, the registered sale
            // price and the cost.
            dto.PrecoVenda = entity.Preco.PrecoVendaVigente;
            dto.PrecoVendaCadastro = entity.Preco.Venda.Valor;
            dto.PrecoCusto = entity.Preco.Custo.Valor;

            dto.LimiteDesconto = entity.LimiteDesconto;
            dto.EmpresaReferencia = entity.EmpresaReferencia.ToStringEmptyWhenDefault();
            dto.SubGrupoReferencia = entity.ProdutoServico.SubGrupoReferencia.ToStringEmptyWhenDefault();
            dto.PrecoReferencia = entity.Preco.Id.ToStringEmptyWhenDefault();
            dto.Tipo = entity.ProdutoServico.ObterTipo();
            dto.Observacao = entity.ProdutoServico.Observacao.ToStringEmptyWhenNull();
            dto.DisponivelApp = entity.DisponivelApp;
            dto.PercentualCashback = entity.ProdutoServico.PercentualCashback;
            dto.PercentualComissao = entity.PercentualComissao;

            //Setar valores quando for Produto
            entity.ToDo<ProdutoEmpresa>(produtoEmpresa => {

                dto.IsPesavel = produtoEmpresa.Produto.Pesavel;
                // A product without a brand gets an empty string instead of null.
                dto.Marca = produtoEmpresa.Produto.Marca?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;
                dto.CodigoBarras = produtoEmpresa.Produto.CodigoBarras.ToStringEmptyWhenNull();
                // Missing stock reports zero quantity and zero balance here, and an empty
                // EstoqueReferencia below.
                dto.Quantidade = produtoEmpresa.Estoque?.Quantidade ?? decimal.Zero;
                dto.QuantidadeSaldo = produtoEmpresa.Estoque?.QuantidadeSaldo ?? decimal.Zero;
                dto.EstoqueReferencia = !produtoEmpresa.Estoque.IsNull() ? produtoEmpresa.Estoque?.Id.ToStringEmptyWhenDefault() : string.Empty;
                // True whenever stock is absent or not marked IsNormal: null stock gives null !=
                // true, which is true, while IsNormal true gives false.
                dto.IsEstoqueControlado = produtoEmpresa.Estoque?.IsNormal != true;
                dto.Estoque = produtoEmpresa.Estoque.ProjectedAsMobileDto();
                dto.CodigosBarrasAlternativos = produtoEmpresa.Produto.CodigosBarrasAlternativos.ProjectedAsCollectionMobileDto();
                // A special condition is sent only when it is present and currently in force;
                // otherwise CondicaoEspecial keeps its default.
                if (produtoEmpresa.CondicaoEspecial?.IsVigente ?? false)
                    dto.CondicaoEspecial = produtoEmpresa.CondicaoEspecial.ProjectedAsMobileDto();
                // Lifted comparison: a null image gives false, and an image of 10 bytes or fewer
                // also counts as no image, e.g. length 8 gives false and length 11 gives true.
                dto.TemImagem = produtoEmpresa.Produto.Imagem?.Length > 10;
                if (projetarImagem)
                    dto.Imagem = Convert.ToBase64String(produtoEmpresa.Produto?.Imagem?.Decompress() ?? new byte[0]);

                dto.Tara = produtoEmpresa.Tara;
                dto.PesoLiquido = produtoEmpresa.Produto.PesoLiquido;
                dto.PesoBruto = produtoEmpresa.Produto.PesoBruto;
                dto.DataUltimaCompra = produtoEmpresa.DataUltimaCompra.ToString("dd/MM/yyyy HH:mm");
                dto.Link = produtoEmpresa.Produto.Link.ToStringEmptyWhenNull();
                dto.CodigoBarrasTributavel = produtoEmpresa.Produto.CodigoBarrasTributavel.ToStringEmptyWhenNull();
                dto.Localizacao = produtoEmpresa.Localizacao?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;
            });

            //Setar valores quando for Servico
            entity.ToDo<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos.ServicoEmpresa>(servicoEmpresa =>
            {
                // Services use the same 10-byte threshold and the same empty-array fallback for
                // their image.
                dto.TemImagem = servicoEmpresa.Servico.Imagem?.Length > 10;
                if (projetarImagem)
                    dto.Imagem = Convert.ToBase64String(servicoEmpresa.Servico.Imagem?.Decompress() ?? new byte[0]);
            });

            // Without a printer the DTO returns here, leaving ImpressoraReferencia, the
            // label-format flag, paper advance and path at their defaults.
            if (entity.Impressora.IsNull())
                return dto;

            dto.ImpressoraReferencia = entity.Impressora.Id.ToStringEmptyWhenDefault();
            dto.ImprimirEmFormadoDeEtiquetaDeConsumo = entity.Impressora.ImprimirEmFormadoDeEtiquetaDeConsumo;
            dto.AvancoPapel = entity.Impressora.AvancoPapel;
            dto.CaminhoImpressora = entity.Impressora.Caminho.ToStringEmptyWhenNull();

            return dto;
        }

        /// <summary>
        /// Extensão que acessa a coleção de itens de uma entidade e setar seus Dto
        /// </summary>
        /// <param name="entities"></param>
        /// <param name="projetarImagem"></param>
        /// <returns>Coleção de dtos ProdutoServicoEmpresaMobileDto</returns>
        public static IEnumerable<ProdutoServicoEmpresaMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> entities, bool projetarImagem = false)
        {
            var produtosEmpresaLista = entities.ToListEmptyWhenNull();
            if (!produtosEmpresaLista.Any())
                return Enumerable.Empty<ProdutoServicoEmpresaMobileDto>();

            // projetarImagem defaults to false here, keeping list payloads free of Base64 images.
            // The Select is lazy, so enumerating the result twice projects every entity twice.
            return produtosEmpresaLista.Select(x => x.ProjectedAsMobileDto(projetarImagem));
        }
    }
}
