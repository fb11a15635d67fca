/*
 * Turns account movements into MovimentoContaConversao models. The direction and amount are chosen
 * from the credit value, and the account is resolved by its code against a supplied account list.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServicesSic.Objects.PagarReceber;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSic.Projections
{
    public static class MovimentoContaProjection
    {
        /// <summary>
        /// Retorna a lista de movimentos convertidas para o modelo JSON.
        /// </summary>
        /// <param name="movimentosConta"></param>
        /// <returns></returns>
        public static IEnumerable<MovimentoContaConversao> ProjectAsListModelConversao(this IEnumerable<MovimentoConta> movimentosConta, IEnumerable<Conta> contas)
        {
            // The Select is never materialized, so the conversion and the account lookup run again
            // each time the caller enumerates the result, and contas is scanned once for every
            // movement.
            return movimentosConta.Select(movimentoConta => movimentoConta.ProjectAsModelConversao(contas));
        }

        /// <summary>
        /// Retorna o movimento convertido para o modelo JSON.
        /// </summary>
        /// <returns></returns>
        private static MovimentoContaConversao ProjectAsModelConversao(this MovimentoConta movimentoConta, IEnumerable<Conta> contas)
        {
            MovimentoContaConversao movimentoContaConversao = new MovimentoContaConversao();
            // When Bcm_credito is positive, the movement becomes 'Receber' with flag 1 and the
            // credit as its amount; otherwise it becomes 'Pagar' with flag 0 and Bcm_debito. For
            // example, credito 150 gives Receber, 1, 150, while credito 0 with debito 80 gives
            // Pagar, 0, 80. The account id is the Id of the first Conta whose Bca_codigo equals
            // the movement's code, or 0 when none matches.
            movimentoContaConversao.SetarMovimentoConta(0,
                                                        movimentoConta.Bcm_dtmov,
                                                        movimentoConta.Norigem,
                                                        movimentoConta.Bcm_nrdoc,
                                                        movimentoConta.Bcm_credito > 0 ? "Receber" : "Pagar",
                                                        movimentoConta.Bcm_credito > 0 ? 1 : 0,
                                                        movimentoConta.Bcm_credito > 0 ? movimentoConta.Bcm_credito : movimentoConta.Bcm_debito,
                                                        contas.FirstOrDefault(conta => conta.Bca_codigo.Equals(movimentoConta.Bca_codigo))?.Id ?? 0,
                                                        0,
                                                        0);

            return movimentoContaConversao;
        }
    }
}
