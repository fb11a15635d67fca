/*
 * Holds a mobile order payment with ParcelasPrazo installments and turns it into a sale payment
 * item and a list of PgtoDto entries. Callers start from Criar and chain the Com methods. Each Com
 * method changes this instance, then returns a new copy holding the current values.
 * CriarItemPagamento caps the amount at the order total, while CriarPgtoDto reports ValorDigitado
 * unchanged.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoPagamentoPrazo : IPedidoPagamentoMobile
    {
         public virtual decimal Valor { get; protected set; }
         public virtual decimal ValorDigitado { get; protected set; }
         public virtual IEnumerable<ParcelaPrazo> ParcelasPrazo { get; protected set; }

        /// <summary>
        /// Leaves Valor and ValorDigitado at zero and ParcelasPrazo null until the Com methods set
        /// them.
        /// </summary>
        private PedidoPagamentoPrazo()
        {

        }

        private PedidoPagamentoPrazo(decimal valor, decimal valorDigitado, IEnumerable<ParcelaPrazo> parcelasPrazo)
        {
            Valor = valor;
            ValorDigitado = valorDigitado;
            ParcelasPrazo = parcelasPrazo;
        }

        /// <summary>
        /// Copies the three current values into a new instance; ParcelasPrazo is passed by
        /// reference, so both instances share the same sequence.
        /// </summary>
        protected virtual PedidoPagamentoPrazo Build()
        {
            return new PedidoPagamentoPrazo(Valor, ValorDigitado, ParcelasPrazo);
        }

        public static PedidoPagamentoPrazo Criar()
        {
            return new PedidoPagamentoPrazo();
        }

        /// <summary>
        /// This instance is also changed, so the receiver and the returned copy both hold the new
        /// value.
        /// </summary>
        public virtual PedidoPagamentoPrazo ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public virtual PedidoPagamentoPrazo ComValorDigitado(decimal valorDigitado)
        {
            ValorDigitado = valorDigitado;
            return Build();
        }

        public virtual PedidoPagamentoPrazo ComParcelasPrazo(IEnumerable<ParcelaPrazo> parcelasPrazo)
        {
            ParcelasPrazo = parcelasPrazo;
            return Build();
        }

        public virtual ItemPagamento CriarItemPagamento(decimal totalPedido, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            // Takes the smaller of Valor and totalPedido, so Valor 150 with a total of 120 gives
            // 120.
            decimal valor = Valor < totalPedido ? Valor : totalPedido;

            return FluentFactory<ItemPagamentoFactory>.Init()
                .SetarEspeciePagamento(3)
                .SetarValor(valor)
                .SetarValorDigitado(ValorDigitado)
                .SetarInformacoesPrazo(ParcelasPrazo)
                .Criar();
        }

        /// <summary>
        /// Emits exactly one entry, using ValorDigitado rather than the capped amount from
        /// CriarItemPagamento.
        /// </summary>
        public virtual IEnumerable<PgtoDto> CriarPgtoDto()
        {
            return new List<PgtoDto>
            {
                new PgtoDto
                {
                    Codigo = 5,
                    Valor = ValorDigitado
                }
            };
        }

    }
}
