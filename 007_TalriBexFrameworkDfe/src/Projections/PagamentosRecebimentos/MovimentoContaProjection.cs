/*
 * Converts account movements (MovimentoConta) into MovimentoContaConversao objects, one per input,
 * and returns them as a list built immediately.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;

namespace TalriBex.FrameworkDfe.Projections.PagamentosRecebimentos
{
    public static class MovimentoContaProjection
    {
        public static IEnumerable<MovimentoContaConversao> ProjectListModelAsConversao(this IEnumerable<MovimentoConta> movimentosContas)
        {
            return movimentosContas.Select(ProjectModelAsConversao).ToList();
        }

        static MovimentoContaConversao ProjectModelAsConversao(MovimentoConta movimentoConta)
        {
            var movimentoContaConversao = new MovimentoContaConversao();
            // The Id is passed twice, once as the key and once as text, so Id 42 also yields "42".
            // Tipo goes as its enum name, CreditoDebito as its int value, and the last three
            // arguments are always zero.
            movimentoContaConversao.SetarMovimentoConta(movimentoConta.Id, movimentoConta.DataHoraCompetencia, movimentoConta.Descricao, movimentoConta.Id.ToString(), movimentoConta.Tipo.GetNameEnum(),
                (int)movimentoConta.CreditoDebito, movimentoConta.Valor, 0, 0, 0);
            return movimentoContaConversao;
        }


    }
}
