/*
 * Builds a flat summary record for one company-level product or service by resolving its
 * references against dictionaries the caller has already loaded, so each item needs no further
 * queries. The product/service and its price must both resolve, or the method returns null. Every
 * other reference (stock, subgroup, group name and the tax rules) is optional and falls back to an
 * empty string, zero or DateTime.MinValue. Runtime type checks against Produto, ProdutoEmpresa,
 * ServicoEmpresa and Medicamento decide which kind-specific fields get filled, and boolean flags
 * are rendered as the text "Sim" or "Não".
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, 
                                                               IProdutoServicoEmpresaRepositoryRead
    {
        /// <summary>
        /// Each dictionary is keyed by the ObjectId that the record stores as its reference, except
        /// grupoLookup, which maps a subgroup's Id to its group name. The dictionaries are only
        /// read here, never changed.
        /// </summary>
        private ProdutoServicoResumoDto ObterDtoProdutoServicoEmpresa(ProdutoServicoEmpresa produtoEmpresa,
                                                                     Dictionary<ObjectId, ProdutoServico> produtosServico,
                                                                     Dictionary<ObjectId, Preco> precos,
                                                                     Dictionary<ObjectId, Estoque> estoques,
                                                                     Dictionary<ObjectId, SubGrupo> subGrupos,
                                                                     Dictionary<ObjectId, string> grupoLookup,
                                                                     Dictionary<ObjectId, TributacaoEstadual> tributacoesEstaduais,
                                                                     Dictionary<ObjectId, TributacaoIbsCbs> tributacoesIbsCbs,
                                                                     Dictionary<ObjectId, TributacaoFederal> tributacoesFederais,
                                                                     Dictionary<ObjectId, TributacaoMunicipal> tributacoesMunicipais)
        {
            // The product/service and the price are the only required lookups; a record missing
            // either yields null instead of a partly filled summary.
            if (!produtosServico.TryGetValue(produtoEmpresa.ProdutoServicoReferencia, out var produtoServico))
                return null;

            if (!precos.TryGetValue(produtoEmpresa.PrecoReferencia, out var preco))
                return null;

            // Each `as` cast yields null when the runtime type differs. For example, a
            // ServicoEmpresa leaves produtoEmpresaImpl null, so its stock, state tax, federal tax,
            // CEST and benefit code stay empty or zero.
            var produto = produtoServico as Produto;
            var produtoEmpresaImpl = produtoEmpresa as ProdutoEmpresa;
            var servicoEmpresa = produtoEmpresa as ServicoEmpresa;
            var medicamento = produtoServico as Medicamento;

            // Stock is looked up only for product records; if the key is absent, TryGetValue
            // leaves estoque null and every stock-derived field falls back to its default.
            Estoque estoque = null;
            if (produtoEmpresaImpl != null)
                estoques.TryGetValue(produtoEmpresaImpl.EstoqueReferencia, out estoque);

            SubGrupo subGrupo = null;
            // A missing subgroup is tolerated; subGrupo stays null and both Grupo and Subgrupo end
            // up empty.
            subGrupos.TryGetValue(produtoServico.SubGrupoReferencia, out subGrupo);

            // A failed TryGetValue overwrites grupo with null rather than keeping string.Empty,
            // which is why the initializer later applies `grupo ?? string.Empty`.
            string grupo = string.Empty;
            if (subGrupo != null)
                grupoLookup.TryGetValue(subGrupo.Id, out grupo);

            string tributacaoEstadual = string.Empty;
            if (produtoEmpresaImpl != null)
            {
                // State tax applies only to product records; a matching rule with a null Descricao
                // still becomes an empty string.
                if (tributacoesEstaduais.TryGetValue(produtoEmpresaImpl.TributacaoEstadualReferencia, out var tribEst))
                    tributacaoEstadual = tribEst.Descricao.ToStringEmptyWhenNull();
            }

            var tributacaoIbsCbs = string.Empty;
            // The IBS/CBS rule is read from the base record, so it is filled for both products and
            // services.
            if (tributacoesIbsCbs.TryGetValue(produtoEmpresa.TributacaoIbsCbsReferencia, out var tribIbscbs))
                tributacaoIbsCbs = tribIbscbs.Descricao.ToStringEmptyWhenNull();

            string tributacaoFederal = string.Empty;
            if (produtoEmpresaImpl != null)
            {
                // Federal tax, like state tax, is filled only for product records.
                if (tributacoesFederais.TryGetValue(produtoEmpresaImpl.TributacaoFederalReferencia, out var tribFed))
                    tributacaoFederal = tribFed.Descricao.ToStringEmptyWhenNull();
            }

            string tributacaoMunicipal = string.Empty;
            if (servicoEmpresa != null)
            {
                // Municipal tax is filled only for service records, the reverse of the state and
                // federal cases.
                if (tributacoesMunicipais.TryGetValue(servicoEmpresa.TributacaoMunicipalReferencia, out var tribMun))
                    tributacaoMunicipal = tribMun.Descricao.ToStringEmptyWhenNull();
            }

            // DataInclusao comes from the timestamp embedded in the product's ObjectId. CustoMedio
            // is TotalCompra / QuantidadeCompra rounded to two decimals, for example 100 / 3 gives
            // 33.33. It is zero unless both values are non-zero, which avoids a division by zero.
            // CodigoContabilSaida reads the CodigoContabil property. CodigosBarrasAlternativos
            // joins the alternative codes with "; ".
            var dto = new ProdutoServicoResumoDto
            {
                Ativo = produtoServico.Ativo ? "Sim" : "Não",
                Vendavel = produtoEmpresa.Vendavel ? "Sim" : "Não",
                DataInclusao = produtoServico.Id.CreationTime,
                IdProdutoServicoEmpresa = produtoEmpresa.Id.ToString(),
                CodigoInterno = produtoServico.CodigoInterno,
                CodigoBarras = produto != null ? produto.CodigoBarras : string.Empty,
                CodigoBarrasTributavel = produto != null ? produto.CodigoBarrasTributavel : string.Empty,
                Descricao = produtoServico.Descricao.RemoverCaracteresNaoImprimiveis(),
                Caracteristica = produtoServico.Caracteristica.RemoverCaracteresNaoImprimiveis(),
                UnidadeMedida = produtoServico.UnidadeMedida.Sigla,
                Observacao = produtoServico.Observacao,
                TipoItem = produtoServico.TipoItem != null
                           ? produtoServico.TipoItem.Descricao.ToStringEmptyWhenNull()
                           : string.Empty,
                Localizacao = produtoEmpresaImpl != null && produtoEmpresaImpl.Localizacao != null
                              ? produtoEmpresaImpl.Localizacao.Descricao
                              : string.Empty,
                CodigoNcmNbs = produtoEmpresa.NcmNbs.Codigo,
                Cest = produtoEmpresaImpl != null
                       ? produtoEmpresaImpl.CodigoEspecificadorSubstituicaoTributaria
                       : string.Empty,
                CodigoBeneficioFiscal = produtoEmpresaImpl != null
                                        ? produtoEmpresaImpl.CodigoBeneficioFiscalUf
                                        : string.Empty,
                TributacaoEstadual = tributacaoEstadual,
                TributacaoEstadualIbsCbs = tributacaoIbsCbs,
                TributacaoFederal = tributacaoFederal,
                TributacaoMunicipal = tributacaoMunicipal,
                LimiteDesconto = produtoEmpresa.LimiteDesconto,
                PercentualComissao = produtoEmpresa.PercentualComissao,
                CustoMedio = produtoEmpresaImpl != null
                             && estoque != null
                             && estoque.TotalCompra != decimal.Zero
                             && estoque.QuantidadeCompra != decimal.Zero
                             ? (estoque.TotalCompra / estoque.QuantidadeCompra).ArredondarParaDuasCasasDecimais()
                             : decimal.Zero,
                PrecoCusto = preco.Custo.Valor,
                PrecoVenda = preco.Venda.Valor,
                Grupo = grupo ?? string.Empty,
                Subgrupo = subGrupo != null ? subGrupo.Descricao : string.Empty,
                Quantidade = estoque != null ? estoque.Quantidade : decimal.Zero,
                DataUltimaCompra = estoque != null ? estoque.DataUltimaCompra : DateTime.MinValue,
                DataUltimaVenda = estoque != null ? estoque.DataUltimaVenda : DateTime.MinValue,
                QuantidadeMaxima = estoque != null ? estoque.QuantidadeMaxima : decimal.Zero,
                QuantidadeMinima = estoque != null ? estoque.QuantidadeMinima : decimal.Zero,
                QuantidadeSaldo = estoque != null ? estoque.QuantidadeSaldo : decimal.Zero,
                Marca = produto != null && produto.Marca != null
                        ? produto.Marca.Descricao.ToStringEmptyWhenNull()
                        : string.Empty,
                Pesavel = produto != null && produto.Pesavel ? "Sim" : "Não",
                PesoBruto = produto != null ? produto.PesoBruto : decimal.Zero,
                PesoLiquido = produto != null ? produto.PesoLiquido : decimal.Zero,
                CodigosBarrasAlternativos = produto != null && produto.CodigosBarrasAlternativos != null
                                            ? string.Join("; ", produto.CodigosBarrasAlternativos.Select(x => x.CodigoBarras))
                                            : string.Empty,
                RegistroMinisterioSaude = medicamento != null ? medicamento.RegistroMinisterioSaude : string.Empty,
                InformacaoEstoque = estoque != null
                                   ? estoque.InformacaoEstoqueVendido.ToStringEmptyWhenNull()
                                   : string.Empty,
                CodigoContabilEntrada = produtoServico.CodigoContabilEntrada.ToStringEmptyWhenNull(),
                CodigoContabilSaida = produtoServico.CodigoContabil.ToStringEmptyWhenNull(),
                Tipo = ObterTipo(produtoServico),
                DisponivelApp = produtoEmpresa.DisponivelApp ? "Sim" : "Não",
                Link = produtoServico.Link.ToStringEmptyWhenNull()
            };

            // The returned summary has no null string fields from optional lookups, but fields
            // copied straight from the entity, such as Observacao, can still be null.
            return dto;
        }
    }
}
