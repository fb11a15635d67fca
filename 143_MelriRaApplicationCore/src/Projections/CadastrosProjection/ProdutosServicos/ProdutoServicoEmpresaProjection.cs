/*
 * Maps company-level product/service entities to the DTOs used by the API, label printing, scale
 * files, label files and turnover reports, and rebuilds the entity from its DTO through the fluent
 * factory. The product or service subtype is resolved with casts or To<T>() at each step, and
 * null-conditional fallbacks fill strings with empty text and numbers with 0 when the item is not
 * a product. Each collection overload turns its input into a list, returns an empty sequence when
 * it has no items, and otherwise projects lazily with Select over the single-item mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MelriRa.Application.Core.Projections.IndustriasProjection.FichasTecnicas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class ProdutoServicoEmpresaProjection
    {
        /// <summary>
        /// A null entity yields a ProdutoServicoEmpresaDtoNull instead of null. Otherwise, the
        /// fields common to products and services are filled, and the result is passed along with
        /// the entity to another ProjectedAsDto overload that takes both.
        /// </summary>
        public static ProdutoServicoEmpresaDto ProjectedAsDto(this ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            if (produtoServicoEmpresa.IsNull())
                return new ProdutoServicoEmpresaDtoNull();

            // The `as` casts give null for the subtype the entity is not, so one of ProdutoEmpresa
            // or ServicoEmpresa is projected from null. Extension calls on a null receiver do not
            // throw here. DataUltimaAlteracao is rebuilt from Versao.Ticks, so it always has
            // DateTimeKind.Unspecified.
            return new ProdutoServicoEmpresaDto
            {
                LimiteDesconto = produtoServicoEmpresa.LimiteDesconto,
                PercentualComissao = produtoServicoEmpresa.PercentualComissao,
                ProdutoEmpresa = (produtoServicoEmpresa as ProdutoEmpresa).ProjectedProdutoEmpresaAsDto(),
                ServicoEmpresa = (produtoServicoEmpresa as ServicoEmpresa).ProjectedServicoEmpresaAsDto(),
                NcmNbs = produtoServicoEmpresa.NcmNbs.ProjectedAsDto(),
                CondicaoEspecial = produtoServicoEmpresa.CondicaoEspecial.ProjectedAsDto(),
                Preco = produtoServicoEmpresa.To<IProdutoServicoEmpresa>().Preco.ProjectedAsDto(),
                ProdutoServico = produtoServicoEmpresa.To<IProdutoServicoEmpresa>().ProdutoServico.ProjectedAsDto(),
                MargemLucroAplicada = produtoServicoEmpresa.MargemLucroAplicada,
                ValorCusto = produtoServicoEmpresa.ValorCusto,
                DataUltimaAlteracao  = new DateTime(produtoServicoEmpresa.Versao.Ticks),
                DisponivelApp = produtoServicoEmpresa.DisponivelApp,
                Vendavel = produtoServicoEmpresa.Vendavel,
                Impressora = produtoServicoEmpresa.Impressora.ProjectedAsDto()
            }.ProjectedAsDto(produtoServicoEmpresa);
        }

        /// <summary>
        /// Select is deferred, so each DTO is built when the caller enumerates the result, and
        /// built again on every further enumeration.
        /// </summary>
        public static IEnumerable<ProdutoServicoEmpresaDto> ProjectedAsCollectionDto(
            this IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresas)
        {
            var produtosServicosEmpresasNoNull = produtosServicosEmpresas.ToListEmptyWhenNull();
            // The empty branch is a List of ProdutoServicoEmpresaDtoNull, which IEnumerable
            // covariance lets stand as IEnumerable<ProdutoServicoEmpresaDto>. It holds no
            // elements.
            return produtosServicosEmpresasNoNull.Any()
                ? produtosServicosEmpresasNoNull.Select(ProjectedAsDto)
                : new List<ProdutoServicoEmpresaDtoNull>();
        }

        /// <summary>
        /// empresaReferencia sets the company on the rebuilt entity. nomeUsuario is passed only to
        /// the price conversion.
        /// </summary>
        public static ProdutoServicoEmpresa Morfar(this ProdutoServicoEmpresaDto produtoServicoEmpresaDto,
            string empresaReferencia, string nomeUsuario)
        {
            // A ProdutoServicoEmpresaDtoNull input skips the factory and returns null.
            if (!produtoServicoEmpresaDto.Is<ProdutoServicoEmpresaDtoNull>())
            {
                // Criar produces the entity after all setters run. The DTO's ProdutoEmpresa,
                // ServicoEmpresa and the objects whose Id is read without `?.`
                // (TributacaoMunicipal, TributacaoEstadual, TributacaoFederal, CalculoPrecoCusto,
                // CalculoPrecoVenda, Impressora, AjusteEInformacaoValorProvenienteDocumentoFiscal)
                // must be non-null, or a NullReferenceException is thrown. Only TributacaoIbsCbs
                // and TributacaoIs may be null, and they pass a null reference.
                return FluentFactory<ProdutoServicoEmpresaFactory>
                    .Init()
                    .SetarId(produtoServicoEmpresaDto.Id)
                    .SetarVersao(produtoServicoEmpresaDto.Versao)
                    .SetarProdutoServico(produtoServicoEmpresaDto.ProdutoServico.Morfar())
                    .SetarEmpresaReferencia(empresaReferencia)
                    .SetarEstoque(produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Morfar())
                    .SetarPreco(produtoServicoEmpresaDto.Preco.Morfar(nomeUsuario))
                    .SetarLimiteDesconto(produtoServicoEmpresaDto.LimiteDesconto)
                    .SetarPercentualComissao(produtoServicoEmpresaDto.PercentualComissao)
                    .SetarNumeroFichaConteudoImportacao(produtoServicoEmpresaDto.ProdutoEmpresa.NumeroFichaConteudoImportacao)
                    .SetarLocalizacao(produtoServicoEmpresaDto.ProdutoEmpresa.Localizacao.Morfar())
                    .SetarTara(produtoServicoEmpresaDto.ProdutoEmpresa.Tara)
                    .SetarVasilhameReferencia(produtoServicoEmpresaDto.ProdutoEmpresa.VasilhameProdutoServicoEmpresaReferencia)
                    .SetarTributacaoMunicipalReferencia(produtoServicoEmpresaDto.ServicoEmpresa.TributacaoMunicipal.Id)
                    .SetarTributacaoEstadualReferencia(produtoServicoEmpresaDto.ProdutoEmpresa.TributacaoEstadual.Id)
                    .SetarTributacaoIbsCbsReferencia(produtoServicoEmpresaDto.TributacaoIbsCbs?.Id)
                    .SetarTributacaoIsReferencia(produtoServicoEmpresaDto.ProdutoEmpresa.TributacaoIs?.Id)
                    .SetarNcmNbs(produtoServicoEmpresaDto.NcmNbs.Morfar())
                    .SetarTributacaoFederalReferencia(produtoServicoEmpresaDto.TributacaoFederal.Id)
                    .SetarCalculoPrecoCustoReferencia(produtoServicoEmpresaDto.CalculoPrecoCusto.Id)
                    .SetarCalculoPrecoVendaReferencia(produtoServicoEmpresaDto.CalculoPrecoVenda.Id)
                    .SetarMargemLucroAplicada(produtoServicoEmpresaDto.MargemLucroAplicada)
                    .SetarCondicaoEspecial(produtoServicoEmpresaDto.CondicaoEspecial.Morfar())
                    .SetarImpressoraReferencia(produtoServicoEmpresaDto.Impressora.Id)
                    .SetarReferenciaPrecoEtiqueta(produtoServicoEmpresaDto.ProdutoEmpresa.ReferenciaPrecoEtiqueta.Morfar())
                    .SetarCodigoEspecificadorSubstituicaoTributaria(
                        produtoServicoEmpresaDto.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria)
                    .SetarCodigoBeneficioFiscalUf(produtoServicoEmpresaDto.ProdutoEmpresa.CodigoBeneficioFiscalUf)
                    .SetarSistematicaAtacadista(produtoServicoEmpresaDto.ProdutoEmpresa.SistematicaAtacadista)
                    .SetarCodigoBeneficioFiscalCreditoPresumido(
                        produtoServicoEmpresaDto.ProdutoEmpresa.CodigoBeneficioFiscalCreditoPresumido)
                    .SetarPercentualCreditoPresumido(produtoServicoEmpresaDto.ProdutoEmpresa.PercentualCreditoPresumido)
                    .SetarCodigoInformacaoAdicionalUf(produtoServicoEmpresaDto.ProdutoEmpresa.CodigoInformacaoAdicionalUf)
                    .SetarCodigoItemIndiceParticipacaoMunicipio(
                        produtoServicoEmpresaDto.ProdutoEmpresa.CodigoItemIndiceParticipacaoMunicipio)
                    .SetarCodigoTributacaoMunicipio(produtoServicoEmpresaDto.ServicoEmpresa.CodigoTributacaoMunicipio)
                    .SetarFichaTecnica(produtoServicoEmpresaDto.ProdutoEmpresa.FichaTecnica.Morfar())
                    .SetarDataUltimaAlteracaoTributacaoEstadual(
                        produtoServicoEmpresaDto.ProdutoEmpresa.DataUltimaAlteracaoTributacaoEstadual)
                    .SetarDataUltimaAlteracaoTributacaoIbsCsb(produtoServicoEmpresaDto.DataUltimaAlteracaoTributacaoIbsCbs)
                    .SetarDataUltimaAlteracaoTributacaoIs(produtoServicoEmpresaDto.ProdutoEmpresa.DataUltimaAlteracaoTributacaoIs)
                    .SetarDisponivelApp(produtoServicoEmpresaDto.DisponivelApp)
                    .SetarVendavel(produtoServicoEmpresaDto.Vendavel)
                    .SetarAjusteEInformacaoValorProvenienteDocumentoFiscal(produtoServicoEmpresaDto.ProdutoEmpresa.AjusteEInformacaoValorProvenienteDocumentoFiscal.Id)
                    .Criar();
            }
            return null;
        }

        /// <summary>
        /// Builds the label DTO. ProdutoServico, its UnidadeMedida and Preco are dereferenced
        /// directly and must be present. Product-only values go through To&lt;Produto&gt;() or
        /// To&lt;ProdutoEmpresa&gt;() with `?.`, so a missing value becomes an empty string, 0 or
        /// DateTime.MinValue.
        /// </summary>
        public static ProdutoServicoEtiquetaDto ProjectedAsProdutoServicoEtiquetaDto(this ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            // Descricao and Caracteristica are also passed through RemoverCaracteresNaoImprimiveis
            // after null becomes empty. Only the PrecoDiferenciadoToText text of the special
            // condition goes into the label.
            var produtoServicoEtiqueta = new ProdutoServicoEtiquetaDto
            {
                CodigoInterno = produtoServicoEmpresa.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                Descricao = produtoServicoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull()
                    .RemoverCaracteresNaoImprimiveis(),
                SiglaUnidadeMedida = produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla.ToStringEmptyWhenNull(),
                Caracteristica = produtoServicoEmpresa.ProdutoServico.Caracteristica.ToStringEmptyWhenNull()
                    .RemoverCaracteresNaoImprimiveis(),
                Marca = produtoServicoEmpresa.ProdutoServico.To<Produto>()?.Marca?.Descricao.ToStringEmptyWhenNull() ??
                        string.Empty,
                Observacao = produtoServicoEmpresa.ProdutoServico.Observacao.ToStringEmptyWhenNull(),
                PesoLiquido = produtoServicoEmpresa.ProdutoServico.To<Produto>()?.PesoLiquido ?? 0,
                PesoBruto = produtoServicoEmpresa.ProdutoServico.To<Produto>()?.PesoBruto ?? 0,
                CodigoBarras = produtoServicoEmpresa.ProdutoServico.To<Produto>()?.CodigoBarras.ToStringEmptyWhenNull() ?? string.Empty,
                ReferenciaPrecoEtiquetaBaseCalculo = produtoServicoEmpresa.To<ProdutoEmpresa>()?.ReferenciaPrecoEtiqueta?.BaseCalculoReferenciaPrecoEtiqueta ?? 0,
                ReferenciaPrecoEtiquetaToText = produtoServicoEmpresa.To<ProdutoEmpresa>()?.ReferenciaPrecoEtiqueta?.ToText.ToStringEmptyWhenNull() ?? string.Empty,
                PrecoCusto = produtoServicoEmpresa.Preco.Custo.Valor,
                PrecoVendaVigente = produtoServicoEmpresa.Preco.PrecoVendaVigente,
                Localizacao = produtoServicoEmpresa.To<ProdutoEmpresa>()?.Localizacao?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                DataUltimaCompra = produtoServicoEmpresa.To<ProdutoEmpresa>()?.DataUltimaCompra ?? DateTime.MinValue,
                Preco = produtoServicoEmpresa.Preco.ProjectedAsDto(),
                CondicaoEspecial = produtoServicoEmpresa.CondicaoEspecial.ProjectedAsDto().PrecoDiferenciadoToText,
                Link = produtoServicoEmpresa.ProdutoServico.Link.ToStringEmptyWhenNull()
            };

            produtoServicoEmpresa.ToDo<ProdutoEmpresa>(produtoEmpresa =>
            {
                produtoServicoEtiqueta.Estoque = produtoEmpresa.Estoque.ProjectedAsDto();
            });

            return produtoServicoEtiqueta;
        }

        /// <summary>
        /// Unlike the entity overload, an empty input yields Enumerable.Empty rather than a list.
        /// </summary>
        public static IEnumerable<ProdutoServicoEtiquetaDto> ProjectedAsProdutoServicoEtiquetaCollectionDto(this IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresas)
        {
            var produtosServicosEmpresasNoNull = produtosServicosEmpresas.ToListEmptyWhenNull();
            return produtosServicosEmpresasNoNull.Any()
                       ? produtosServicosEmpresasNoNull.Select(ProjectedAsProdutoServicoEtiquetaDto)
                       : Enumerable.Empty<ProdutoServicoEtiquetaDto>();
        }

        /// <summary>
        /// Shares its name with the entity overload. The element type of the argument decides which
        /// one binds.
        /// </summary>
        public static IEnumerable<RotatividadeProdutoDto> ProjectedAsCollectionDto(
            this IEnumerable<RotatividadeProdutoEmpresa> itens)
        {
            var itensNotNulls = itens.ToListEmptyWhenNull();
            return itensNotNulls.Any()
                ? itensNotNulls.Select(ProjectedAsDto)
                : Enumerable.Empty<RotatividadeProdutoDto>();
        }

        /// <summary>
        /// Copies the turnover row one to one. The five text fields become empty when null, and the
        /// quantities, totals and Ativo are copied unchanged.
        /// </summary>
        public static RotatividadeProdutoDto ProjectedAsDto(this RotatividadeProdutoEmpresa rotatividadeProdutoEmpresa)
        {
            return new RotatividadeProdutoDto
            {
                CodigoInterno = rotatividadeProdutoEmpresa.CodigoInterno.ToStringEmptyWhenNull(),
                Descricao = rotatividadeProdutoEmpresa.Descricao.ToStringEmptyWhenNull(),
                Marca = rotatividadeProdutoEmpresa.Marca.ToStringEmptyWhenNull(),
                Grupo = rotatividadeProdutoEmpresa.Grupo.ToStringEmptyWhenNull(),
                Subgrupo = rotatividadeProdutoEmpresa.Subgrupo.ToStringEmptyWhenNull(),
                Ativo = rotatividadeProdutoEmpresa.Ativo,
                QuantidadeEntrada = rotatividadeProdutoEmpresa.QuantidadeEntrada,
                QuantidadeInicial = rotatividadeProdutoEmpresa.QuantidadeInicial,
                QuantidadeSaida = rotatividadeProdutoEmpresa.QuantidadeSaida,
                QuantidadeSaldo = rotatividadeProdutoEmpresa.QuantidadeSaldo,
                Saldo = rotatividadeProdutoEmpresa.Saldo,
                TotalEntrada = rotatividadeProdutoEmpresa.TotalEntrada,
                TotalSaida = rotatividadeProdutoEmpresa.TotalSaida,
            };
        }
        
        /// <summary>
        /// Builds the scale-file DTO. IntervaloValidade has no fallback and stays null for a
        /// non-product. The two nutrition and extra-information references become empty via
        /// ToStringEmptyWhenDefault or `??`, and Tara falls back to 0.
        /// </summary>
        public static ProdutoServicoGeradorArquivoBalancaDto ProjectedAsProdutoServicoGeradorArquivoBalancaDto(this ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            var produtoServicoEtiqueta = new ProdutoServicoGeradorArquivoBalancaDto
            {
                CodigoInterno = produtoServicoEmpresa.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                Descricao = produtoServicoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull()
                    .RemoverCaracteresNaoImprimiveis(),
                SiglaUnidadeMedida = produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla.ToStringEmptyWhenNull(),
                IntervaloValidade = produtoServicoEmpresa.ProdutoServico.To<Produto>()?.IntervaloValidade.ProjectAsDto(),
                PrecoVendaVigente = produtoServicoEmpresa.Preco.PrecoVendaVigente,
                InformacaoNutricionalReferencia = produtoServicoEmpresa.ProdutoServico.To<Produto>()?.InformacaoNutricionalReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                InformacaoExtraReferencia = produtoServicoEmpresa.ProdutoServico.To<Produto>()?.InformacaoExtraReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                Tara = produtoServicoEmpresa.To<ProdutoEmpresa>()?.Tara ?? 0
            };

            return produtoServicoEtiqueta;
        }

        /// <summary>
        /// Same pattern as the label collection: empty input gives Enumerable.Empty, otherwise a
        /// deferred Select.
        /// </summary>
        public static IEnumerable<ProdutoServicoGeradorArquivoBalancaDto> ProjectedAsProdutoServicoGeradorArquivoBalancaCollectionDto(this IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresas)
        {
            var produtosServicosEmpresasNoNull = produtosServicosEmpresas.ToListEmptyWhenNull();
            return produtosServicosEmpresasNoNull.Any()
                       ? produtosServicosEmpresasNoNull.Select(ProjectedAsProdutoServicoGeradorArquivoBalancaDto)
                       : Enumerable.Empty<ProdutoServicoGeradorArquivoBalancaDto>();
        }

        /// <summary>
        /// Builds the label-file DTO. PrecoVenda is the price-table value, while the promotional
        /// fields use the current selling price and are filled only when IsPrecoVendaPromocional()
        /// is true.
        /// </summary>
        public static ProdutoServicoGeradorArquivoEtiquetaDto ProjectedAsProdutoServicoGeradorArquivoEtiquetaDto(this ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            // Both locals are read with `?.` below, so a service with no product side still
            // produces a DTO, with empty codes and zero stock and reference prices.
            var produto                   = produtoServicoEmpresa.ProdutoServico.To<Produto>();
            var produtoEmpresa            = produtoServicoEmpresa.To<ProdutoEmpresa>();
            var referenciaPrecoEtiqueta   = produtoEmpresa?.ReferenciaPrecoEtiqueta;
            // A missing reference or base defaults to 0m. The `> 0` checks further down then set
            // the reference prices to 0 instead of dividing a decimal by zero, which would throw
            // DivideByZeroException.
            var baseCalculoAbnt           = referenciaPrecoEtiqueta?.BaseCalculoReferenciaPrecoEtiqueta ?? 0m;

            // The table price and the current price are kept apart: the regular fields use the
            // first, and the promotional fields use the second.
            var precoVendaTabelaPrecos    = produtoServicoEmpresa.Preco.PrecoVendaTabelaPrecos;
            var precoVendaVigente         = produtoServicoEmpresa.Preco.PrecoVendaVigente;
            // Evaluated once and reused for PrecoVendaPromocional, PrecoReferenciaPromocional and
            // EmPromocao, so the three stay consistent.
            var temPromocaoAtiva          = produtoServicoEmpresa.Preco.IsPrecoVendaPromocional();

            // Código de barras principal
            string codigoBarrasPrincipal  = produto?.CodigoBarras.ToStringEmptyWhenNull() ?? string.Empty;
            // PossuiEan reflects only the main barcode. An internal code or alternative barcodes
            // do not make it true.
            bool possuiEan                = !string.IsNullOrWhiteSpace(codigoBarrasPrincipal);

            // Monta lista de códigos: principal + alternativos
            var codigos                   = new List<string>();

            // Order matters: the main barcode, if any, goes first, then the internal code, then
            // the alternatives, and the first surviving entry becomes CodigoBarra. Example: main
            // empty, internal "123", alternatives "789" and "123" give the list "123", "789",
            // "123". After blanks and repeats are dropped, CodigoBarra is "123", CodigosAdicionais
            // is "789", and PossuiEan is false.
            if (possuiEan) codigos.Add(codigoBarrasPrincipal);

            // The internal code is taken from the product cast, so for a non-product it is empty
            // and is not added.
            string codigoInterno = produto?.CodigoInterno.ToStringEmptyWhenNull() ?? string.Empty;
            if (!string.IsNullOrWhiteSpace(codigoInterno))
                codigos.Add(codigoInterno);

            // Alternatives that are null become empty strings here and are dropped by the
            // whitespace filter that follows.
            if (produto?.CodigosBarrasAlternativos != null)
                codigos.AddRange(produto.CodigosBarrasAlternativos.Select(x => x.CodigoBarras.ToStringEmptyWhenNull()));

            // Remove vazios e duplicatas
            codigos = codigos.Where(x => !string.IsNullOrWhiteSpace(x)).Distinct().ToList();

            // Primeiro código é o CodigoBarra principal do arquivo, os demais vão em CodigosAdicionais
            var produtoServicoEtiqueta = new ProdutoServicoGeradorArquivoEtiquetaDto
            {
                CodigoBarra      = codigos.FirstOrDefault() ?? string.Empty,
                CodigosAdicionais= codigos.Skip(1).ToList(),
                PossuiEan        = possuiEan,
                Descricao        = produtoServicoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull()
                                       .RemoverCaracteresNaoImprimiveis(),
                PrecoVenda       = precoVendaTabelaPrecos,
                PrecoReferencia  = baseCalculoAbnt > 0 ? (precoVendaTabelaPrecos / baseCalculoAbnt) : 0,
                PrecoVendaPromocional   = temPromocaoAtiva ? precoVendaVigente : 0,
                PrecoReferenciaPromocional = (temPromocaoAtiva && baseCalculoAbnt > 0) ? (precoVendaVigente / baseCalculoAbnt) : 0,
                EmPromocao       = temPromocaoAtiva,
                UnidadeReferencia= referenciaPrecoEtiqueta?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                Estoque = produtoEmpresa?.Estoque?.Quantidade ?? 0,
            };

            // Reference price example: table price 10.00 with base 0.5 gives PrecoReferencia
            // 20.00. With an active promotion and a current price of 8.00, PrecoVendaPromocional
            // is 8.00 and PrecoReferenciaPromocional is 16.00. Without a promotion, both
            // promotional values are 0.
            return produtoServicoEtiqueta;
        }
    }
}
