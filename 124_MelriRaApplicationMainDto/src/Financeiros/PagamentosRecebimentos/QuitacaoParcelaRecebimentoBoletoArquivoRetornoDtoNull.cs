/*
 * Null-object form of QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto: each overridden getter
 * returns an empty string, zero, DateTime.MinValue or a freshly built placeholder account or
 * payment species, while the inherited setters still run but cannot change what is read.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    using System;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

    public class QuitacaoParcelaRecebimentoBoletoArquivoRetornoDtoNull : QuitacaoParcelaRecebimentoBoletoArquivoRetornoDto
    {
        public override string ParcelaReferencia => string.Empty;

        public override DateTime DataHora => DateTime.MinValue;

        public override ContaDto Conta => new ContaDtoNull();

        public override EspeciePagamentoDto EspeciePagamento => new EspeciePagamentoDtoNull();

        public override decimal Acrescimo => decimal.Zero;

        public override decimal Desconto => decimal.Zero;

        public override decimal ValorQuitado => decimal.Zero;
    }
}
