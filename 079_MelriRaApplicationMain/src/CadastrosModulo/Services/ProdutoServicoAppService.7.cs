/*
 * Handles per-company product records: saving the retained ICMS-ST balance, reading and
 * recomputing raw-material costs in production recipes (FichaTecnica), swapping one raw material
 * for another across produced products, collecting the tree of produced sub-products, and listing
 * prices and tax-consultation rows. Most methods load aggregates through
 * _produtoServicoEmpresaRepositoryRead, often via ObterProdutosProduzidosPreenchidos to get
 * produced products together with their recipe steps. They then change the entities in memory and
 * persist them with _produtoServicoEmpresaRepositoryWrite.Update. Nothing is written until every
 * change to a loaded product has been applied.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    using MongoDB.Bson;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using MelriRa.Application.Core.Contracts.CadastrosModulo;
    using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
    using MelriRa.Application.Main.CadastrosModulo.Validations;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
    using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public partial class ProdutoServicoAppService : IProdutoServicoAppService, IAdicionarEmpresaAppService<ProdutoServicoEmpresaDto>, IAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>, IReferenciaEmpresaAppService<ProdutoServicoEmpresaDto>, IReferenciaAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>
    {

        /// <summary>
        /// Loads the product from the write repository, merges the dto into its current balance
        /// through SaldoIcmsStRetidoProjection, and runs Update on a pool thread. Awaiting that
        /// task passes any exception from Update back to the caller.
        /// </summary>
        public async Task SalvarSaldoIcmsStRetido(SaldoIcmsStRetidoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var produto = _produtoServicoEmpresaRepositoryWrite.GetBy(dto.ProdutoEmpresaReferencia);
            produto.DefinirSaldoIcmsStRetido(SaldoIcmsStRetidoProjection.ProjectEntity(produto.SaldoIcmsStRetido, dto), false);
            await Task.Factory.StartNew(() => _produtoServicoEmpresaRepositoryWrite.Update(produto));
        }

        /// <summary>
        /// All references are fetched in one GetIn query scoped by the user identity, and each
        /// result carries its ValorCusto as PrecoCusto, keyed by the reference as a string.
        /// </summary>
        public IEnumerable<MateriaPrimaCustoDto> ObterCustosMateriasPrimas(IEnumerable<string> materiasPrimas, IUsuarioIdentity usuarioIdentity)
        {
            return _produtoServicoEmpresaRepositoryRead
                .GetIn(x => x.ProdutoServicoReferencia, materiasPrimas.Select(x => x.TryParseReferencia()), usuarioIdentity)
                .Select(item => new MateriaPrimaCustoDto
                {
                    PrecoCusto = item.ValorCusto,
                    ProdutoReferencia = item.ProdutoServicoReferencia.ToStringEmptyWhenDefault()
                })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Refreshes each raw material in the product's recipe from the ValorCusto of the company
        /// product it links to, then saves and returns the product as a dto. Only the direct cost
        /// of each linked item is used, whereas AtualizarCustosMateriasPrimasCadeia uses the recipe
        /// total for produced sub-products.
        /// </summary>
        public ProdutoServicoEmpresaDto AtualizarCustosMateriasPrimas(string produtoEmpresaReferencia)
        {
            var produtoProduzidoEmpresa = _produtoServicoEmpresaRepositoryRead.ObterProdutosProduzidosPreenchidos(new List<ObjectId> { produtoEmpresaReferencia.TryParseReferencia() }).FirstOrDefault();

            foreach (var etapaProducao in produtoProduzidoEmpresa?.FichaTecnica?.EtapasProducao)
            {
                foreach (var materiaPrima in etapaProducao?.MateriasPrimas)
                {
                    // Example: a linked product with ValorCusto 12.50 sets PrecoCusto to 12.50.
                    // When the link or its cast yields null, the entry keeps its current
                    // PrecoCusto.
                    materiaPrima.ComPrecoCusto(materiaPrima.ProdutoServicoEmpresa?.To<ProdutoServicoEmpresa>()?.ValorCusto ?? materiaPrima.PrecoCusto);
                }
            }

            _produtoServicoEmpresaRepositoryWrite.Update(produtoProduzidoEmpresa);
            return ProdutoServicoEmpresaProjection.ProjectedAsDto(produtoProduzidoEmpresa);
        }

        /// <summary>
        /// Replaces the origin raw material with the destination product in every recipe step of
        /// the listed produced products, then saves them all. Each id is parsed with the ObjectId
        /// constructor, which throws on a string that is not a valid ObjectId.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> AtualizarMateriasPrimas(List<string> produtoEmpresaReferencia, ProdutoServicoEmpresaDto materiaPrimaOrigem, ProdutoServicoEmpresaDto materiaPrimaDestino, decimal quantidade, IUsuarioIdentity usuarioIdentity)
        {
            var produtoEmpresaReferenciaFiltro = produtoEmpresaReferencia.Select(s => new global::MongoDB.Bson.ObjectId(s)).ToList();
            var produtosProduzidosEmpresa = _produtoServicoEmpresaRepositoryRead.ObterProdutosProduzidosPreenchidos(produtoEmpresaReferenciaFiltro);

            // A single replacement entry is built from the destination product. Its description is
            // "CodigoInterno-Descricao", its loss is 0 and its default quantity is 1. Its type is
            // MateriaPrima when TipoItem.Codigo is 1, otherwise ProdutoAcabado.
            var materiaPrima = MateriaPrima
                .Criar()
                .ComDescricao($"{materiaPrimaDestino.ProdutoServico.CodigoInterno}-{materiaPrimaDestino.ProdutoServico.Descricao}")
                .ComPercentualPerda(0.0m)
                .ComPrecoCusto(materiaPrimaDestino.ValorCusto)
                .ComProdutoReferencia(materiaPrimaDestino.ProdutoServico.Id)
                .ComUnidadeMedida(materiaPrimaDestino.ProdutoServico.UnidadeMedida.Sigla)
                .ComQuantidade(decimal.One)
                .ComTipo(materiaPrimaDestino.ProdutoServico.TipoItem.Codigo == 1 ? Infrastructure.Crosscutting.Enum.TipoProdutoServico.MateriaPrima : Infrastructure.Crosscutting.Enum.TipoProdutoServico.ProdutoAcabado)
                .ComObservacao(materiaPrimaDestino.ProdutoServico.Observacao.IsEmptyUseNull())
                .Build();

            foreach (var produtoProduzidoEmpresa in produtosProduzidosEmpresa)
            {
                foreach (var etapaProducao in produtoProduzidoEmpresa.FichaTecnica.EtapasProducao)
                {
                    // Steps that do not contain the origin id are skipped, so their material lists
                    // stay as they are.
                    if (etapaProducao.MateriasPrimas.Any(m => m.ProdutoReferencia.ToString() == materiaPrimaOrigem.ProdutoServico.Id))
                    {
                        var materiasPrimas = etapaProducao.MateriasPrimas.Select(m =>
                        {
                            // Matching entries are compared by id string, and every other entry is
                            // kept unchanged. A quantity of zero keeps the replaced entry's own
                            // quantity: with quantity 0 and an old entry of 2.5 the result is 2.5,
                            // and with quantity 3 it is 3.
                            return m.ProdutoReferencia.ToString() == materiaPrimaOrigem.ProdutoServico.Id
                                ? materiaPrima.ComQuantidade(quantidade == decimal.Zero ? m.Quantidade : quantidade)
                                : m;
                        }).ToList();
                        etapaProducao.ComMateriasPrimas(materiasPrimas);
                    }
                }
            }

            // Every loaded product is updated, including products where no step matched.
            foreach (var prodproduzido in produtosProduzidosEmpresa)
            {
                _produtoServicoEmpresaRepositoryWrite.Update(prodproduzido);
            }

            return ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(produtosProduzidosEmpresa);
        }

        /// <summary>
        /// Loads the root produced product and flattens it and all of its produced sub-products,
        /// depth first, into one list of dtos.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosProduzidos(string produtoEmpresaReferencia)
        {
            var produtoProduzidoEmpresa = _produtoServicoEmpresaRepositoryRead.ObterProdutosProduzidosPreenchidos(new List<ObjectId> { produtoEmpresaReferencia.TryParseReferencia() }).FirstOrDefault();
            var produtosProduzidosEmpresa = new List<ProdutoProduzidoEmpresa>();

            this.ObterProdutosProduzidos(produtoProduzidoEmpresa, produtosProduzidosEmpresa);

            return ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(produtosProduzidosEmpresa);
        }

        /// <summary>
        /// Stops on null and descends only into ProdutoProduzidoEmpresa instances. A sub-product
        /// used by several raw-material entries is added once for each use, because the list is
        /// never checked for duplicates.
        /// </summary>
        public void ObterProdutosProduzidos(ProdutoProduzidoEmpresa produtoProduzidoEmpresa, List<ProdutoProduzidoEmpresa> produtosProduzidosEmpresa)
        {
            if (produtoProduzidoEmpresa.IsNull())
            {
                return;
            }

            if (produtoProduzidoEmpresa.Is<ProdutoProduzidoEmpresa>())
            {
                // The product is reloaded by Id, so the recipe walked below comes from
                // ObterProdutosProduzidosPreenchidos rather than from the passed instance.
                produtoProduzidoEmpresa = RetornarProdutoProduzidoEmpresa(produtoProduzidoEmpresa.Id.ToString());
                produtosProduzidosEmpresa.Add(produtoProduzidoEmpresa);
                foreach (var etapaProducao in produtoProduzidoEmpresa.FichaTecnica.EtapasProducao)
                {
                    foreach (var materiaPrima in etapaProducao.MateriasPrimas)
                    {
                        ObterProdutosProduzidos(materiaPrima.ProdutoServicoEmpresa.To<ProdutoProduzidoEmpresa>(), produtosProduzidosEmpresa);
                    }
                }
            }
        }

        /// <summary>
        /// Every active finished product of the user is projected to a dto before filtering.
        /// Filtering is then done in memory, keeping products whose recipe has any raw material
        /// whose ProdutoReferencia string exactly equals the given reference.
        /// </summary>
        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutosProduzidosPorMateriaPrima(string produtoEmpresaReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var pps = _produtoServicoEmpresaRepositoryRead
                .Find(ProdutoServicoSpecifications.PorTipo(ProdutoServicoSpecifications.Ativo(), Infrastructure.Crosscutting.Enum.TipoProdutoServico.ProdutoAcabado), usuarioIdentity)
            .Select(x => ProdutoServicoEmpresaProjection.ProjectedAsDto(x))
                .Where(x => x.ProdutoEmpresa.FichaTecnica.EtapasProducao.Any(e => e.MateriasPrimas.Any(m => m.ProdutoReferencia == produtoEmpresaReferencia)))
                .ToList();

            return pps;
        }

        /// <summary>
        /// Recomputes raw-material costs one level down the chain and saves only this product. A
        /// produced sub-product contributes its recipe's ValorCustoMateriaPrima, and any other
        /// product contributes its ValorCusto. Example: a sub-product whose recipe totals 40 sets
        /// the cost to 40, whatever its own ValorCusto is.
        /// </summary>
        public void AtualizarCustosMateriasPrimasCadeia(ObjectId produtoProduzidoEmpresaReferencia)
        {
            var referencias = new List<ObjectId>() { produtoProduzidoEmpresaReferencia };
            var produtoProduzidoEmpresa = _produtoServicoEmpresaRepositoryRead.ObterProdutosProduzidosPreenchidos(referencias).FirstOrDefault();

            foreach (var etapaProducao in produtoProduzidoEmpresa.FichaTecnica?.EtapasProducao)
            {
                foreach (var materiaPrima in etapaProducao?.MateriasPrimas)
                {
                    materiaPrima.ComPrecoCusto(materiaPrima.ProdutoServicoEmpresa.Is<ProdutoProduzidoEmpresa>()
                            ? materiaPrima.ProdutoServicoEmpresa.To<ProdutoProduzidoEmpresa>()
                                .FichaTecnica.ValorCustoMateriaPrima
                            : materiaPrima.ProdutoServicoEmpresa.ValorCusto);
                }
            }

            _produtoServicoEmpresaRepositoryWrite.Update(produtoProduzidoEmpresa);
        }

        /// <summary>
        /// Returns the first filled produced product for the reference, or null when the query
        /// returns none.
        /// </summary>
        private ProdutoProduzidoEmpresa RetornarProdutoProduzidoEmpresa(string produtoEmpresaReferencia)
        {
            var referencias = new List<ObjectId> { produtoEmpresaReferencia.TryParseReferencia() };
            var produtoProduzidoEmpresa = _produtoServicoEmpresaRepositoryRead.ObterProdutosProduzidosPreenchidos(referencias).FirstOrDefault();
            return produtoProduzidoEmpresa;
        }

        /// <summary>
        /// Prices are looked up by the PrecoReferencia of each of the company's products in one
        /// GetIn call. Any exception is caught and only its message is stored in Exception, with
        /// Data left unset, so callers must check Exception.
        /// </summary>
        public async Task<ApiData<IEnumerable<PrecoDto>>> ObterPrecos(IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<IEnumerable<PrecoDto>>();
            try
            {
                var produtoServicoEmpresa = await _produtoServicoEmpresaRepositoryRead.FindAsync(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(usuarioIdentity.IdEmpresa));

                var precos = _precoRepositoryRead
                    .GetIn(x => x.Id, produtoServicoEmpresa.Select(p => p.PrecoReferencia));

                result.Data = PrecoProjection.ProjectedAsCollectionDto(precos);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// The company's own Pessoa record supplies the IBGE code of the state in its main national
        /// address, which is passed to the tax query. The other arguments are passed as they stand.
        /// </summary>
        public IEnumerable<ConsultaProdutoDto> ObterConsultasProduto(IUsuarioIdentity usuarioIdentity)
        {
            var pessoa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());

            // The query runs immediately, but the mapping below is deferred by Select and runs
            // each time the result is enumerated. Ativo becomes "Sim" or "Não", CEST is reduced to
            // digits, non-printable characters are removed from the description, and CST codes are
            // converted to int.
            return _produtoServicoEmpresaRepositoryRead.ObterListaProdutosComTributos(
                6,
                pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge,
                pessoa.Id.ToString(),
                false,
                null
            ).Select(x => new ConsultaProdutoDto
            {
                Ativo = x.Ativo ? "Sim" : "Não",
                CodigoBarras = x.CodigoBarras.ToStringEmptyWhenNull(),
                IdProdutoServicoEmpresa = x.Id.ToStringEmptyWhenNull(),
                Descricao = x.Descricao.RemoverCaracteresNaoImprimiveis().ToStringEmptyWhenNull(),
                CestBase = x.Cest.ApenasNumeros().ToStringEmptyWhenNull(),
                NcmBase = x.Ncm.ToStringEmptyWhenNull(),
                CfopBase = x.Cfop.ToStringEmptyWhenNull(),
                CstCofinsBase = x.CstCofins.ToInt(),
                AliquotaCofinsBase = x.PercentualCofins,
                CstPisBase = x.CstPis.ToInt(),
                AliquotaPisBase = x.PercentualPis,
                CstIcmsBase = x.Cst.ToInt(),
                AliquotaIcmsBase = x.PercentualIcms,
                TributacaoEcfBase = x.TributacaoEcf,
                AliquotaIcmsEcfBase = x.PercentualIcmsEcf,
                DataUltimaConsultaTributaria = x.DataUltimaConsultaTributaria
            });
        }
    }
}
