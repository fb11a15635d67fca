/*
 * Builds read-only reports over movements and fuel-dispense records. ObterAbastecimentos filters
 * dispense records, joins attendant, product and linked sale data in memory, and flattens each
 * record into an AbastecimentoResumoDto. ObterUFsDestinatarioMovimentacao returns the distinct
 * states of recipients' main addresses for movements matching a specification.
 * ObterRankingMovimentacoesPorProdutos groups the items of matching movements by product, sums
 * quantity and value, and gives each product its percentage share of the total value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Driver;
using MongoDB.Bson;
using System.Collections.Concurrent;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MongoDB.Bson.Serialization;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class MovimentacaoRepositoryRead : RepositoryEmpresaRead<Movimentacao>, IMovimentacaoRepositoryRead
    {
        /// <summary>
        /// Runs one aggregation for the dispense records, one query for their products, one awaited
        /// lookup for related sales and one lookup for attendants, then matches them per record in
        /// memory.
        /// </summary>
        public IEnumerable<AbastecimentoResumoDto> ObterAbastecimentos(CodigoDescricaoDto bico, DateTime dataInicial,
            DateTime dataFinal,
            CodigoDescricaoDto statusDoAbastecimento, IUsuarioIdentity usuarioIdenty)
        {

            // The base filter always restricts to the user's company and the date range; the
            // nozzle and status filters are added on top of it.
            var abastecimentoSpecification = AbastecimentoSpecifications.PorDataMovimento(AbastecimentoSpecifications.PorEmpresa(usuarioIdenty.IdEmpresa),
                dataInicial, dataFinal);

            // Int32.MaxValue in Codigo means no nozzle was chosen, so the nozzle filter is added
            // only for any other code.
            if (!bico.Codigo.Equals(Int32.MaxValue))
            {
                abastecimentoSpecification = AbastecimentoSpecifications.PorNumeroBicoSoftware(abastecimentoSpecification, bico.Codigo);
            }


            // The status filter is built from the description text, converted to the
            // StatusDoAbastecimento value through RetornarValorPelaDescription, not from Codigo.
            if (!statusDoAbastecimento.Codigo.Equals(Int32.MaxValue))
            {
                abastecimentoSpecification = AbastecimentoSpecifications.PorStatus(abastecimentoSpecification,
                    statusDoAbastecimento.Descricao.RetornarValorPelaDescription<StatusDoAbastecimento>());
            }

            // The lookup matches Abastecimento.Frentista against Pessoa.Frentista.Codigo, and
            // PreserveNullAndEmptyArrays keeps records that have no matching attendant instead of
            // dropping them; each result is wrapped in a ResumoAbastecimento.
            var abastecimentosRegistroAbastecimento = GetCollection<RegistroAbastecimento>()
                .Aggregate()
                .Match(abastecimentoSpecification.SatisfiedBy())
                .Lookup(AggregateEx.CollectionName<Pessoa>(), "Abastecimento.Frentista", "Pessoa.Frentista.Codigo", "Frentista")
                .Unwind("Frentista", new AggregateUnwindOptions<RegistroAbastecimento>() { PreserveNullAndEmptyArrays = true })
                .As<RegistroAbastecimento>()
                .ToList()
                .Select(x => new ResumoAbastecimento(x)).ToList();

            var codigosProdutoServicoEmpresaReferencia = abastecimentosRegistroAbastecimento
                .Select(i => i.ProdutoServicoEmpresaReferencia)
                .ToList();

            // Fetches only the company products referenced by the records and joins each to its
            // ProdutoServico; this unwind does not preserve empties, so company products without a
            // joined ProdutoServico are left out of the list.
            var produtosServicos = GetCollection<ProdutoServicoEmpresa>().Aggregate()
                .Match(Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, codigosProdutoServicoEmpresaReferencia))
                .Lookup(
                    AggregateEx.CollectionName<ProdutoServico>(),
                    "ProdutoServicoReferencia",
                    "_id",
                    "ProdutoServico")
                .Unwind("ProdutoServico")
                .As<ProdutoServicoEmpresa>()
                .ToList();

            var abastecimentosIdsOriginais = abastecimentosRegistroAbastecimento.Select(x => x.RegistroAbastecimento.Abastecimento.Id);
            // Wait blocks this synchronous method until the lookup finishes, so Result on the next
            // line is read only after completion.
            var vendasMovimentacoesPorIdAbastecimentoOriginalTask = ObterMovimentacoesPorAbastecimentos(abastecimentosIdsOriginais);
            vendasMovimentacoesPorIdAbastecimentoOriginalTask.Wait();

            var vendasMovimentacoesPorIdAbastecimentoOriginal = vendasMovimentacoesPorIdAbastecimentoOriginalTask.Result;

            // Distinct codes mean each attendant is requested once; the GetIn selector casts to
            // Fisica, so the match is on the Frentista code of individual persons.
            var frentistasCodigos = abastecimentosRegistroAbastecimento.Select(x => x.RegistroAbastecimento.Abastecimento.Frentista).Distinct();
            var frentistasPessoas = _pessoaRepositoryRead.GetIn(x => ((Fisica)x).Frentista.Codigo, frentistasCodigos);

            var movimentacoesDto = new List<AbastecimentoResumoDto>();
            // Output order follows the order of the dispense records returned by the aggregation.
            foreach (var abastecimentoRegistroAbastecimento in abastecimentosRegistroAbastecimento)
            {
                var abastecimento = abastecimentoRegistroAbastecimento.RegistroAbastecimento;

                var produtoServicoEmpresa = abastecimentoRegistroAbastecimento.ObterProdutoServicoEmpresa(produtosServicos);

                // A sale is linked when any of its fuel-output items has AbastecimentoReferencia
                // equal to this dispense's Abastecimento.Id; the Where is deferred and evaluated
                // by the foreach below.
                var vendaMovimentacao =
                    vendasMovimentacoesPorIdAbastecimentoOriginal.Where(
                        x => x.Itens.OfType<IItemSaidaCombustivel>().Any(i => i.AbastecimentoReferencia == abastecimento.Abastecimento.Id));

                var abastecimentoDto = new AbastecimentoResumoDto
                {
                    Id = abastecimento.Id.ToString(),
                    CodigoInternoProduto = produtoServicoEmpresa.ProdutoServico.CodigoInterno,
                    DescricaoProduto = abastecimento.Abastecimento.DescricaoProduto,
                    DataHora = abastecimento.Abastecimento.DataHora,
                    NumeroDaBomba = abastecimento.Abastecimento.NumeroDaBomba,
                    NumeroDoBicoNoSoftware = abastecimento.Abastecimento.NumeroDoBicoNoSoftware,
                    NumeroDoTanque = abastecimento.Abastecimento.NumeroDoTanque,
                    UnidadeMedida = produtoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla,
                    Preco = abastecimento.Abastecimento.PrecoUnitario,
                    Litros = abastecimento.Abastecimento.Litros,
                    Situacao = abastecimento.RegistroC2.StatusDoAbastecimento.RetornarDescricao(),
                    EncerranteInicial = abastecimento.Abastecimento.EncerranteInicial,
                    EncerranteFinal = abastecimento.Abastecimento.EncerranteFinal,
                    Total = abastecimento.Abastecimento.ValorTotal,
                    NomeFrentista = frentistasPessoas.FirstOrDefault(x => ((Fisica)x).Frentista.Codigo == abastecimento.Abastecimento.Frentista)?.Nome ?? "Frentista não informado",
                    Historicos = abastecimento.HistoricosStatusAbastecimento.Select(x => new HistoricoAbastecimentoDto()
                    {
                        DataHora = x.DataHora,
                        NomeUsuario = x.NomeUsuario,
                        StatusDoAbastecimento = x.StatusDoAbastecimento.RetornarDescricao()
                    }),
                    RegistroManual = new RegistroManualDto()
                    {
                        NomeUsuarioRegistrouManualmente =
                            abastecimento.RegitroManual?.NomeUsuarioRegistrouManualmente.ToStringEmptyWhenNull(),
                        RegistradoManualmenteToText =
                            abastecimento.RegitroManual?.RegistradoManualmente ?? false ? "SIM" : "NÃO"
                    }
                };

                // When several sales reference the same dispense, each pass overwrites the fiscal
                // fields, so the last matching sale wins; with no match the fields keep their
                // defaults.
                foreach (var vendaAbastecimento in vendaMovimentacao)
                {
                    abastecimentoDto.DataHoraEmissaoDocumentoFiscal = vendaAbastecimento.DataHoraEmissao.TryToDateTime();
                    abastecimentoDto.NumeroDocumentoFiscal = vendaAbastecimento?.Numero.ToString();
                    abastecimentoDto.TipoMovimentacao = vendaAbastecimento?.Tipo.RetornarDescricao() ?? string.Empty;
                }

                movimentacoesDto.Add(abastecimentoDto);
            }

            return movimentacoesDto;
        }

        /// <summary>
        /// Lets the database return the distinct Uf values of Pessoa.EnderecoPrincipal.Municipio
        /// among the movements the specification selects.
        /// </summary>
        public IEnumerable<UF> ObterUFsDestinatarioMovimentacao(ISpecification<Movimentacao> specification)
        {
            return Collection.Distinct(x => x.Pessoa.EnderecoPrincipal.Municipio.Uf,
                specification.SatisfiedBy()).ToList();
        }

        public IEnumerable<RankingMovimentacaoPorProdutoDto> ObterRankingMovimentacoesPorProdutos(
            TipoMovimentacao tipoMovimentacao, DateTime dataInicial, DateTime dataFinal, int codigoSituacao, IUsuarioIdentity usuarioIdentity)
        {
            // The filter chain narrows to the user's company, the given situation code, the
            // movement type and the NFC-e/financial-item condition before the date filter is
            // chosen.
            var specification = MovimentacaoSpecification.PorSituacao(
                MovimentacaoSpecification.PorEmpresa(usuarioIdentity.IdEmpresa),
                codigoSituacao);

            specification = MovimentacaoSpecification.PorTipo(specification, tipoMovimentacao);
            specification = MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(specification);

            // Electronic service invoices are filtered by entry/exit date-time; every other type
            // is filtered by emission date.
            specification = tipoMovimentacao == TipoMovimentacao.NotaFiscalServicoEletronica ? MovimentacaoSpecification.PorDataHoraEntradaSaida(specification, dataInicial, dataFinal) : MovimentacaoSpecification.PorDataEmissao(specification, dataInicial, dataFinal);

            var movimentacoes = Find(specification);

            // Distinct product references let all products be fetched in one In query rather than
            // per item.
            var codigoProdutos = movimentacoes.SelectMany(x => x.Itens.Select(i => i.ProdutoServico.ProdutoServicoReferencia)).Distinct();
            var produtos = GetCollection<ProdutoServico>().Find(Builders<ProdutoServico>.Filter.In(x => x.Id, codigoProdutos)).ToList();

            // Items from all matching movements are pooled and grouped by
            // ProdutoServicoReferencia, so one product sold in several movements yields a single
            // row.
            var rows = movimentacoes.SelectMany(x => x.Itens).GroupBy(item => item.ProdutoServico.ProdutoServicoReferencia).Select(itemGroup =>
            {
                // The product is found by matching its Id to the group key among the products
                // fetched above.
                var produto = produtos.FirstOrDefault(x => x.Id.Equals(itemGroup.Key));

                return new RankingMovimentacaoPorProdutoDto
                {
                    CodigoInterno = produto.CodigoInterno,
                    Descricao = produto.Descricao.RemoverCaracteresNaoImprimiveis(),
                    Quantidade = itemGroup.Sum(x => x.Quantidade),
                    ValorMovimentado = itemGroup.Sum(x => x.Total)
                };
            }).ToListEmptyWhenNull();

            // The total is the sum of every row's value and is the base for each percentage.
            var total = rows.Sum(x => x.ValorMovimentado);

            // Only rows with positive value get a Participacao; others keep the default. Example:
            // rows of 300 and 100 give a total of 400, so 300*100/400 = 75 and 100*100/400 = 25.
            foreach (var prod in rows.Where(p => p.ValorMovimentado > 0))
            {
                prod.Participacao = (prod.ValorMovimentado * 100 / total).ArredondarParaDuasCasasDecimais();
            }

            return rows;
        }

    }
}
