/*
 * Builds the Occ records that total card credit and debit amounts per card administrator and month
 * for the Fortes Fiscal export. The shared builder instance is configured with parameters and
 * fiscal documents through the Com methods, and then Build reads both. Build totals concluded
 * documents in two passes. The first pass reads receipt parcels of movements that have no item
 * payments, and the second reads card items of payment movements. It then merges records from both
 * passes that share month/year and administrator. Callers must set both properties before Build,
 * because Build dereferences them without null checks.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
    public class OperacaoCartaoCreditoDebitoBuilder
    {
        /// <summary>
        /// Created lazily on the first GetInstance call, and every caller gets this same object.
        /// Values set by ComParametros and ComDocumentosFiscais stay on it until a later caller
        /// replaces them.
        /// </summary>
        private static OperacaoCartaoCreditoDebitoBuilder _instance;

        private OperacaoCartaoCreditoDebitoBuilder()
        {
        }

        public static OperacaoCartaoCreditoDebitoBuilder GetInstance()
        {
            return _instance ?? (_instance = new OperacaoCartaoCreditoDebitoBuilder());
        }

        /// <summary>
        /// Source documents for Build; only those whose Situacao is Concluido are used in either
        /// pass.
        /// </summary>
        public virtual IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.DocumentoFiscal> DocumentosFiscais { get; protected set; }
        /// <summary>
        /// Supplies FortesFiscal.CodigoEstabelecimento, which is stamped on every record Build
        /// returns.
        /// </summary>
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }


        /// <summary>
        /// Returns this so calls can be chained, as in
        /// GetInstance().ComParametros(p).ComDocumentosFiscais(d).Build().
        /// </summary>
        public virtual OperacaoCartaoCreditoDebitoBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }
        public virtual OperacaoCartaoCreditoDebitoBuilder ComDocumentosFiscais(IEnumerable<DocumentoFiscal> documentosFiscais)
        {
            DocumentosFiscais = documentosFiscais;
            return this;
        }      
        public virtual IEnumerable<Occ> Build()
        {
            // Collects the records of both passes before the final merge; administrators can
            // repeat here.
            List<Occ> results = new List<Occ>();

            // The first pass keeps concluded efetivação movements that meet all of these
            // conditions. They are not DFe sales, ECF cupons, non-fiscal PDV sales or standalone
            // title receipts. They carry no item payments. They have a PagamentoRecebimento with
            // at least one card, boleto or digital wallet parcel.
            var outrasMovimentacaoPagamentos = DocumentosFiscais
                .Where(x => HelperObject.Is<MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Concluido>(x.Situacao))
                .OfType<IMovimentacaoEfetivacao>()
                .Where(m => m.Tipo != TipoMovimentacao.VendaDFe && m.Tipo != TipoMovimentacao.CCFCupomEcf &&
                             m.Tipo != TipoMovimentacao.VendaNaoFiscalPDV &&
                             m.Tipo != TipoMovimentacao.RecebimentoEmTituloAvulso &&
                             !(HelperObject.To<IMovimentacaoPagamento>(m)?.Pagamentos.ToListEmptyWhenNull().Any() ?? false) &&
                             HelperObject.IsNotNull(m.PagamentoRecebimento) &&
                             m.PagamentoRecebimento.Parcelas.Any(n => n is ParcelaRecebimentoCartao ||
                                                                     n is ParcelaRecebimentoBoleto ||
                                                                  n is ParcelaRecebimentoCarteiraDigital))
                .ToListEmptyWhenNull();

            // Inside this branch the list is non-empty, so FirstOrDefault below returns a
            // document. Its emission month/year is used for every record of this pass, whatever
            // the group.
            if (outrasMovimentacaoPagamentos.Any())
            {


                // Only card parcels with a Pessoa and IsCartao set define the administrators.
                // Boleto and wallet parcels only let a movement pass the filter above.
                var parcelas = outrasMovimentacaoPagamentos
                    .SelectMany(pagamento => pagamento.PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimentoCartao>().ToListEmptyWhenNull())
                    .Where(x => x.Pessoa.IsNotNull() && x.IsCartao)
                    .ToListEmptyWhenNull();


                // Produces one record per Pessoa.Id. Each total sums Valor over all parcels of
                // every movement that has any parcel whose PessoaReferencia equals that Id, split
                // by the card species type.
                results.AddRange(
                    parcelas
                .GroupBy(g => new { g.Pessoa.Id })
                .Select(arg => Occ
                                .Criar()
                                .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                                .ComMesAno(outrasMovimentacaoPagamentos.FirstOrDefault().DataHoraEmissao.ToString("MMyyyy"))
                                .ComAdministradora(arg.Key.Id.Increment)
                                .ComTotalCredito(
                                    outrasMovimentacaoPagamentos
                                    .Where(a => a.PagamentoRecebimento.Parcelas.Any(y => y.PessoaReferencia.Equals(arg.Key.Id)))                                    
                                    .SelectMany(a => a.PagamentoRecebimento.Parcelas)
                                    .Where(x =>
                                    {
                                        // A parcel whose species does not give an
                                        // EspeciePagamentoCartao counts toward neither total.
                                        var especie = HelperObject.To<EspeciePagamentoCartao>(x.EspeciePagamento);
                                        if (especie == null)
                                            return false;
                                        return especie.TipoCartao == TipoCartao.Credito;
                                    })
                                    .Sum(x => x.Valor))

                                .ComTotalDebito(
                                outrasMovimentacaoPagamentos
                                    .Where(a => a.PagamentoRecebimento.Parcelas.Any(y => y.PessoaReferencia.Equals(arg.Key.Id)))
                                    .SelectMany(a => a.PagamentoRecebimento.Parcelas)
                                    .Where(x =>
                                    {
                                        // Same rule as the credit filter, but this one keeps only
                                        // debit card species.
                                        var especie = HelperObject.To<EspeciePagamentoCartao>(x.EspeciePagamento);
                                        if (especie == null)
                                            return false;
                                        return especie.TipoCartao == TipoCartao.Debito;
                                    })
                                    .Sum(x => x.Valor))


                                )
                     .ToList()
                    );


            }

            // The second pass takes concluded payment movements with a non-null Pagamentos list
            // and groups them by emission month number only. The same month in different years
            // therefore lands in one group, which takes its MesAno from the group's first
            // document.
            foreach (var movimentacaoPagamento in DocumentosFiscais
                                                        .Where(x => HelperObject.Is<MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Concluido>(x.Situacao))
                                                        .OfType<IMovimentacaoPagamento>()
                                                        .Where(m => m.Pagamentos.IsNotNull())
                                                        .GroupBy(x => x.DataHoraEmissao.Month)
                                                        .ToListEmptyWhenNull())
            {
                // Records are keyed by the PessoaReferencia in the transaction details. A
                // document's whole TotalBruto is added to the credit total if any of its card
                // items has a non-debit transaction for that administrator, and to the debit total
                // if any has a debit one. A document with both kinds is therefore counted in each
                // total.
                results.AddRange(
                    movimentacaoPagamento
                    .SelectMany(pagamento => pagamento.Pagamentos.OfType<IItemPagamentoCartao>().ToListEmptyWhenNull())
                    .SelectMany(cartao => cartao.InformacoesTransacaoRelatorio)
                    .Where(x => x.Pessoa.IsNotNull())
                    .ToListEmptyWhenNull()
                    .GroupBy(g => new { g.Pessoa.PessoaReferencia })
                    .Select(arg => Occ
                                    .Criar()
                                    .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                                    .ComMesAno(movimentacaoPagamento.FirstOrDefault().DataHoraEmissao.ToString("MMyyyy"))
                                    .ComAdministradora(arg.Key.PessoaReferencia.Increment)
                                    .ComTotalCredito(
                                        movimentacaoPagamento.Where(
                                            x =>
                                                x.Pagamentos.OfType<IItemPagamentoCartao>()
                                                    .Any(
                                                        y =>
                                                            y.InformacoesTransacaoRelatorio.Where(k => HelperObject.IsNotNull(k.Pessoa) && !k.Debito)
                                                                                          .Any(g => g.Pessoa.PessoaReferencia.Equals(arg.Key.PessoaReferencia))))
                                    .Sum(x => x.TotalBruto))

                                    .ComTotalDebito(
                                        movimentacaoPagamento.Where(
                                            x =>
                                                x.Pagamentos.OfType<IItemPagamentoCartao>()
                                                    .Any(
                                                        y =>
                                                            y.InformacoesTransacaoRelatorio.Where(k => HelperObject.IsNotNull(k.Pessoa) && k.Debito)
                                                                                          .Any(g => g.Pessoa.PessoaReferencia.Equals(arg.Key.PessoaReferencia))))

                                            .Sum(x => x.TotalBruto))
                ).ToList());




            }
            // Merges records from both passes that have equal MesAno and Administradora by summing
            // their totals. For example, two records for the same MesAno and administrator, with
            // credits 100 and 50 and debits 0 and 20, become one record with credit 150 and debit
            // 20. The result is empty when no document qualifies in either pass.
            return results.GroupBy(arg => new { arg.MesAno, arg.Administradora }).Select(g => Occ
                                            .Criar()
                                            .ComEstabelecimento(Parametros.FortesFiscal.CodigoEstabelecimento)
                                            .ComMesAno(g.Key.MesAno)
                                            .ComAdministradora(g.Key.Administradora)
                                            .ComTotalCredito(g.Sum(x => x.TotalCredito))
                                            .ComTotalDebito(g.Sum(x => x.TotalDebito))).ToList();


        }


    }
}
