/*
 * Builds a sales-by-payment-species report for a company's movements issued in a date range. It
 * loads the users, queries movements by origin and situation, and can keep only those a given user
 * moved to situation 1. A first pass turns each movement's payment items into entries, with card,
 * wallet and POS items expanded per transaction into a separate card list. A second pass covers
 * receipt movements that have no payment items, using their installments instead. All entries are
 * then grouped and summed, optionally per day, and returned together with the ungrouped card list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Filiais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        public async Task<ResumoTotalizacaoEspecieDto> TotalizacaoPorEspecie(DateTime dataInicial, DateTime dataFinal, string usuarioReferencia, int origemMovimentacao, int situacaoMovimentacao, bool agruparPorDia, string centroCustoReferencia, IUsuarioIdentity usuarioIdentity)
        {

            // With no user reference, every user matched by the active-user specification is
            // loaded to label entries; otherwise the list holds only that user, and ObjectId.Parse
            // throws if the reference is not a valid id.
            var usuarios = string.IsNullOrEmpty(usuarioReferencia) ? _usuarioRepositoryRead.Find(UsuarioSpecifications.AtivoExcetoUsuarioSuporteERevendaEPedirMenu()).ToListEmptyWhenNull() : new List<UsuarioBase>() { _usuarioRepositoryRead.GetById(ObjectId.Parse(usuarioReferencia)) };
            // This user is read only by the history filter below, which runs only when a user
            // reference was given.
            var usuarioFiltroMovimentacao = usuarios.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(usuarioReferencia)));

            IEnumerable<Movimentacao> listResult;

            // Situation 99 combines two queries with the same filters, one for situation 14 and
            // one for situation 2; every query here also fixes operation nature 1.
            if (situacaoMovimentacao == 99)
            {
                // The specifications wrap each other from the inside out: active movements of the
                // caller's company, emission date between the two dates, origin, nature, normal
                // emission purpose, situation, and finally the outermost filter.
                var resultadoConcluido = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorSituacao(
                        MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorNaturezaOperacao(
                                MovimentacaoSpecification.PorOrigem(
                                    MovimentacaoSpecification.PorDataHoraEmissao(
                                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), origemMovimentacao), 1))
                            , 14)));

                var resultadoDemais = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorSituacao(
                        MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorNaturezaOperacao(
                                MovimentacaoSpecification.PorOrigem(
                                    MovimentacaoSpecification.PorDataHoraEmissao(
                                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), origemMovimentacao), 1))
                            , 2)));

                // Union is lazy and drops entries that the default equality comparer treats as
                // equal, so a movement found by both queries counts once.
                listResult = resultadoConcluido.Union(resultadoDemais);
            }
            else
            {
                // Any other situation code is passed straight to the situation filter.
                listResult = (await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                    MovimentacaoSpecification.PorSituacao(
                        MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorNaturezaOperacao(
                                MovimentacaoSpecification.PorOrigem(
                                    MovimentacaoSpecification.PorDataHoraEmissao(
                                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), origemMovimentacao), 1))
                            , situacaoMovimentacao))));
            }

            // Keeps a movement only if its history has an entry at situation code 1 whose user
            // name equals the user's Nome or AcessoAlternativo, ignoring case. The query is
            // deferred, so both loops below evaluate it again.
            var resultado = !string.IsNullOrEmpty(usuarioReferencia) ? listResult.Where(x => x.Historicos.FirstOrDefault(h => (h.NomeUsuario.ToLower().Equals(usuarioFiltroMovimentacao.Nome.ToLower()) || h.NomeUsuario.ToLower().Equals(usuarioFiltroMovimentacao.AcessoAlternativo.ToLower())) && h.SituacaoMovimentacao.Codigo == 1) != null)
                       : listResult;

            // Plain payment entries go here, and the card entries are appended later so the
            // grouping covers both.
            var lista = new List<TotalizacaoEspecieDto>();
            // Per-transaction card, wallet and POS entries; returned ungrouped as well as merged
            // into the main list.
            var listaCartao = new List<TotalizacaoEspecieDto>();

            foreach (var movimentacao in resultado)
            {
                // The first pass reads only movements that carry payment items.
                if (movimentacao.IsNot<IMovimentacaoPagamento>()) continue;

                // With a cost center given, a receipt movement is skipped unless at least one of
                // its installments has that cost center code; other movements are not filtered by
                // cost center.
                if (movimentacao.Is<IMovimentacaoPagamentoRecebimento>() && !centroCustoReferencia.IsNullOrEmpty() && !movimentacao.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Any(x => x.CentroCustoCodigo.Equals(centroCustoReferencia))) continue;

                var pagamentos = movimentacao.To<IMovimentacaoPagamento>().Pagamentos.ToListEmptyWhenNull();

                // Plain items are those that are not card, digital wallet or POS payments; those
                // three kinds are expanded per transaction below.
                var parcelas = pagamentos.Where(x => !(x is IItemPagamentoCartao)
                    && !(x is ItemPagamentoCarteiraDigital)
                    && !(x is ItemPagamentoTerminalPos)
                    );

                // One entry per plain item, dated by the emission date with its time cut off.
                lista.AddRange(parcelas.Select(p => new TotalizacaoEspecieDto
                {
                    Codigo = p.EspeciePagamento.Codigo,
                    Descricao = p.EspeciePagamento.Descricao,
                    Valor = p.Valor,
                    Usuario = RetornarUsuario(usuarios, movimentacao),
                    Data = movimentacao.DataHoraEmissao.Date
                }).ToListEmptyWhenNull());

                var parcelasTefCartao = pagamentos.Where(x => x is IItemPagamentoCartao);

                // Each card item yields one entry per report transaction, with "Débito" or
                // "Crédito" appended to the description. For a transaction that is not exactly
                // InformacaoTransacaoTef, installments are 0 when it is a debit or its rate is
                // Debito. Otherwise they are 1 for CreditoAVista, the Credito count with 0 turned
                // into 1, or else the DebitoParcelado count (0 if absent). An exact
                // InformacaoTransacaoTef uses its own count, with a credit of 0 read as 1; e.g. a
                // Credito rate with 3 installments gives 3 and one with 0 gives 1.
                listaCartao.AddRange(parcelasTefCartao
                    .OfType<IItemPagamentoCartao>().SelectMany(parcela => parcela.InformacoesTransacaoRelatorio, (parcela, tef) => new { parcela, tef })
                    .Select(a => new { a, creditoDebito = a.tef.Debito ? "Débito" : "Crédito" })
                    .Select(a => new TotalizacaoEspecieDto
                    {
                        Codigo = a.a.parcela.EspeciePagamento.Codigo,
                        Descricao = $"{a.a.parcela.EspeciePagamento.Descricao} {a.creditoDebito}",
                        DescricaoBandeira = a.a.tef.DescricaoRelatorio,
                        Valor = a.a.tef.Valor,
                        Usuario = RetornarUsuario(usuarios, movimentacao),
                        Data = movimentacao.DataHoraEmissao,
                        Debito = a.a.tef.Debito,
                        NumeroParcelas =
                            !a.a.tef.IsExactlyObject<InformacaoTransacaoTef>()
                                ? (!a.a.tef.Debito && !(a.a.tef.Taxa?.Is<Debito>() ?? false)
                                    ? (a.a.tef.Taxa?.Is<CreditoAVista>() ?? false)
                                        ? 1
                                        : (a.a.tef.Taxa?.Is<Credito>() ?? false)
                                            ? ((a.a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0) == 0 ? 1 : a.a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0)
                                            : a.a.tef.Taxa.To<DebitoParcelado>()?.NumeroParcelas ?? 0
                                    : 0)
                                : !a.a.tef.Debito && a.a.tef.To<InformacaoTransacaoTef>().NumeroParcelas == 0 ? 1 : a.a.tef.To<InformacaoTransacaoTef>().NumeroParcelas
                    }));

                var parcelasTefCarteira = pagamentos.Where(x => x is ItemPagamentoCarteiraDigital);

                // Wallet items expand per transaction like cards, but the description gets no
                // credit or debit suffix and the brand column takes the transaction's Tipo.
                listaCartao.AddRange(parcelasTefCarteira.OfType<ItemPagamentoCarteiraDigital>().SelectMany(parcela => parcela.InformacoesTransacao, (parcela, tef) => new TotalizacaoEspecieDto
                    {
                        Codigo = parcela.EspeciePagamento.Codigo,
                        Descricao = parcela.EspeciePagamento.Descricao,
                        DescricaoBandeira = tef.Tipo,
                        Valor = tef.Valor,
                        Usuario = RetornarUsuario(usuarios, movimentacao),
                        Data = movimentacao.DataHoraEmissao,
                        Debito = tef.Debito,
                        NumeroParcelas =
                            !tef.IsExactlyObject<InformacaoTransacaoTef>()
                                ? (!tef.Debito && !(tef.Taxa?.Is<Debito>() ?? false)
                                    ? (tef.Taxa?.Is<CreditoAVista>() ?? false)
                                        ? 1
                                        : (tef.Taxa?.Is<Credito>() ?? false)
                                            ? ((tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0) == 0 ? 1 : tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0)
                                            : tef.Taxa.To<DebitoParcelado>()?.NumeroParcelas ?? 0
                                    : 0)
                                : !tef.Debito && tef.To<InformacaoTransacaoTef>().NumeroParcelas == 0 ? 1 : tef.To<InformacaoTransacaoTef>().NumeroParcelas
                    }));

                var parcelasTefTerminalPos = pagamentos.Where(x => x is ItemPagamentoTerminalPos);

                // POS items expand over PagamentosTransacoes with the same credit and debit suffix
                // and installment rule as cards, where the exact-type check is against
                // PagamentoTransacao.
                listaCartao.AddRange(parcelasTefTerminalPos.OfType<ItemPagamentoTerminalPos>().SelectMany(parcela => parcela.PagamentosTransacoes, (parcela, tef) => new { parcela, tef })
                    .Select(a => new { a, creditoDebito = a.tef.Debito ? "Débito" : "Crédito" })
                    .Select(a => new TotalizacaoEspecieDto
                    {
                        Codigo = a.a.parcela.EspeciePagamento.Codigo,
                        Descricao = $"{a.a.parcela.EspeciePagamento.Descricao} {a.creditoDebito}",
                        DescricaoBandeira = a.a.tef.DescricaoRelatorio,
                        Valor = a.a.tef.Valor,
                        Usuario = RetornarUsuario(usuarios, movimentacao),
                        Data = movimentacao.DataHoraEmissao,
                        Debito = a.a.tef.Debito,
                        NumeroParcelas =
                            !a.a.tef.IsExactlyObject<PagamentoTransacao>()
                                ? (!a.a.tef.Debito && !(a.a.tef.Taxa?.Is<Debito>() ?? false)
                                    ? (a.a.tef.Taxa?.Is<CreditoAVista>() ?? false)
                                        ? 1
                                        : (a.a.tef.Taxa?.Is<Credito>() ?? false)
                                            ? ((a.a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0) == 0 ? 1 : a.a.tef.Taxa.To<Credito>()?.NumeroParcelas ?? 0)
                                            : a.a.tef.Taxa.To<DebitoParcelado>()?.NumeroParcelas ?? 0
                                    : 0)
                                : !a.a.tef.Debito && a.a.tef.To<PagamentoTransacao>().NumeroParcelas == 0 ? 1 : a.a.tef.To<PagamentoTransacao>().NumeroParcelas
                    }));
            }

            // From here on, the card entries count in the grouped totals and in the overall sum
            // used for the participation percentage.
            lista.AddRange(listaCartao);

            // The second pass handles receipt movements from their installments instead of their
            // payment items.
            foreach (var movimentacao in resultado)
            {
                if (movimentacao.IsNot<IMovimentacaoPagamentoRecebimento>()) continue;

                var dto = movimentacao.To<IMovimentacaoPagamento>();

                // A movement with any payment item was already totalled in the first pass, so it
                // is skipped here and not counted twice.
                if (dto != null && dto.Pagamentos.ToListEmptyWhenNull().Any()) continue;

                // The same cost center rule as in the first pass.
                if (movimentacao.Is<IMovimentacaoPagamentoRecebimento>() && !centroCustoReferencia.IsNullOrEmpty() && !movimentacao.To<IMovimentacaoPagamentoRecebimento>().PagamentoRecebimento.Parcelas.Any(x => x.CentroCustoCodigo.Equals(centroCustoReferencia))) continue;

                // Every installment that is not a fee installment becomes a plain entry.
                var parcelasMenosRecebimento = (movimentacao as IMovimentacaoPagamentoRecebimento).PagamentoRecebimento.Parcelas.Where(x => !(x is IParcelaRecebimentoTaxa));

                lista.AddRange(parcelasMenosRecebimento.Select(p => new TotalizacaoEspecieDto
                {
                    Codigo = p.EspeciePagamento.Codigo,
                    Descricao = p.EspeciePagamento.Descricao,
                    Valor = p.Valor,
                    Usuario = RetornarUsuario(usuarios, movimentacao),
                    Data = movimentacao.DataHoraEmissao
                }));

                // Card installments also add an entry whose brand column joins the network
                // description and the card type.
                var parcelasTefCartao = (movimentacao as IMovimentacaoPagamentoRecebimento).PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimentoCartao>();

                lista.AddRange(parcelasTefCartao.Select(p => new TotalizacaoEspecieDto
                {
                    Codigo = p.EspeciePagamento.Codigo,
                    Descricao = p.EspeciePagamento.Descricao,
                    DescricaoBandeira = $"{p.DescricaoRede} {p.ObterEspecieTipoCartao}",
                    Valor = p.Valor,
                    Usuario = RetornarUsuario(usuarios, movimentacao),
                    Data = movimentacao.DataHoraEmissao
                }));

                // Wallet installments add an entry whose brand column is the card type.
                var parcelasTefCarteira = (movimentacao as IMovimentacaoPagamentoRecebimento).PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimentoCarteiraDigital>();

                lista.AddRange(parcelasTefCarteira.Select(p => new TotalizacaoEspecieDto
                {
                    Codigo = p.EspeciePagamento.Codigo,
                    Descricao = p.EspeciePagamento.Descricao,
                    DescricaoBandeira = p.ObterEspecieTipoCartao,
                    Valor = p.Valor,
                    Usuario = RetornarUsuario(usuarios, movimentacao),
                    Data = movimentacao.DataHoraEmissao
                }));
            }

            // Entries are grouped by code, description, brand and user, and also by calendar day
            // when agruparPorDia is set; without it the grouped entries carry no date. Quantidade
            // counts entries, not movements. Participacao is the group's share of the sum of all
            // entries in percent, e.g. a group of 250 out of 1000 gives 25.
            var listaAgrupada = agruparPorDia ? lista.GroupBy(g => new { g.Codigo, g.Descricao, g.DescricaoBandeira, g.Usuario, Date = g.Data.Date })
                    .Select(s => new TotalizacaoEspecieDto
                    {
                        Codigo = s.Key.Codigo,
                        Descricao = s.Key.Descricao,
                        DescricaoBandeira = s.Key.DescricaoBandeira,
                        Valor = s.Sum(x => x.Valor),
                        Quantidade = s.Count(),
                        Participacao = (s.Sum(x => x.Valor) * 100 / lista.Sum(x => x.Valor)),
                        Usuario = s.Key.Usuario,
                        Data = s.Key.Date
                    }).ToListEmptyWhenNull() : lista.GroupBy(g => new { g.Codigo, g.Descricao, g.DescricaoBandeira, g.Usuario })
                    .Select(s => new TotalizacaoEspecieDto
                    {
                        Codigo = s.Key.Codigo,
                        Descricao = s.Key.Descricao,
                        DescricaoBandeira = s.Key.DescricaoBandeira,
                        Valor = s.Sum(x => x.Valor),
                        Quantidade = s.Count(),
                        Participacao = (s.Sum(x => x.Valor) * 100 / lista.Sum(x => x.Valor)),
                        Usuario = s.Key.Usuario
                    }).ToListEmptyWhenNull();

            // ListaCartoes holds the ungrouped per-transaction entries with full emission
            // timestamps, next to the grouped totals.
            return new ResumoTotalizacaoEspecieDto
            {
                Lista = listaAgrupada,
                ListaCartoes = listaCartao
            };
        }
    }
}
