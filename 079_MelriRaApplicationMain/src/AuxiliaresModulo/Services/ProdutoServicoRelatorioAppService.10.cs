/*
 * Builds report rows about products and services: a consolidated price list, sale-price change
 * history, manual stock adjustments, serial-controlled stock and products made from a given raw
 * material. Each method picks a specification from its string arguments, reads entities through
 * the read repositories held by the partial class, and projects them into report DTOs. No method
 * depends on another having run first. The serial and raw-material reports return deferred LINQ
 * queries, so their filtering runs only when the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class ProdutoServicoRelatorioAppService : IProdutoServicoRelatorioAppService
    {
        public async Task<IEnumerable<ProdutoServicoPrecoEmpresaDto>> ObterListaPrecosProdutoServicoConsolidado(string subgrupoReferencia)
        {
            // A null or empty subgroup selects all active items. Otherwise the active
            // specification is narrowed by the parsed subgroup reference.
            var especificacao = string.IsNullOrEmpty(subgrupoReferencia)
                ? ProdutoServicoSpecifications.Ativo()
                : ProdutoServicoSpecifications.PorSubGrupo(ProdutoServicoSpecifications.Ativo(), HelperObjectId.TryParseReferencia(subgrupoReferencia));

            var produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.Find(especificacao);
            // Active issuing companies are loaded once. Each price row is then matched in memory
            // by comparing its EmpresaReferencia with a company Id to fill NomeEmpresa.
            var empresas = await _pessoaRepositoryRead.FindAsync(PessoaSpecifications.PorAtivo(PessoaSpecifications.PorEmitente()));

            return produtosServicosEmpresa.Select(x => new ProdutoServicoPrecoEmpresaDto
            {
                Descricao = x.ProdutoServico.Descricao,
                PrecoCompra = x.Preco.PrecoCompra,
                PrecoVenda = x.Preco.PrecoVendaVigente,
                EmpresaReferencia = x.EmpresaReferencia.ToStringEmptyWhenNull(),
                NomeEmpresa = empresas.Where(y => y.Id == x.EmpresaReferencia).FirstOrDefault().NomeFantasia
            }).ToListEmptyWhenNull();
        }

        public IEnumerable<ProdutoServicoEmpresaHistoricoAlteracaoPrecoDto> ObterHistoricoAlteracaoPrecos(DateTime dataInicial, DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity)
        {
            // Only ItemPrecoVenda history entries in the period are read. ToListEmptyWhenNull lets
            // the Any check below run on a list, never on null.
            var precoHistoricos = _precoRepositoryRead.ObterPrecoHistoricoPeriodo<ItemPrecoVenda>(dataInicial, dataFinal).ToListEmptyWhenNull();

            // Returning early skips the product query when no price changed in the period.
            if (!precoHistoricos.Any()) return Enumerable.Empty<ProdutoServicoEmpresaHistoricoAlteracaoPrecoDto>();

            // Groups the changes by price reference and sorts each group by date ascending. For
            // example, changes to one price dated the 10th and the 3rd become [3rd, 10th]. The
            // dictionary keys are the price references passed to the product lookup.
            var itensPorPreco = precoHistoricos.GroupBy(x => x.PrecoReferencia).ToDictionary(x => x.Key,
                    x => x.OrderBy(y => y.Data).Select(y => new ProdutoServicoEmpresaHistoricoAlteracaoPrecoItemDto
                    {
                        Data = y.Data,
                        PrecoVenda = y.Preco,
                        NomeUsuario = y.NomeUsuario.ToStringEmptyWhenNull()
                    }).ToListEmptyWhenNull());

            // The lookup is limited to the user's company. The itensPorPreco indexer needs every
            // returned item's PrecoReferencia to be one of the keys passed in.
            return _produtoServicoEmpresaRepositoryRead.FindAtivosPorPrecoReferencia(itensPorPreco.Keys.ToList(), HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa))
                .Select(x => new ProdutoServicoEmpresaHistoricoAlteracaoPrecoDto
                {
                    CodigoInterno = x.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                    CodigoBarras = x.ProdutoServico.ProdutoServicoProxy.CodigoBarras.ToStringEmptyWhenNull(),
                    Descricao = x.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                    ItensPreco = itensPorPreco[x.PrecoReferencia]
                }).ToListEmptyWhenNull();
        }

        public IEnumerable<AlteracaoEstoqueMeiDto> ObterAlteracoesEstoqueMei(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia)
        {
            // An empty reference selects every active product; otherwise one item is found by id.
            // OfType<ProdutoEmpresa> keeps only product entries, whose Estoque is read below.
            var produtosEmpresas = (string.IsNullOrEmpty(produtoServicoEmpresaReferencia)
                ? _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorAtivoProduto())
                : _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorProdutoServicoId(produtoServicoEmpresaReferencia)))
                .OfType<ProdutoEmpresa>().ToListEmptyWhenNull();

            var dto = new List<AlteracaoEstoqueMeiDto>();

            // Runs one adjustment query per product, keyed by the stock id as a string. Each
            // adjustment row copies that product's description and internal code.
            foreach (var item in produtosEmpresas)
            {
                dto.AddRange(_estoqueQuantidadeRepositoryRead.ObterAjusteManual(dataInicial, dataFinal, item.Estoque.Id.ToString()).Select(x =>
                 new AlteracaoEstoqueMeiDto
                 {
                     QuantidadeAnterior = x.QuantidadeAnterior,
                     QuantidadeInformada = x.QuantidadeInformada,
                     Quantidade = x.Quantidade,
                     NomeUsuario = x.NomeUsuario,
                     DataAlteracao = x.DataInclusao,
                     Descricao = item.ProdutoServico.Descricao,
                     CodigoInterno = item.ProdutoServico.CodigoInterno
                 }));
            }

            return dto.ToList();
        }

        public IEnumerable<ProdutoSerialDto> ObterProdutosComControleSerial(string produtoServicoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // An empty reference lists all active products. Otherwise the reference is matched
            // against id, internal code or barcode, with the user identity passed to the
            // repository.
            var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.Find(string.IsNullOrEmpty(produtoServicoReferencia)
                ? ProdutoServicoSpecifications.PorAtivoProduto()
                : ProdutoServicoSpecifications.AtivoPorIdCodigoInternoCodigoBarras(produtoServicoReferencia),
                usuarioIdentity, null).OfType<ProdutoEmpresa>();

            // Keeps only products whose stock is EstoqueSerial with a positive total. The serial
            // text joins the codes of items that still have quantity, for example "A1  |  A2".
            return produtosEmpresa
                .Where(x => x.Estoque is EstoqueSerial && x.Estoque.Quantidade > decimal.Zero)
                .Select(item => new ProdutoSerialDto
                {
                    CodigoInterno = item.Produto.CodigoInterno,
                    Descricao = item.Produto.Descricao.RemoverCaracteresNaoImprimiveis(),
                    PrecoVenda = item.Preco.PrecoVendaVigente,
                    Quantidade = item.Estoque.Quantidade,
                    SeriaisToText = string.Join("  |  ", item.Estoque.To<EstoqueSerial>()
                                    .Itens.OfType<ItemEstoqueSerial>()
                                    .Where(x => x.Quantidade > 0).Select(x => x.Codigo)),
                });
        }

        public IEnumerable<MateriaPrimaRelatorioDto> ObterProdutosProduzidosPorMateriaPrimaUtilizada(string produtoServicoEmpresaReferencia,
           IUsuarioIdentity usuarioIdentity)
        {
            // Selects active produced items of the user's company whose technical sheet uses the
            // given raw material in any production stage. Quantidade adds that material's quantity
            // across all stages: 2 in one stage and 3 in another gives 5.
            return _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorTipo(ProdutoServicoSpecifications.Ativo(),
                   Infrastructure.Crosscutting.Enum.TipoProdutoServico.Produzido))
                   .Where(x => x.EmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)))
                   .OfType<ProdutoProduzidoEmpresa>()
                   .Where(x => x.FichaTecnica.EtapasProducao.Any(y => y.MateriasPrimas.Any(a => a.ProdutoReferencia.Equals(HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia)))))
                   .Select(x => new MateriaPrimaRelatorioDto
                   {
                       CodigoInternoProdutoProduzido = x.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                       DescricaoProdutoProduzido = x.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                       Quantidade = x.FichaTecnica.EtapasProducao.Sum(y => y.MateriasPrimas.Where(a => a.ProdutoReferencia.Equals(HelperObjectId.TryParseReferencia(produtoServicoEmpresaReferencia))).Sum(a => a.Quantidade))
                   });
        }
    }
}
