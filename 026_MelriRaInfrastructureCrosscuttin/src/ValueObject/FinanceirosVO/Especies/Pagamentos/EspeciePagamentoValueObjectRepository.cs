using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos
{
    /// <summary>
    /// The payment kinds, each with its code, text and how it is received; those a fiscal printer
    /// registers are EspeciePagamentoECF.
    /// </summary>
    public class EspeciePagamentoValueObjectRepository : ValueObjectRepository<EspeciePagamento>
    {
        public override IReadOnlyCollection<EspeciePagamento> Dados => new List<EspeciePagamento>
        {
            new EspeciePagamentoECF(new Dinheiro(), 1, "Dinheiro", false),
            new EspeciePagamentoECF(new Cartao(), 2, "Cartão", false),
            new EspeciePagamentoECF(new Boleto(), 3, "Prazo", true),
            new EspeciePagamentoECF(new Cheque(), 4, "Cheque", false),
            new EspeciePagamentoECF(new ValePresente(), 5, "Vale", false),
            new EspeciePagamentoECF(new CartaoPOS(), 7, "Cartão POS", false),
            new EspeciePagamento(new Boleto(), 8, "Boleto", true),
            new EspeciePagamento(new CreditoLoja(), 9, "Convênio", false),
            new EspeciePagamento(new Boleto(), 10, "Cobrança", true),
            new EspeciePagamento(new DepositoBancario(), 11, "Depósito bancário", false),
            new EspeciePagamento(new Ted(), 13, "DOC", false),
            new EspeciePagamento(new Ted(), 14, "TED", false),
            new EspeciePagamento(new CreditoLoja(), 22, "Vale troca", false),
            new EspeciePagamento(new ValePresente(), 23, "Vale presente", false),
            new EspeciePagamento(new CarteiraDigital(), 24, "Carteira digital", false),
            new EspeciePagamento(new CarteiraDigital(), 25, "Carteira digital - SHIPAY", false),
            new EspeciePagamento(new CarteiraDigital(), 26, "Carteira digital - TEF", false),
            new EspeciePagamento(new CartaoPOS(), 27, "Terminal POS", false),
            new EspeciePagamento(new Boleto(), 29, "Pagamento posterior", true)
        };

        /// <summary>
        /// The kinds a customer can have as the default of their purchases.
        /// </summary>
        public IEnumerable<EspeciePagamento> EspeciesPagamentoPadraoCliente =>
            Dados.Where(x => new[] { 1, 2, 3, 4, 8, 10, 11, 29 }.Contains(x.Codigo)).ToList();

        /// <summary>
        /// The kinds the point of sale offers by itself; the gift voucher (23) and the two digital
        /// wallets of the payment partners (25, 26) are offered apart by the settings.
        /// </summary>
        public IEnumerable<EspeciePagamentoDisponivelPdv> EspeciesPagamentosDiponiveisPdv =>
            Dados.Where(x => x.Codigo != 23 && x.Codigo != 25 && x.Codigo != 26)
                .Select(x => new EspeciePagamentoDisponivelPdv(x.Codigo, x.Descricao)).ToList();
    }
}
