/*
 * Models a digital-wallet payment for a mobile order as a set of wallet transactions whose amounts
 * sum to the payment value. ComTransacoesCarteiraDigital supplies the transactions, and the two
 * conversion methods then turn them into a sale payment item or into one payment DTO per
 * transaction. Transacoes must be set before Valor or either conversion is used, because all of
 * them enumerate it.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoPagamentoCarteiraDigital : IPedidoPagamentoMobile
    {
        #region Construtores

        public PedidoPagamentoCarteiraDigital()
        {
        }

        /// <summary>
        /// The new instance keeps the same sequence reference, so a copy and its source read the
        /// same transactions.
        /// </summary>
        public PedidoPagamentoCarteiraDigital(IEnumerable<PedidoTransacaoCarteiraDigital> transacoes)
        {
            Transacoes = transacoes;
        }

        #endregion
        #region Propriedades

        /// <summary>
        /// Recomputed on each read. For example, transactions of 10 and 5 give 15. This throws if
        /// Transacoes is null, as it is after Criar().
        /// </summary>
        public virtual decimal Valor => Transacoes.Sum(x => x.Valor);
        public virtual IEnumerable<PedidoTransacaoCarteiraDigital> Transacoes { get; set; }

        #endregion
        #region Métodos Privados

        protected virtual PedidoPagamentoCarteiraDigital Build()
        {
            return new PedidoPagamentoCarteiraDigital(Transacoes);
        }

        #endregion
        #region Métodos Públicos

        public static PedidoPagamentoCarteiraDigital Criar()
        {
            return new PedidoPagamentoCarteiraDigital();
        }

        /// <summary>
        /// This changes the current instance and then returns a new one built from it, so both hold
        /// the same transactions.
        /// </summary>
        public virtual PedidoPagamentoCarteiraDigital ComTransacoesCarteiraDigital(IEnumerable<PedidoTransacaoCarteiraDigital> transacoes)
        {
            Transacoes = transacoes;
            return Build();
        }

        /// <summary>
        /// totalPedido is not used here. The full summed Valor is sent as both the value and the
        /// typed value, and each transaction is converted through the repository. ToList runs those
        /// conversions right away.
        /// </summary>
        public virtual ItemPagamento CriarItemPagamento(decimal totalPedido, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            var itemPagamentoFactory = ((ItemPagamentoFactory) ItemPagamentoFactory.Init()
                .SetarEspeciePagamento(24)
                .SetarValor(Valor)
                .SetarValorDigitado(Valor))
                .SetarInformacoesTransacoesCarteiraDigital(Transacoes.Select(x => x.Criar(pessoaRepositoryRead)).ToList());

            return itemPagamentoFactory.Criar();
        }

        public virtual IEnumerable<PgtoDto> CriarPgtoDto()
        {
            // This is deferred: a fresh DTO is created for each transaction every time the result
            // is enumerated. Transactions of 10 and 5 give two DTOs, not one DTO of 15.
            return Transacoes.Select(i =>
            {
                var fp = new PgtoDto();
                fp.Codigo = 99;
                fp.Valor = i.Valor;
                return fp;
            });
        }

        #endregion
    }
}
