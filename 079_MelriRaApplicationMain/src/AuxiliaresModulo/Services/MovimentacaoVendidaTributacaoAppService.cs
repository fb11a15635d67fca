/*
 * Builds a tax breakdown of one company's outbound sales for PIS, COFINS and CST or CSOSN
 * reporting. Matching fiscal items from the company's filtered movements are paired with their
 * product. They are then grouped by product, tax codes, NCM or NBS code, tax-substitution
 * specifier, CFOP and emission date. Each group is summed into one
 * ItemMovimentadoTributacaoPisCofinsDto.
 */
using System;
using System.Linq;

using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Unidades;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core.Attributes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Specifications;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Unidades.Specifications;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Specifications;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MongoDB.Bson;
using MoreLinq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoVendidaTributacaoAppService : IMovimentacaoVendidaTributacaoAppService
    {
        #region GerarListagemCupons

        /// <summary>
        /// Runs under the UnitOfWork and Publico attributes and returns one row per distinct
        /// combination of product, tax attributes and calendar day.
        /// </summary>
        [UnitOfWork]
        [Publico]
        public MovimentacaosaidaRelatorioDto GerarMovimentacao(RelatorioMovimentacoesFilter filter)
        {
            var movimentacoesRepository = RepositoryFactory.CreateMovimentacoes();            

            // The company's PessoaReferencia scopes the movements, and its Nome and
            // CpfCnpjFormatado go on every row.
            var empresa = RetornarEmpresa(filter.EmpresaReferencia);

            // The caller's Specification is combined with MovimentacaoDeSaida and
            // ImprimirRelatorioMovimentacoes, and each movement of the company is tested against
            // that combination.
            var movimentacaoEstoque =
                movimentacoesRepository.AsQueryable().Where(
                    i => i.EmpresaReferencia.Equals(empresa.PessoaReferencia) && filter.Specification
                        .SatisfiedBy()
                        .And(MovimentacaoSpecification.MovimentacaoDeSaida(),
                            MovimentacaoSpecification.ImprimirRelatorioMovimentacoes()).IsSatisfiedBy(i));

            var produtosServicos = RepositoryFactory.CreateProdutoServico().MatchAs(ProdutoServicoProjection.ExpandDefaultData(), filter.SpecificationProduto());
            
            // Items are kept when not cancelled, moving both stock and finance, and referencing an
            // allowed product. The trailing from clause emits one row per product with the same
            // Id.
            var listaItens =
                from m in movimentacaoEstoque
                from i in m.Itens.OfType<IItemDocumentoFiscal>()
                    .Where(
                        i => !i.Cancelado && i.OperacaoFiscal.MovimentaEstoque && i.OperacaoFiscal.MovimentaFinanceiro &&
                             HelperBool.In(i.ProdutoServico.ProdutoServicoReferencia, produtosServicos.Select(x => x.Id).ToArray()))
                from p in produtosServicos.Where(x => x.Id.Equals(i.ProdutoServico.ProdutoServicoReferencia))
                select new
                {
                    // DataHora is the movement's emission time, and only its date part is used in
                    // the grouping below.
                    Item = i,
                    TipoMovimentacao = m.Tipo,
                    NumeroMovimentacao = m.NumeroMovimentacao,
                    DataHora = m.DataHoraEmissao,
                    Produto = p
                };

            // Items differing in any key field land in separate rows. For example, the same
            // product sold on two days, or under two CFOPs, yields two rows.
            var dados = new MovimentacaosaidaRelatorioDto
            {
                Movimentacoes = (from v in listaItens
                group v by new
                {
                    // CodigoBarras is null when the To<ProdutoHistorico>() conversion yields null,
                    // and NcmnbsCodigo and the substitution specifier come from the item's
                    // IItemDocumentoFiscalLayout40 view.
                    v.Item.ProdutoServico.CodigoInterno,
                    CodigoBarras = v.Item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras,
                    v.Item.ProdutoServico.Descricao,
                    v.Item.CstPisToText,
                    v.Item.CstCofinsToText,
                    v.Item.CstCsosnToText,
                    v.Item.CstPis,
                    v.Item.CstCofins,
                    v.Item.CstCsosn,
                    v.DataHora.Date,
                    v.Item.To<IItemDocumentoFiscalLayout40>().NcmnbsCodigo,
                    v.Item.To<IItemDocumentoFiscalLayout40>().CodigoEspecificadorSubstituicaoTributaria,
                    v.Item.Cfop
                }
                    into arg
                select new ItemMovimentadoTributacaoPisCofinsDto
                {
                    // Two sales of one product on the same day with identical tax codes and CFOP,
                    // with quantities 2 and 3 and totals 20 and 30, produce one row with
                    // Quantidade 5 and Total 50. A null barcode or specifier becomes an empty
                    // string.
                    Empresa = empresa.Nome,
                    CnpjEmpresa = empresa.CpfCnpjFormatado,
                    CodigoInterno = arg.Key.CodigoInterno,
                    CodigoBarras = arg.Key.CodigoBarras ?? string.Empty,
                    Descricao = arg.Key.Descricao,
                    DataHora = arg.Key.Date,
                    CodigoNcmNbs = arg.Key.NcmnbsCodigo,
                    CodigoEspecificadorSubstituicaoTributaria = arg.Key.CodigoEspecificadorSubstituicaoTributaria ?? string.Empty,
                    Cfop = arg.Key.Cfop,
                    Quantidade = arg.Sum(x => x.Item.Quantidade),
                    Total = arg.Sum(x => x.Item.Total),
                    CstPisToText = arg.Key.CstPisToText,
                    CstCofinsToText = arg.Key.CstCofinsToText,
                    CstCsosnToText = arg.Key.CstCsosnToText,
                    CstPis = arg.Key.CstPis,
                    CstCofins = arg.Key.CstCofins,
                    CstCsosn = arg.Key.CstCsosn
                }).ToList()
            };
            // No ordering is applied, so rows come out in the order the grouping produces them.
            return dados;
        }

        #endregion GerarListagemCupons
    }
}
