/*
 * Models a cash payment for a mobile order with two values: the amount applied and the amount
 * typed by the user. It is set up through Criar and the ComValor and ComValorDigitado steps, since
 * both constructors are private. It then becomes a sale payment item, with the applied amount
 * capped at the order total, or a single payment DTO.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoPagamentoDinheiro : IPedidoPagamentoMobile
    {
        #region Construtores

        private PedidoPagamentoDinheiro()
        {
        }

        private PedidoPagamentoDinheiro(decimal valor, decimal valorDigitado)
        {
            Valor = valor;
            ValorDigitado = valorDigitado;
        }

        #endregion
        #region Propriedades

        /// <summary>
        /// Both values start at 0 after Criar() until the matching step sets them.
        /// </summary>
        public virtual decimal Valor { get; protected set; }
        public virtual decimal ValorDigitado { get; protected set; }

        #endregion
        #region Métodos Privados

        protected virtual PedidoPagamentoDinheiro Build()
        {
            return new PedidoPagamentoDinheiro(Valor, ValorDigitado);
        }

        #endregion
        #region Métodos Públicos

        public static PedidoPagamentoDinheiro Criar()
        {
            return new PedidoPagamentoDinheiro();
        }

        /// <summary>
        /// This updates the current instance and also returns a copy, so later steps can chain on
        /// either object.
        /// </summary>
        public virtual PedidoPagamentoDinheiro ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        public virtual PedidoPagamentoDinheiro ComValorDigitado(decimal valorDigitado)
        {
            ValorDigitado = valorDigitado;
            return Build();
        }

        public virtual ItemPagamento CriarItemPagamento(decimal totalPedido, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            // This caps the amount at the order total. Valor 50 with total 42.30 gives 42.30,
            // while ValorDigitado keeps 50.
            var valor = Valor < totalPedido ? Valor : totalPedido;

            var itemPagamentoFactory = (ItemPagamentoFactory) ItemPagamentoFactory.Init()
                .SetarEspeciePagamento(1)
                .SetarValor(valor)
                .SetarValorDigitado(ValorDigitado);

            return itemPagamentoFactory.Criar();
        }

        /// <summary>
        /// This reports ValorDigitado and not the capped amount, so with the example above the DTO
        /// carries 50.
        /// </summary>
        public virtual IEnumerable<PgtoDto> CriarPgtoDto()
        {
            return new List<PgtoDto>
            {
                new PgtoDto
                {
                    Codigo = 1,
                    Valor = ValorDigitado
                }
            };
        }

        #endregion
    }
}
