/*
 * Read repository for ConhecimentoTransporteEletronico. It adds a field-membership query, a search
 * by specification plus a text, and two overloads that take documents and return them with payment
 * data filled in.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using System.Collections.Generic;
    using ConhecimentosTransporteEletronico;
    using Infrastructure.Data.Core.Interfaces;

    public interface IConhecimentoTransporteEletronicoRepositoryRead : IRepositoryRead<ConhecimentoTransporteEletronico>
    {
        /// <summary>
        /// Matches on the selected field against the values in fieldData alongside the
        /// specification, and receives the user identity as well.
        /// </summary>
        IEnumerable<ConhecimentoTransporteEletronico> GetIn<TField>(
            ISpecification<ConhecimentoTransporteEletronico> specification,
            System.Linq.Expressions.Expression<System.Func<ConhecimentoTransporteEletronico, TField>> field,
            IEnumerable<TField> fieldData,
            Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity);

        IEnumerable<ConhecimentoTransporteEletronico> Find(
            ISpecification<ConhecimentoTransporteEletronico> specification,
            string informacao);

        IEnumerable<ConhecimentoTransporteEletronico>
            PreencherPagamentosRecebimentos(params ConhecimentoTransporteEletronico[] movimentacoes);

        /// <summary>
        /// Same as the params-only overload but with an ajustarConta flag, which must come first
        /// because a params array has to be the last parameter.
        /// </summary>
        IEnumerable<ConhecimentoTransporteEletronico>
            PreencherPagamentosRecebimentos(bool ajustarConta, params ConhecimentoTransporteEletronico[] movimentacoes);
    }
}
