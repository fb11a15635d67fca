/*
 * Read repository for MovimentacaoCtrc. It adds a field-membership query that also receives the
 * user identity, a search by specification plus a text, and two overloads that take movements and
 * return them with payment data filled in.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using System.Collections.Generic;
    using Entradas.CsTRCs;
    using Infrastructure.Data.Core.Interfaces;

    public interface IMovimentacaoCtrcRepositoryRead : IRepositoryRead<MovimentacaoCtrc>
    {
        IEnumerable<MovimentacaoCtrc> GetIn<TField>(
            ISpecification<MovimentacaoCtrc> specification,
            System.Linq.Expressions.Expression<System.Func<MovimentacaoCtrc, TField>> field,
            IEnumerable<TField> fieldData,
            Infrastructure.Crosscutting.Interfaces.IUsuarioIdentity usuarioIdentity);

        IEnumerable<MovimentacaoCtrc> Find(
            ISpecification<MovimentacaoCtrc> specification,
            string informacao);

        IEnumerable<MovimentacaoCtrc>
            PreencherPagamentosRecebimentos(params MovimentacaoCtrc[] movimentacoes);

        /// <summary>
        /// Same as the params-only overload but with an ajustarConta flag, which must come first
        /// because a params array has to be the last parameter.
        /// </summary>
        IEnumerable<MovimentacaoCtrc>
            PreencherPagamentosRecebimentos(bool ajustarConta, params MovimentacaoCtrc[] movimentacoes);
    }
}
