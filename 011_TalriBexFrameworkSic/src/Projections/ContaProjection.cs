using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServicesSic.Objects.PagarReceber;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkSic.Projections
{
    /// <summary>
    /// Converts bank accounts into the import model.
    /// </summary>
    public static class ContaProjection
    {
        /// <summary>
        /// Retorna a lista de contas convertidas para o modelo JSON.
        /// </summary>
        /// <param name="contas"></param>
        /// <returns></returns>
        public static IEnumerable<ContaConversao> ProjectListModelAsConversao(this IEnumerable<Conta> contas)
        {
            return contas.Select(conta => conta.ProjectModelAsConversao()).ToList();
        }

        /// <summary>
        /// Retorna a conta convertida para o modelo JSON.
        /// </summary>
        /// <param name="conta"></param>
        /// <returns></returns>
        private static ContaConversao ProjectModelAsConversao(this Conta conta)
        {
            ContaConversao contaConversao = new ContaConversao();
            // Every account is exported with the flags true and false, whatever the source record
            // holds.
            contaConversao.SetarConta(conta.Id,
                                      true,
                                      conta.Bca_descricao,
                                      false);

            return contaConversao;
        }
    }
}
