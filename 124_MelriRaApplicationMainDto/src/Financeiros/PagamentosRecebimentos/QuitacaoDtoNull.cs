/*
 * Null-object form of QuitacaoDto whose overridden getters return zero, false, DateTime.MinValue,
 * an empty list or a freshly built ContaDtoNull or EspeciePagamentoDtoNull on each read; because
 * only getters are overridden, assignments still run the inherited setters and their null checks
 * but never change what is read, while Contas and ValoresTravados keep the base behavior.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    using System;
    using System.Collections.Generic;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

    public class QuitacaoDtoNull : QuitacaoDto
    {
        public override IEnumerable<PagamentoRecebimentoDto> Parcelas => new List<PagamentoRecebimentoDto>();

        public override decimal Acrescimo => decimal.Zero;

        public override DateTime DataHora => DateTime.MinValue;

        public override DateTime DataVencimentoNovaParcela => DateTime.MinValue;

        public override decimal Desconto => decimal.Zero;

        public override ContaDto Conta => new ContaDtoNull();

        public override EspeciePagamentoDto EspeciePagamento => new EspeciePagamentoDtoNull();

        public override decimal ValorQuitado => decimal.Zero;

        public override bool AbaterJuro => false;

        public override bool AbaterMulta => false;
    }
}
