/*
 * Builds two reports from the user's company's completed movements. The first totals card sales by
 * network, type and authorization code. The second lists objects whose warranty ends in a date
 * range, with the customer's phones. Each method loads movements through the read repository with
 * chained specifications, then shapes them in memory with LINQ. The card report merges two
 * sources: transaction data from payment items, and card installments from movements without
 * payment items. The warranty report loads customers in a second repository call, using the
 * distinct reference ids taken from the loaded movements.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Objetos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {


        /// <summary>
        /// Returns one row per network, type and authorization code for card sales issued between
        /// dataInicial and dataFinal.
        /// </summary>
        public async Task<IEnumerable<RelatorioVendasCartaoDto>> ObterRelatorioVendasCartao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // Filters by company, emission date range, concluded status, natureza de operação 1,
            // normal issue purpose and the electronic-consumer-note condition, and also keeps only
            // the five listed movement types.
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.And(
                    MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaDiferenteMovimentacaoItemFinanceiro(
                        MovimentacaoSpecification.PorFinalidadeEmissaoNormal(
                            MovimentacaoSpecification.PorNaturezaOperacao(
                                MovimentacaoSpecification.PorSituacaoConcluido(
                                    MovimentacaoSpecification.PorDataHoraEmissao(
                                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa),
                                        dataInicial,
                                        dataFinal)),
                                1))),
                    MovimentacaoSpecification.OrPorTipo<RegistroVenda>(
                        MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaSaida>(
                            MovimentacaoSpecification.OrPorTipo<NotaFiscalConsumidorEletronica>(
                                MovimentacaoSpecification.OrPorTipo<CupomFiscalEletronico>(
                                    MovimentacaoSpecification.PorTipo<CupomFiscal>()))))));

            // First source: transaction info of each card payment item, grouped by description,
            // type and authorization code with values summed; for example, transactions of 50 and
            // 30 sharing all three keys give one row of 80.
            var vendasCartaoTef = movimentacoes
                .OfType<IMovimentacaoPagamento>()
                .SelectMany(x => x.Pagamentos.ToListEmptyWhenNull())
                .OfType<IItemPagamentoCartao>()
                .SelectMany(x => x.InformacoesTransacaoRelatorio)
                .GroupBy(x => new { x.DescricaoRelatorio, x.Tipo, x.CodigoAutorizacaoTransacao },
                    (redeTipo, tefs) => new RelatorioVendasCartaoDto
                    {
                        Rede = redeTipo.DescricaoRelatorio,
                        Valor = tefs.Sum(x => x.Valor),
                        Tipo = redeTipo.Tipo,
                        Autorizacao = redeTipo.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull()
                    })
                .ToListEmptyWhenNull();

            // Second source skips coupon, NFC-e, sale-record and CF-e types and any movement
            // holding at least one payment item. A movement whose To cast yields null counts as
            // having no payments and stays in. Only installments whose species is a card are
            // grouped and summed like the first source.
            var vendasCartaoTefParcela = movimentacoes
                .Where(x => x.Tipo != TipoMovimentacao.CupomFiscal &&
                            x.Tipo != TipoMovimentacao.NotaFiscalConsumidorEletronica &&
                            x.Tipo != TipoMovimentacao.RegistroVenda &&
                            x.Tipo != TipoMovimentacao.CupomFiscalEletronico &&
                            !(x.To<IMovimentacaoPagamento>()?.Pagamentos.ToListEmptyWhenNull().Any() ?? false))
                .OfType<IMovimentacaoPagamentoRecebimento>()
                .SelectMany(x => x.PagamentoRecebimento.Parcelas)
                .Where(x => x.EspeciePagamento is EspeciePagamentoCartao)
                .GroupBy(x => new
                {
                    ((EspeciePagamentoCartao)x.EspeciePagamento).DescricaoRelatorio,
                    ((EspeciePagamentoCartao)x.EspeciePagamento).TipoRelatorio,
                    ((EspeciePagamentoCartao)x.EspeciePagamento).CodigoAutorizacaoTransacao
                },
                    (redeTipo, parcelas) => new RelatorioVendasCartaoDto
                    {
                        Rede = redeTipo.DescricaoRelatorio,
                        Valor = parcelas.Sum(x => x.Valor),
                        Tipo = redeTipo.TipoRelatorio,
                        Autorizacao = redeTipo.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull()
                    })
                .ToListEmptyWhenNull();

            // Union uses the DTO's default equality comparer, so whether identical rows from both
            // lists merge depends on how RelatorioVendasCartaoDto defines equality.
            return vendasCartaoTef.Union(vendasCartaoTefParcela);
        }

        /// <summary>
        /// Returns objects with warranty ending between the two dates, each with its movements'
        /// customers, phones and document numbers.
        /// </summary>
        public async Task<IEnumerable<RelatorioObjetoPessoaDto>> ObterObjetosPorDataGarantia(IUsuarioIdentity usuarioIdentity, DateTime dataInicial, DateTime dataFinal)
        {
            // The repository filter on warranty date is followed by an in-memory date check per
            // object, because a movement may also carry objects outside the range.
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.PorDataGarantiaObjeto(
                    MovimentacaoSpecification.PorSituacaoConcluido(
                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa)),
                    dataInicial,
                    dataFinal));

            // Cast expects each loaded movement to be a DocumentoAuxiliarVendaOrdemServico. The
            // range runs from the start of dataInicial's day to the value ToFinalDia gives for
            // dataFinal. This query is deferred and is enumerated again by each later use.
            var objetosComPessoas = movimentacoes
                .Cast<DocumentoAuxiliarVendaOrdemServico>()
                .SelectMany(davOS => davOS.Objetos
                    .Where(objeto => objeto.DataFinalGarantia >= dataInicial.Date &&
                                     objeto.DataFinalGarantia <= dataFinal.ToFinalDia())
                    .Select(objetoMovimentacao => new
                    {
                        objetoMovimentacao,
                        davOS.Pessoa,
                        davOS.Numero
                    }));

            // Distinct reference ids let one repository call load each customer once, instead of
            // one call per object.
            var pessoasIds = objetosComPessoas
                .Select(x => x.Pessoa.PessoaReferencia)
                .Distinct();

            // Loads the people whose Id is among the collected reference ids.
            var pessoas = _pessoaRepositoryRead
                .GetIn(x => x.Id, pessoasIds);

            // Objects are grouped by id and described from the first entry. Entries within a group
            // are sorted by warranty date, and groups are sorted by ToTextPlacaSerial.
            return objetosComPessoas
                .GroupBy(x => x.objetoMovimentacao.Objeto.Id, (objetoId, itens) => new RelatorioObjetoPessoaDto
                    {
                        Objeto = ObjetoProjection.ProjectedAsDto(itens.FirstOrDefault().objetoMovimentacao.Objeto),
                        Itens = itens
                        .Select(x =>
                        {
                            // Matches the loaded person by reference id from the in-memory list.
                            var pessoa = pessoas.FirstOrDefault(p => p.Id == x.Pessoa.PessoaReferencia);
                            // Phones are added in the order main, WhatsApp, then cellphones
                            // comma-joined, and the parts are joined with spaces; a main phone
                            // 1111 and cells 2222 and 3333 give "Principal: 1111 Celulares:
                            // 2222,3333".
                            var telefones = new List<string>();
                            if (pessoa.Carteira.TelefonePrincipal.IsNotNull())
                            {
                                telefones.Add($"Principal: {pessoa.Carteira.TelefonePrincipal.Numero}");
                            }
                            if (pessoa.Carteira.TelefoneWhatsApp.IsNotNull())
                            {
                                telefones.Add($"WhatsApp: {pessoa.Carteira.TelefoneWhatsApp.Numero}");
                            }
                            if (pessoa.Carteira.Celulares.ToListEmptyWhenNull().Any())
                            {
                                telefones.Add($"Celulares: {string.Join(",", pessoa.Carteira.Celulares.Select(c => c.Numero))}");
                            }
                            if (!telefones.Any())
                            {
                                // When no phone exists, the VendedorNaoInformado constant fills
                                // the field so it is never empty.
                                telefones.Add(VendedorNaoInformado);
                            }
                            return new RelatorioObjetoPessoaItemDto
                            {
                                DataGarantia = x.objetoMovimentacao.DataFinalGarantia,
                                Personalizado = CampoPersonalizadoProjection.ProjectedAsDto(x.objetoMovimentacao.CamposPersonalizados),
                                PessoaNome = pessoa.Nome,
                                Telefones = string.Join(" ", telefones),
                                NumeroDavOs = x.Numero
                            };
                        }).OrderBy(x => x.DataGarantia)
                    })
                .OrderBy(x => x.Objeto.ToTextPlacaSerial);
            }
    }
}
