/*
 * Maps a payment kind's internal Codigo to a numeric payment-method code taken from the constants
 * below. Obter first derives card and digital-wallet views of the payment kind. It then switches
 * on Codigo, and several internal codes collapse to one result. Codes 14, 15, 16, 17, 18 and 20
 * are returned only when gerarNovosCodigosNt2020006 is true. Otherwise those cases fall back to
 * Outros (99).
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using System;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public static class RetornarFormaPagamento
    {
        public const int Dinheiro = 1;
        public const int Cheque = 2;
        public const int CartaoCredito = 3;
        public const int CartaoDebito = 4;
        public const int Vale = 5;
        public const int ValeAlimentacao = 10;
        public const int ValeRefeicao = 11;
        public const int ValePresente = 12;
        public const int DuplicataMercatil = 14;
        public const int BoletoBancario = 15;
        public const int DepositoBancario = 16;
        public const int PagamentoInstantaneoPix = 17;
        public const int TransferenciaBancariaCarteiraDigital = 18;
        public const int PagamentoInstantaneoPixEstatico = 20;
        public const int CreditoLoja = 21;
        public const int SemPagamento = 90;
        public const int PagamentoPosterior = 91;
        public const int Outros = 99;

        public static int Obter(EspeciePagamento especiePagamento, bool gerarNovosCodigosNt2020006 = false)
        {
            // Each variable holds either the newer code or Outros, depending on the flag. For
            // example, Codigo 8 yields 99 when the flag is false and 15 when it is true.
            var duplicataMercantil = (gerarNovosCodigosNt2020006 ? DuplicataMercatil : Outros);
            var boletoBancario = (gerarNovosCodigosNt2020006 ? BoletoBancario : Outros);
            var depositoBancario = (gerarNovosCodigosNt2020006 ? DepositoBancario : Outros);
            var pagamentoInstantaneo = (gerarNovosCodigosNt2020006 ? PagamentoInstantaneoPix : Outros);
            var pagamentoInstantaneoEstatico = (gerarNovosCodigosNt2020006 ? PagamentoInstantaneoPixEstatico : Outros);
            var transferenciaBancaria = (gerarNovosCodigosNt2020006 ? TransferenciaBancariaCarteiraDigital : Outros);

            // Both views are built up front. Only codes 2 and 7 read the card view, and only code
            // 24 reads the wallet view. If the view that a case needs is null, that case returns
            // Outros.
            var cartao = HelperObject.To<Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamentoCartao>(especiePagamento);
            var carteiraDigital = HelperObject.To<EspeciePagamentoCarteiraDigital>(especiePagamento);

            switch (especiePagamento.Codigo)
            {
                case 1:
                    return Dinheiro;

                case 2:
                case 7:
                    if (HelperObject.IsNotNull(cartao))
                    {
                        // Any card type other than Credito is reported as debit (4).
                        if (cartao.TipoCartao == TipoCartao.Credito)
                            return CartaoCredito;
                        else
                            return CartaoDebito;
                    }
                    else
                        return Outros;

                case 3:
                    return Vale;

                case 4:
                    return Cheque;

                case 5:
                case 23:
                    return ValePresente;

                case 8:
                    return boletoBancario;

                case 9:
                case 22:
                    return CreditoLoja;

                case 10:
                    return duplicataMercantil;

                case 11:
                    return depositoBancario;

                case 13:
                case 14:
                    return transferenciaBancaria;

                case 24:
                    if (HelperObject.IsNotNull(carteiraDigital))
                    {
                        // The wallet type's name is lower-cased and searched for "pix". Any type
                        // whose name contains that text, in any case, counts as an instant
                        // payment; other wallet types count as bank transfer (18).
                        if (carteiraDigital.Tipo.ToString().ToLower().Contains("pix"))
                        {
                            // An empty or null EndToEndId selects the static Pix code (20), and a
                            // present one selects 17. With the flag off, both become 99.
                            if (HelperString.IsNullOrEmpty(carteiraDigital.EndToEndId))
                                return pagamentoInstantaneoEstatico;
                            else
                                return pagamentoInstantaneo;
                        }
                        else
                            return transferenciaBancaria;
                    }
                    else
                        return Outros;

                case 29:
                    return PagamentoPosterior;

                // Codes not listed above, such as 6 or 12, return Outros.
                default:
                    return Outros;
            }
        }
    }
}
