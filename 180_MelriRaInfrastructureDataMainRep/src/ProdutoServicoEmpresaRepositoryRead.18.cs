/*
 * Builds read-only report data about company products: a detailed product list with stock, the
 * item history of one product, ABC-curve rankings per product or per subgroup, and a dated list of
 * stock records for one supplier. Queries are written either as filter text passed to the XBlack
 * query builders or as LINQ over sequences from GetSession and GetAll, and the results are
 * projected into DTOs. RegrasRelatorioListaProdutos builds the shared filter text that
 * RelatorioListaProdutosDetalhado then extends. Both curve methods follow one pipeline: select
 * concluded sales, join each item to its company product and product, pick one value per
 * classification, group, and place each group sum into the fixed-base intervals from
 * HelperRelatorios.GerarIntervalosBaseFixa. The company in scope is read from
 * IdentityService.UsuarioIdentity.IdEmpresa.
 */
using System;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{

    public partial class ProdutoServicoEmpresaRepositoryRead : RepositoryEmpresaRead<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryRead
    {
        #region Relatórios
        /// <summary>
        /// Returns one ProdutoDto per product row that the query returns. Each DTO carries the
        /// current company's movement list and, when a stock record matches, a single stock entry.
        /// The query takes one of two paths. If nomePessoaOrdenarOS is non-empty, it joins
        /// movements, keeps only products that appear as items of certain movements, sorts by
        /// person name and then by emission date, and reads only page 0 of size 50. Otherwise it
        /// sorts by display description with no paging and can filter by supplier.
        /// </summary>
        public List<ProdutoDto> RelatorioListaProdutosDetalhado(List<ObjectId> listaProdutoEmpresaReferencia = null, ObjectId subGrupoReferencia = default(ObjectId), string centroCustoReferencia = null, bool os = false, string nomePessoaOrdenarOS = null, ObjectId idFornecedor = default(ObjectId))
        {

            // The base filter text is empty when no list, subgroup or cost-centre filter is given.
            // Clauses added below are joined to it with "and".
            var regras = RegrasRelatorioListaProdutos(listaProdutoEmpresaReferencia, subGrupoReferencia, centroCustoReferencia);

            // With the os flag, suspended company products are left out on either path.
            if (os)
                regras += $" and ProdutoServicoEmpresa.Suspenso = false";

            List<Produto> produtos;
            // Only whether this text is present matters here. The sort in this branch uses the
            // joined movement's person name, not this value.
            if (nomePessoaOrdenarOS.IsNotEmpty())
            {
                // This is a second copy of the base rules. The interpolation on the next line
                // reads regrasOS before the += assigns it, so the subquery embeds only the base
                // rules. The outer filter gets the base rules plus the extra clauses. idFornecedor
                // is not applied on this path.
                var regrasOS = RegrasRelatorioListaProdutos(listaProdutoEmpresaReferencia, subGrupoReferencia, centroCustoReferencia);

                // The IN subquery keeps only company products that appear as an item of a movement
                // matching the Tipo and SituacaoTipo values written here and the same base rules.
                regrasOS += $" and ProdutoServicoEmpresa.Suspenso = false and Movimentacao.Tipo =9 and Movimentacao.SituacaoTipo=4 and ProdutoServicoEmpresa._id in(SELECT Itens.ProdutoServicoEmpresaReferencia WHERE Movimentacao._id = Itens.MovimentacaoReferencia AND {regrasOS})";

                // Left joins attach Produto by the product-service id and Movimentacao by the item
                // reference. ExecuteToSet<Produto> then returns the rows as Produto objects.
                produtos = XBlackParasWhere<ProdutoServicoEmpresa, Movimentacao>()
                    .LeftJoin<Produto, ProdutoServicoEmpresa>(r => r.Referencia, t => t.ProdutoServico._id)
                    .LeftJoin<Movimentacao, ProdutoServicoEmpresa>(r => r.Referencia, j => j.ProdutoServicoEmpresaReferencia)
                    .Where(regrasOS)
                    .OrderBy(o => o.Pessoa.Nome)
                    .ThenBy(o => o.DataHoraEmissao)
                    .Page(0, 50)
                    .ExecuteToSet<Produto>();
            }
            else
            {
                // The plain path joins only Produto. No movement is involved, so the sort can use
                // the product's own display description.
                var xBlack = XBlackParasWhere<ProdutoServicoEmpresa>()
                    .LeftJoin<Produto, ProdutoServicoEmpresa>(r => r.Referencia, t => t.ProdutoServico._id);

                // A default ObjectId means no supplier filter. Any other id is written quoted into
                // the filter text.
                if (idFornecedor != default(ObjectId))
                {
                    regras += $" and ProdutoServicoEmpresa.PessoaFornecedorReferencia = '{idFornecedor}'";
                }

                // All matching rows are returned, ordered by DescricaoExibicao.
                produtos = xBlack.Where(regras)
                    .OrderBy(o => o.DescricaoExibicao)
                    .ExecuteToSet<Produto>();
            }

            // The movement session is read here but used only after the products are projected, to
            // build the list shared by every DTO.
            var movimentacoes = GetSession<Movimentacao>();

            // Straight field copy into DTOs. An empty supplier id becomes null instead of its text
            // form. The PIS/COFINS and IPI rates stay null when those objects are null. IdUsuario
            // repeats IdUsuarioCadastro.
            var produtoDtos = produtos.Select(produto => new ProdutoDto()
            {
                Descricao = produto.Descricao,
                DescricaoExibicao = produto.DescricaoExibicao,
                CodigoInterno = produto.CodigoInterno,
                UltimoPrecoVenda = produto.UltimoPrecoVenda,
                UnidadeMedidaComercial = produto.UnidadeMedidaComercialSigla,
                DataHoraCadastro = produto.DataCadastro,
                DataHoraUltimaAlteracao = produto.DataUltimaAlteracao,
                IdUsuarioCadastro = produto.IdUsuarioCadastro,
                IdUsuarioUltimaAlteracao = produto.IdUsuarioUltimaAlteracao,
                IdUsuario = produto.IdUsuarioCadastro,
                DescricaoSubGrupo = produto.DescricaoSubGrupo,
                Piscofins = produto.Piscofins,
                Ipi = produto.Ipi,
                Referencia = produto.Referencia.ToString(),
                PessoaFornecedorReferencia = produto.PessoaFornecedorReferencia == ObjectId.Empty ? null : produto.PessoaFornecedorReferencia.ToString(),
                RequerNumerosSerie = produto.RequerNumerosSerie,
                Suspenso = produto.Suspenso,
                CodigoGtin = produto.EAN,
                BaseMargemLucroReferencia = produto.BaseMargemLucroReferencia,
                MovimentarEstoque = produto.MovimentarEstoque,
                GerarFinanceiro = produto.GerarFinanceiro,
                PesoBruto = produto.PesoBruto,
                PesoLiquido = produto.PesoLiquido,
                AlturaMedida = produto.AlturaMedida,
                LarguraMedida = produto.LarguraMedida,
                ComprimentoMedida = produto.ComprimentoMedida,
                NumeroVolumes = produto.NumeroVolumes,
                TipoVolume = produto.TipoVolume,
                Empresa = produto.Empresa,
                AliquotaICMS = produto.PercentualIcmsInterno,
                AliquotaPISCOFINS = produto.Piscofins?.PercentualTotal,
                AliquotaIPI = produto.Ipi?.AliquotaIpi,
                PercentualAcumuladoUfs = produto.ObterPercentuaisUfs()
            }).ToList();

            // ObjectId's string constructor throws if IdEmpresa is not a valid 24-digit hex id, so
            // this step needs a logged-in identity with a well-formed company id.
            var empresaReferencia = new ObjectId(IdentityService.UsuarioIdentity.IdEmpresa);
            // Every movement of the current company is reduced to its reference and its type cast
            // to TipoMovimentacao. The list is not filtered by product.
            var movimentacaoDto = movimentacoes.Where(p => p.Empresa._id == empresaReferencia).Select(p => new MovimentacaoDto()
            {
                Referencia = p.Referencia.ToString(),
                TipoMovimento = (TipoMovimentacao)p.Tipo,
            }).ToList();

            // Every DTO gets the same list instance. Adding to or removing from one product's
            // Movimentacoes changes what all of them show.
            foreach (var prod in produtoDtos)
            {
                prod.Movimentacoes = movimentacaoDto;
            }

            IEnumerable<Estoque> estoquesProduto;
            // The stock query runs only when there are products. With none, the IN list would hold
            // a single empty quoted value, so an empty list is used instead.
            if (produtos.Count > 0)
            {
                var produtoEmpresaReferencia = produtos.Select(p => p.EstoqueReferencia).ToList();

                // Stock references are quoted and comma-joined, so references a and b give
                // Estoque.Referencia IN ['a','b']. The filter is also limited to the user's
                // company.
                var where = $"{nameof(Estoque)}.{nameof(Estoque.Referencia)} IN ['{string.Join("','", produtoEmpresaReferencia)}'] AND {nameof(Estoque)}.{nameof(Estoque.EmpresaReferencia)} IN ['{IdentityService.UsuarioIdentity.IdEmpresa}']";
                estoquesProduto = Query<Estoque>.XBlack.Where(where).SelectAll().Execute().Get<Estoque>();
            }
            else
            {
                estoquesProduto = new List<Estoque>();
            }

            // Each stock record is matched back to the first product with the same
            // EstoqueReferencia. Records with no such product are skipped.
            foreach (var estoqueProduto in estoquesProduto)
            {
                var produtoEmpresa = produtos.FirstOrDefault(p => p.EstoqueReferencia == estoqueProduto.Referencia);

                if (produtoEmpresa == null)
                    continue;

                // First throws InvalidOperationException if no DTO's Referencia text equals the
                // product-service id of the matched row, so the two ids must line up for every
                // product that has stock.
                var produto = produtoDtos.First(p => p.Referencia == produtoEmpresa.ProdutoServico._id.ToString());
                // The stock record is copied into a DTO. The movement enums EstoqueDestino,
                // EstoqueOrigem and Motivo are stored as their integer values.
                var estoque = new EstoqueDto
                {
                    Referencia = estoqueProduto.Referencia.ToString(),
                    DataHoraUltimaMovimentacao = estoqueProduto.DataHoraUltimaMovimentacao,
                    QuantidadeAnterior = estoqueProduto.QuantidadeAnterior,
                    QuantidadeTotalEstoque = estoqueProduto.QuantidadeTotalEstoque,
                    QuantidadeMaximaEstoque = estoqueProduto.QuantidadeMaximaEstoque,
                    QuantidadeMinimaEstoque = estoqueProduto.QuantidadeMinimaEstoque,
                    Localizacao = estoqueProduto.Localizacao,
                    EmpresaReferencia = estoqueProduto.EmpresaReferencia,
                    MovimentacaoDeEstoque = estoqueProduto.MovimentacaoDeEstoque.Select(m =>
                        new MovimentoEstoqueDto()
                        {
                            DataHoraCadastro = m.DataHoraCadastro,
                            DataHoraMovimentacao = m.DataHoraMovimentacao,
                            Descricao = m.Descricao,
                            EstoqueDestino = (int)m.EstoqueDestino,
                            EstoqueOrigem = (int)m.EstoqueOrigem,
                            Motivo = (int)m.Motivo,
                            Quantidade = m.Quantidade,
                            Referencia = m.Referencia.ToString()

                        }).ToList(),
                    Quantidade = estoqueProduto.Quantidade,
                    QuantidadeCasaDecimal = estoqueProduto.QuantidadeCasaDecimal,
                    QuantidadeMedia = estoqueProduto.QuantidadeMedia,
                    QuantidadeMedidaComercial = estoqueProduto.QuantidadeMedidaComercial,
                    Reserva = estoqueProduto.Reserva
                };
                // The copied Quantidade is replaced by the sum over every fetched stock record
                // with this reference. For example, two records of 3 and 5 give 8.
                var quantidadeEstoque = estoquesProduto.Where(x => x.Referencia == produtoEmpresa.EstoqueReferencia).Sum(sum => sum.Quantidade);
                estoque.Quantidade = quantidadeEstoque;
                // A new list is created on every match, so if several stock records map to one
                // product, only the last one processed stays in Estoques.
                produto.Estoques = new List<EstoqueDto>();
                produto.Estoques.Add(estoque);

            }

            // Products with no matching stock keep whatever Estoques the DTO was created with.
            return produtoDtos;
        }

        /// <summary>
        /// Builds filter text from up to three optional criteria and returns an empty string when
        /// all are left at their defaults. Each clause after the first is joined with " and". For
        /// example, product list [x] and subgroup s with one child c1 give "
        /// ProdutoServicoEmpresa._id IN ['x'] and Produto.SubGrupoProdutoServicoReferencia IN
        /// ['s','c1']".
        /// </summary>
        private string RegrasRelatorioListaProdutos(List<ObjectId> listaProdutoEmpresaReferencia = null, ObjectId subGrupoReferencia = default(ObjectId), string centroCustoReferencia = null)
        {
            var regras = string.Empty;

            // The null-conditional makes both a null list and an empty list add nothing, because
            // null > 0 is false.
            if (listaProdutoEmpresaReferencia?.Count > 0)
            {
                regras += " ProdutoServicoEmpresa._id IN ['" + string.Join("','", listaProdutoEmpresaReferencia) + "']";
            }

            if (subGrupoReferencia != default(ObjectId))
            {
                if (!regras.IsEmpty())
                    regras += " and";

                try
                {
                    // The requested subgroup is always part of the IN list, whether or not it has
                    // children.
                    List<ObjectId> idsSubGrupos = new List<ObjectId> { subGrupoReferencia };

                    // Only the direct children of the subgroup, within the user's company, are
                    // fetched. Children of those children are not included.
                    var idsSubGruposCol = new XBlackQuery<SubGrupoProdutoServico>()
                        .WhereIdEmpresa()
                        .Where($"{nameof(SubGrupoProdutoServico)}.{nameof(SubGrupoProdutoServico.SubGrupoPaiReferencia)} = '{subGrupoReferencia}'")
                        .Execute()
                        .Get<SubGrupoProdutoServico>()
                        .Select(x => x.Referencia)
                        .ToList();

                    if (idsSubGruposCol.Any())
                        idsSubGrupos.AddRange(idsSubGruposCol);

                    regras += $" Produto.SubGrupoProdutoServicoReferencia IN ['{string.Join("','", idsSubGrupos)}']";
                }
                catch (Exception ex)
                {

                    throw;
                }

            }

            // Any non-null text adds the clause, even an empty one. The id written is whatever
            // TryParse put in its out value, because the returned success flag is not checked.
            if (centroCustoReferencia != null)
            {
                if (!regras.IsEmpty())
                    regras += " and";

                ObjectId centroCustoId;
                ObjectId.TryParse(centroCustoReferencia, out centroCustoId);
                regras += $" Produto.CentroCustoReferencia = '{centroCustoId}'";

            }

            return regras;
        }

        /// <summary>
        /// Lists the non-cancelled items that reference the given company product, taken from
        /// concluded movements whose first Concluido history entry falls on or between the two
        /// dates. Only the date parts are compared, so both bounds include the whole day. The
        /// result is a deferred sequence that runs when it is enumerated.
        /// </summary>
        public IEnumerable<MovimentacaoProdutoServicoItemDto> RelatorioMovimentacaoProdutoServico(DateTime dataInicial, DateTime dataFinal, ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            var movimentacoes = GetSession<Movimentacao>();
            // Without a Concluido history entry, the ?. gives null, and comparing null with a date
            // is false, so the movement is excluded.
            var movimentacoesConcluidas = movimentacoes.Where(x => x.Situacao is Concluido
                                                                && x.Historicos.FirstOrDefault(h => h.SituacaoMovimentacao is Concluido)?.DataHora.Date >= dataInicial.Date
                                                                && x.Historicos.FirstOrDefault(h => h.SituacaoMovimentacao is Concluido)?.DataHora.Date <= dataFinal.Date);

            // Only NfeEnt and NfceEnt are labelled "Entrada"; every other type becomes "Saída".
            // DataEfetivacao uses the emission time for Contingencia and otherwise the first
            // Concluido entry, or DateTime.MinValue. DataEntradaSaida falls back to the emission
            // time when there is no NotaFiscal value. MovimentaEstoque is true when no fiscal
            // operation can be read.
            return movimentacoesConcluidas.SelectMany(movimentacao => movimentacao.Itens.Where(x => !x.Cancelado && x.ProdutoServicoEmpresaReferencia.Equals(produtoServicoEmpresa.Id)).Select(item => new MovimentacaoProdutoServicoItemDto
            {
                Pessoa = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                NumeroDocumento = movimentacao.Numero,
                TipoMovimento = (movimentacao.Tipo == TipoMovimentacao.NfeEnt || movimentacao.Tipo == TipoMovimentacao.NfceEnt) ? "Entrada" : "Saída",
                DataEmissao = movimentacao.DataHoraEmissao,
                DataEfetivacao = movimentacao.Situacao is Contingencia ? movimentacao.DataHoraEmissao : movimentacao.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao is Concluido)?.DataHora ?? DateTime.MinValue,
                DataEntradaSaida = movimentacao.To<NotaFiscal>()?.DataHoraEntradaSaida ?? movimentacao.DataHoraEmissao,
                Preco = item.PrecoUnitario,
                Quantidade = item.Quantidade,
                Desconto = item.TotalDesconto,
                Total = item.Total,
                TotalLiquido = item.TotalLiquido,
                Cfop = item.To<IItemDocumentoAuxiliar>()?.OperacaoFiscal?.Cfop?.Cfop.ToStringEmptyWhenNull(),
                MovimentaEstoque = item.To<IItemDocumentoAuxiliar>()?.OperacaoFiscal?.MovimentaEstoque ?? true
            }));
        }
        #endregion

        #region Curva ABC

        /// <summary>
        /// Ranks products for an ABC curve. Sales are filtered, each item is valued according to
        /// classificacao, items are grouped by product code, and each group sum is placed into an
        /// interval whose Grupo becomes PercentualAcumulado. Under Desconto, the groups are merged
        /// into one row per interval. With consolidado, items of every company are counted;
        /// otherwise only the user's company.
        /// </summary>
        public IEnumerable<ProdutoCurvaAbcDto> RelatorioCurvaAbc(DateTime dataInicial, DateTime dataFinal, ClassificacaoCurvaAbc classificacao, string subgrupoReferencia, bool consolidado)
        {
            var usuarioIdentity = IdentityService.UsuarioIdentity;
            var movimentacoes = GetSession<Movimentacao>();
            // Keeps concluded movements of the six sale types, concluded within the date range. A
            // movement passes if IsNotNota is true, or if it is a NotaFiscal with normal finality
            // and the Venda base nature. Items pass only if they are not cancelled and their
            // fiscal operation moves stock.
            var itensMovimentacao = movimentacoes.Where(movimentacao => movimentacao.Situacao is Concluido
                    && movimentacao.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao is Concluido).DataHora.Date >= dataInicial.Date
                    && movimentacao.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao is Concluido).DataHora.Date <= dataFinal.Date
                    && (movimentacao.Tipo == TipoMovimentacao.NfeSai
                        || movimentacao.Tipo == TipoMovimentacao.NfceSai
                        || movimentacao.Tipo == TipoMovimentacao.DeVendaPdv
                        || movimentacao.Tipo == TipoMovimentacao.DeVendaOs
                        || movimentacao.Tipo == TipoMovimentacao.Venda
                        || movimentacao.Tipo == TipoMovimentacao.VendaOs)
                    && (movimentacao.IsNotNota()
                        || ((NotaFiscal)movimentacao).FinalidadeEmissaoNfe.Codigo == (int)FinalidadeEmissaoNfe.Normal
                        && ((NotaFiscal)movimentacao).NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Venda)
                   )
                .SelectMany(movimentacao => movimentacao.Itens
                    .Where(item => !item.Cancelado && item.To<IItemDocumentoFiscal>().OperacaoFiscal.MovimentaEstoque)
                    .Select(item => new
                    {
                        movimentacao,
                        item = (IItemDocumentoFiscal)item
                    })
                );

            // These are inner joins, so items without a matching company product or product are
            // dropped. ObjectId.Parse throws on a malformed company id or a malformed non-empty
            // subgroup id. An empty subgroup text disables the subgroup filter.
            var itens = itensMovimentacao.Join(GetSession<ProdutoEmpresa>(),
                    arg => arg.item.ProdutoServicoEmpresaReferencia,
                    empresa => empresa.Referencia,
                    (arg, empresa) => new { arg.movimentacao, arg.item, produtoEmpresa = empresa })
                .Where(a => consolidado
                    || a.produtoEmpresa.EmpresaReferencia == ObjectId.Parse(usuarioIdentity.IdEmpresa)
                )
                .Join(GetSession<Produto>(),
                    produtoEmpresa => produtoEmpresa.produtoEmpresa.ProdutoServicoReferencia,
                    produto => produto.Referencia,
                    (a, produto) => new { a.movimentacao, a.item, a.produtoEmpresa, produto })
                .Where(a => string.IsNullOrEmpty(subgrupoReferencia) || a.produto.SubGrupoReferencia == ObjectId.Parse(subgrupoReferencia));


            // Gives each row one value per classification. CodigoReferencia takes the company's
            // code and description instead of the product's. Valor is the unit price for Custo,
            // the returned IPI for Devolucao, and the item total otherwise. Under Estoque, the
            // full EstoqueQuantidade session is read again for each row.
            var produtos = itens.Select(x => new
            {
                CodigoInterno = classificacao == ClassificacaoCurvaAbc.CodigoReferencia ? x.produtoEmpresa.CodigoReferencia : x.produto.CodigoInterno,
                Descricao = classificacao == ClassificacaoCurvaAbc.CodigoReferencia ? x.produtoEmpresa.Descricao : x.produto.Descricao,
                SubGrupoReferencia = x.produto.SubGrupoReferencia,
                Valor = classificacao == ClassificacaoCurvaAbc.Custo ? x.item.PrecoUnitario
                   : classificacao == ClassificacaoCurvaAbc.Devolucao ? x.item.TotalIpiDevolvido
                   : x.item.Total,
                ValorDesconto = classificacao == ClassificacaoCurvaAbc.Desconto ? x.item.TotalDesconto : 0,
                ValorDevolucao = classificacao == ClassificacaoCurvaAbc.Devolucao ? x.item.TotalIpiDevolvido : 0,
                EstoqueAtual = classificacao == ClassificacaoCurvaAbc.Estoque ? x.produtoEmpresa.ObterEstoqueAtual(GetSession<EstoqueQuantidade>().ToList()) : 0,
                PercentualLucro = classificacao == ClassificacaoCurvaAbc.Lucro ? x.item.TotalLucro : 0,
                QuantidadeVendida = classificacao == ClassificacaoCurvaAbc.Quantidade ? x.item.Quantidade : 0,
                PrecoVenda = x.item.PrecoUnitario
            });

            // Rows are grouped by the code chosen above, so under CodigoReferencia two products
            // that share a company code form one group.
            var produtoGroups = produtos.GroupBy(c => c.CodigoInterno).ToList();
            IReadOnlyList<GrupoBaseFixaDto> intervalos;

            // The interval range comes from the largest group sum: the stock sum under Estoque,
            // and the Valor sum for every other classification, even when the group sum computed
            // below uses another field.
            if(produtos.Any())
            {
                var maxValor = classificacao == ClassificacaoCurvaAbc.Estoque
                                ? produtoGroups.Max(r => r.Sum(item => item.EstoqueAtual))
                                : produtoGroups.Max(r => r.Sum(item => item.Valor));
                
                intervalos = HelperRelatorios.GerarIntervalosBaseFixa(maxValor);
            }
            else
            {
                // With no rows there are no groups, so the empty interval list is never searched.
                intervalos = new List<GrupoBaseFixaDto>();
            }

            var retorno = new List<ProdutoCurvaAbcDto>();
            foreach (var produtoGroup in produtoGroups)
            {

                // Picks the field to sum for the classification. Custo sums PrecoVenda. Saida and
                // any classification not listed here both sum Valor.
                var sumValor = classificacao == ClassificacaoCurvaAbc.Estoque
                    ? produtoGroup.Sum(p => p.EstoqueAtual)
                    : classificacao == ClassificacaoCurvaAbc.Custo
                        ? produtoGroup.Sum(r => r.PrecoVenda)
                        : classificacao == ClassificacaoCurvaAbc.Desconto
                            ? produtoGroup.Sum(p => p.ValorDesconto)
                            : classificacao == ClassificacaoCurvaAbc.Devolucao
                                ? produtoGroup.Sum(p => p.ValorDevolucao)
                                : classificacao == ClassificacaoCurvaAbc.Lucro
                                    ? produtoGroup.Sum(p => p.PercentualLucro)
                                    : classificacao == ClassificacaoCurvaAbc.Quantidade
                                        ? produtoGroup.Sum(p => p.QuantidadeVendida)
                                        : classificacao == ClassificacaoCurvaAbc.Saida
                                            ? produtoGroup.Sum(p => p.Valor)
                                            : produtoGroup.Sum(p => p.Valor);

                // Desconto builds one row per interval and adds each group's sum to it. For
                // example, two groups with discounts of 10 and 15 in the same interval give one
                // row with Valor 25 and no code or description.
                if (classificacao == ClassificacaoCurvaAbc.Desconto)
                {
                    // A group sum that falls inside no interval is left out of the result.
                    var intervalo = intervalos.FirstOrDefault(p => p.IntervaloInicial <= sumValor && p.IntervaloFinal >= sumValor);
                    if (intervalo == null) continue;

                    var percentualAcumulado = intervalo.Grupo;
                    var produtoExistente = retorno.FirstOrDefault(produto => produto.PercentualAcumulado == percentualAcumulado);

                    if (produtoExistente != null)
                    {
                        produtoExistente.Valor += sumValor;
                    }
                    else
                    {
                        retorno.Add(new ProdutoCurvaAbcDto
                        {
                            PercentualAcumulado = percentualAcumulado,
                            Valor = sumValor
                        });
                    }
                }
                else
                {
                    // Every other classification gives one row per group, and the description
                    // comes from the group's first row.
                    var intervalo = intervalos.FirstOrDefault(p => p.IntervaloInicial <= sumValor && p.IntervaloFinal >= sumValor);
                    if (intervalo == null) continue;

                    retorno.Add(new ProdutoCurvaAbcDto
                    {
                        CodigoInterno = produtoGroup.Key,
                        Descricao = produtoGroup.First().Descricao,
                        Valor = sumValor,
                        PercentualAcumulado = intervalo.Grupo
                    });
                }

            }

            return retorno;
        }

        /// <summary>
        /// Same ABC pipeline as RelatorioCurvaAbc, with three differences. It groups by product
        /// subgroup. NotaFiscal movements are kept when they have normal finality and their base
        /// nature is none of five excluded kinds. An inner join with SubGrupoProdutoServico drops
        /// products whose subgroup is not found.
        /// </summary>
        public IEnumerable<GrupoCurvaAbcDto> RelatorioCurvaAbcGrupo(DateTime dataInicial, DateTime dataFinal, ClassificacaoCurvaAbc classificacao, bool consolidado)
        {
            var usuarioIdentity = IdentityService.UsuarioIdentity;
            var movimentacoes = GetSession<Movimentacao>();
            // The sale types and the concluded-date window are the same as in the per-product
            // curve. Only the NotaFiscal condition changes: it excludes base natures instead of
            // requiring Venda.
            var itensMovimentacao = movimentacoes.Where(movimentacao => movimentacao.Situacao is Concluido
                    && movimentacao.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao is Concluido).DataHora.Date >= dataInicial.Date
                    && movimentacao.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao is Concluido).DataHora.Date <= dataFinal.Date
                    && (movimentacao.Tipo == TipoMovimentacao.NfeSai
                        || movimentacao.Tipo == TipoMovimentacao.NfceSai
                        || movimentacao.Tipo == TipoMovimentacao.DeVendaPdv
                        || movimentacao.Tipo == TipoMovimentacao.DeVendaOs
                        || movimentacao.Tipo == TipoMovimentacao.Venda
                        || movimentacao.Tipo == TipoMovimentacao.VendaOs)
                    && (movimentacao.IsNotNota()
                    	|| (((NotaFiscal)movimentacao).FinalidadeEmissaoNfe.Codigo == (int)FinalidadeEmissaoNfe.Normal
                			&& ((NotaFiscal)movimentacao).NaturezaOperacao.TipoBaseNaturezaOperacao != TipoBaseNaturezaOperacao.DevolucaoVenda
                            && ((NotaFiscal)movimentacao).NaturezaOperacao.TipoBaseNaturezaOperacao != TipoBaseNaturezaOperacao.VendaDevolvida
                			&& ((NotaFiscal)movimentacao).NaturezaOperacao.TipoBaseNaturezaOperacao != TipoBaseNaturezaOperacao.VendaVinculadaOsBonificacao
                			&& ((NotaFiscal)movimentacao).NaturezaOperacao.TipoBaseNaturezaOperacao != TipoBaseNaturezaOperacao.VendaAguardandoEntrega
                            && ((NotaFiscal)movimentacao).NaturezaOperacao.TipoBaseNaturezaOperacao != TipoBaseNaturezaOperacao.VendaBonificacao
                        )
                    )
                )

                .SelectMany(movimentacao => movimentacao.Itens
                    .Where(item => !item.Cancelado && item.To<IItemDocumentoFiscal>().OperacaoFiscal.MovimentaEstoque)
                    .Select(item => new
                    {
                        movimentacao,
                        item = (IItemDocumentoFiscal)item
                    })
                );

            // ObjectId.Parse throws if the company id is malformed. The subgroup join happens
            // last, so the rows carry the subgroup's reference and description.
            var itens = itensMovimentacao.Join(GetSession<ProdutoEmpresa>(),
                    arg => arg.item.ProdutoServicoEmpresaReferencia,
                    empresa => empresa.Referencia,
                    (arg, empresa) => new { arg.movimentacao, arg.item, produtoEmpresa = empresa })
                .Where(a => consolidado || a.produtoEmpresa.EmpresaReferencia == ObjectId.Parse(usuarioIdentity.IdEmpresa))
                .Join(GetSession<Produto>(),
                    produtoEmpresa => produtoEmpresa.produtoEmpresa.ProdutoServicoReferencia,
                    produto => produto.Referencia,
                    (a, produto) => new { a.movimentacao, a.item, a.produtoEmpresa, produto })
                .Join(GetSession<SubGrupoProdutoServico>(),
                    arg => arg.produto.SubGrupoReferencia,
                    subGrupo => subGrupo.Referencia,
                    (arg, subGrupo) => new { arg.movimentacao, arg.item, arg.produtoEmpresa, arg.produto, subGrupo });

            // Under Custo, Valor is 0 here, while the group sum below uses PrecoVenda. The other
            // classifications pick their values as in the per-product curve.
            var produtos = itens.Select(x => new
            {
                SubGrupo = x.subGrupo.Referencia,
                DescricaoSubGrupo = x.subGrupo.Descricao,
                Valor = classificacao == ClassificacaoCurvaAbc.Custo ? 0
                   : classificacao == ClassificacaoCurvaAbc.Devolucao ? x.item.TotalIpiDevolvido
                   : x.item.Total,
                ValorDesconto = classificacao == ClassificacaoCurvaAbc.Desconto ? x.item.TotalDesconto : 0,
                ValorDevolucao = classificacao == ClassificacaoCurvaAbc.Devolucao ? x.item.TotalIpiDevolvido : 0,
                EstoqueAtual = classificacao == ClassificacaoCurvaAbc.Estoque ? x.produtoEmpresa.ObterEstoqueAtual(GetSession<EstoqueQuantidade>().ToList()) : 0,
                PercentualLucro = classificacao == ClassificacaoCurvaAbc.Lucro ? x.item.TotalLucro : 0,
                QuantidadeVendida = classificacao == ClassificacaoCurvaAbc.Quantidade ? x.item.Quantidade : 0,
                PrecoVenda = x.item.PrecoUnitario
            });

            // Groups by subgroup reference, so every item of the same subgroup adds to one sum.
            var produtoGroups = produtos.GroupBy(c => c.SubGrupo).ToList();
            IReadOnlyList<GrupoBaseFixaDto> intervalos;

            // As in the per-product curve, the range is built from the largest stock sum under
            // Estoque and from the largest Valor sum otherwise.
            if(produtos.Any())
            {
                var maxValor = classificacao == ClassificacaoCurvaAbc.Estoque
                                ? produtoGroups.Max(r => r.Sum(item => item.EstoqueAtual))
                                : produtoGroups.Max(r => r.Sum(item => item.Valor));
                
                intervalos = HelperRelatorios.GerarIntervalosBaseFixa(maxValor);
            }
            else
            {
                intervalos = new List<GrupoBaseFixaDto>();
            }	

            var retorno = new List<GrupoCurvaAbcDto>();
            foreach (var produtoGroup in produtoGroups)
            {

                // The same field choice as in the per-product curve. Saida and unlisted
                // classifications sum Valor.
                var sumValor = classificacao == ClassificacaoCurvaAbc.Estoque
                    ? produtoGroup.Sum(p => p.EstoqueAtual)
                    : classificacao == ClassificacaoCurvaAbc.Custo
                        ? produtoGroup.Sum(r => r.PrecoVenda)
                        : classificacao == ClassificacaoCurvaAbc.Desconto
                            ? produtoGroup.Sum(p => p.ValorDesconto)
                            : classificacao == ClassificacaoCurvaAbc.Devolucao
                                ? produtoGroup.Sum(p => p.ValorDevolucao)
                                : classificacao == ClassificacaoCurvaAbc.Lucro
                                    ? produtoGroup.Sum(p => p.PercentualLucro)
                                    : classificacao == ClassificacaoCurvaAbc.Quantidade
                                        ? produtoGroup.Sum(p => p.QuantidadeVendida)
                                        : classificacao == ClassificacaoCurvaAbc.Saida
                                            ? produtoGroup.Sum(p => p.Valor)
                                            : produtoGroup.Sum(p => p.Valor);

                // Desconto merges subgroups that fall into the same interval into one row with no
                // subgroup reference or description.
                if (classificacao == ClassificacaoCurvaAbc.Desconto)
                {
                    var intervalo = intervalos.FirstOrDefault(p => p.IntervaloInicial <= sumValor && p.IntervaloFinal >= sumValor);
                    if (intervalo == null) continue;

                    var percentualAcumulado = intervalo.Grupo;
                    var produtoExistente = retorno.FirstOrDefault(produto => produto.PercentualAcumulado == percentualAcumulado);

                    if (produtoExistente != null)
                    {
                        produtoExistente.Valor += sumValor;
                    }
                    else
                    {
                        retorno.Add(new GrupoCurvaAbcDto
                        {
                            PercentualAcumulado = percentualAcumulado,
                            Valor = sumValor
                        });
                    }
                }
                else
                {
                    // Other classifications give one row per subgroup. A sum outside every
                    // interval drops that subgroup.
                    var intervalo = intervalos.FirstOrDefault(p => p.IntervaloInicial <= sumValor && p.IntervaloFinal >= sumValor);
                    if (intervalo == null) continue;

                    retorno.Add(new GrupoCurvaAbcDto
                    {
                        SubGrupoReferencia = produtoGroup.Key,
                        DescricaoSubGrupo = produtoGroup.First().DescricaoSubGrupo,
                        Valor = sumValor,
                        PercentualAcumulado = intervalo.Grupo
                    });
                }
            }

            return retorno;
        }

        #endregion


        #region Descer Estoque


        /// <summary>
        /// Lists stock records for lowering stock, newest first. Each non-movement record gets the
        /// summarized stock of the latest movement record created no later than it. The first pass
        /// covers every non-movement record from GetAll. The second pass adds the supplier's
        /// records that the first pass did not remove. An unparsable supplier text is not rejected,
        /// because TryParse's result is ignored.
        /// </summary>
        public IEnumerable<MovimentarDescerEstoqueProdutoDataDto> RelatorioDatasFornecedor(string fornecedorReferencia)
        {
            ObjectId fornecedorId;
            ObjectId.TryParse(fornecedorReferencia, out fornecedorId);

            // Collects the supplier's stock-quantity records through joins with Produto and
            // Estoque. The filter leaves out one Motivo value and keeps a single product-service
            // _type.
            var produtosNoEstoque = XBlackParasWhere<ProdutoServicoEmpresa, EstoqueQuantidade>()
                .Join<ProdutoServicoEmpresa, Produto>(r => r.ProdutoServico, t => t._id)
                .LeftJoin<EstoqueQuantidade, Estoque>(r => r.EstoqueResumidoReferencia, t => t.Referencia)
                .LeftJoin<ProdutoServicoEmpresa, EstoqueQuantidade>(r => r.Referencia, o => o.EstoqueReferenciaParent)
                .Where($"EstoqueQuantidade.Motivo !=5 and ProdutoServicoEmpresa.PessoaFornecedorReferencia IN ['{fornecedorId}'] AND ProdutoServicoEmpresa.ProdutoServico._type = 0")
                .ExecuteToSet<EstoqueQuantidade>()
                .ToList();


            // All EstoqueQuantidade records are loaded, not just the supplier's, and split by
            // whether Motivo is MovimentacaoDeEstoque.
            var estoquesQuantidadesMovimentacoes = GetAll<EstoqueQuantidade>();

            var estoqueQuantidadeMovimentacao = estoquesQuantidadesMovimentacoes
                .Where(x => x.Motivo == MotivoMovimentacaoEstoque.MovimentacaoDeEstoque).ToList();

            var estoqueQuantidadeDiferenteMovimentacao = estoquesQuantidadesMovimentacoes
                .Where(x => x.Motivo != MotivoMovimentacaoEstoque.MovimentacaoDeEstoque).ToList();

            var movimentarDescerEstoqueProdutoDataDto = new List<MovimentarDescerEstoqueProdutoDataDto>();
            // Non-movement records are processed newest first, so the output list is also in
            // descending movement time.
            foreach (var estoqueQuantidade in estoqueQuantidadeDiferenteMovimentacao.OrderByDescending(x => x.DataHoraMovimentacao))
            {
                // An ObjectId starts with a seconds timestamp, so an id generated from this
                // record's time lets Id <= idData keep movement records created at or before that
                // moment. Within the same second, the tie is settled by the remaining id bytes.
                var idData = ObjectId.GenerateNewId(estoqueQuantidade.DataHoraMovimentacao);
                // Among the movement records for this record's parent summarized stock, the newest
                // one that passes the id bound is chosen. If there is none, the DTO gets
                // ObjectId.Empty.
                var produtoNoEstoque = estoqueQuantidadeMovimentacao.Where(x => x.EstoqueResumidoReferencia == estoqueQuantidade.EstoqueReferenciaParent
                && x.Id <= idData).OrderByDescending(x => x.DataHoraMovimentacao).FirstOrDefault();

                var movimentacaoProduto = new MovimentarDescerEstoqueProdutoDataDto
                {
                    EmpresaReferencia = estoqueQuantidade.EmpresaReferencia,
                    EstoqueResumidoMovimentacaoReferencia = produtoNoEstoque == null ? ObjectId.Empty : produtoNoEstoque.EstoqueResumidoReferencia,
                    EstoqueResumidoReferencia = estoqueQuantidade.EstoqueResumidoReferencia,
                    Quantidade = estoqueQuantidade.Quantidade,
                    DataHoraMovimentacao = estoqueQuantidade.DataHoraMovimentacao,
                };
                // List.Remove matches by Equals. When it finds the record, the second pass will
                // not emit it again.
                produtosNoEstoque.Remove(estoqueQuantidade);
                movimentarDescerEstoqueProdutoDataDto.Add(movimentacaoProduto);
            }
            // Supplier records still left after the first pass are added in the same way, again
            // skipping movement records.
            if (produtosNoEstoque.Count > 0)
            {
                foreach (var estoqueQuantidade in produtosNoEstoque.Where(x => x.Motivo != MotivoMovimentacaoEstoque.MovimentacaoDeEstoque).OrderByDescending(x => x.DataHoraMovimentacao))
                {
                    // The same time-bounded lookup as in the first pass, applied to the leftover
                    // supplier records.
                    var idData = ObjectId.GenerateNewId(estoqueQuantidade.DataHoraMovimentacao);
                    var produtoNoEstoque = estoqueQuantidadeMovimentacao.Where(x => x.EstoqueResumidoReferencia == estoqueQuantidade.EstoqueReferenciaParent
                    && x.Id <= idData)
                        .OrderByDescending(x => x.DataHoraMovimentacao).FirstOrDefault();

                    var movimentacaoProduto = new MovimentarDescerEstoqueProdutoDataDto
                    {
                        EmpresaReferencia = estoqueQuantidade.EmpresaReferencia,
                        EstoqueResumidoMovimentacaoReferencia = produtoNoEstoque == null ? ObjectId.Empty : produtoNoEstoque.EstoqueResumidoReferencia,
                        EstoqueResumidoReferencia = estoqueQuantidade.EstoqueResumidoReferencia,
                        Quantidade = estoqueQuantidade.Quantidade,
                        DataHoraMovimentacao = estoqueQuantidade.DataHoraMovimentacao,
                    };
                    movimentarDescerEstoqueProdutoDataDto.Add(movimentacaoProduto);
                }
            }
            // The list holds the first-pass rows, followed by any rows from the second pass.
            return movimentarDescerEstoqueProdutoDataDto;
        }

        #endregion

    }
}
