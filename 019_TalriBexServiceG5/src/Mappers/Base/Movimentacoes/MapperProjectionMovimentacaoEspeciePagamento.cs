/*
 * Builds payment-kind movement entities from mapped rows. Get keeps one
 * MovimentacaoEspeciePagamento per Id, and Map fills one entity's payment kind, card, contra-vales
 * and cheques from the objects it is given. Map changes the instance it receives and returns that
 * same instance.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Cartoes;
using TalriBex.ServiceG5.Objects.Cheques;
using TalriBex.ServiceG5.Objects.ContraVales;
using TalriBex.ServiceG5.Objects.EspeciesPagamento;
using TalriBex.ServiceG5.Objects.Movimentacoes;

namespace TalriBex.ServiceG5.Mappers.Base.Movimentacoes
{
    public class MapperProjectionMovimentacaoEspeciePagamento : MapperBaseProjection<MovimentacaoEspeciePagamento>
    {
        public override IEnumerable<MovimentacaoEspeciePagamento> Get(IEnumerable<object[]> allObjs)
        {
            // The result is materialized with ToList, and the first entity seen for each Id is
            // kept.
            return allObjs
                .SelectMany(x => x)
                .OfType<MovimentacaoEspeciePagamento>()
                .GroupBy(x => x.Id)
                .Select(x => x.FirstOrDefault())
                .ToList();
        }

        /// <summary>
        /// The entity's own Id is read inside the filters below, so it must already be set when Map
        /// is called.
        /// </summary>
        public override MovimentacaoEspeciePagamento Map(MovimentacaoEspeciePagamento movimentacaoEspeciePagamento, params object[] objects)
        {
            movimentacaoEspeciePagamento.EspeciePagamento = objects.To<EspeciePagamento>();
            // Only contra-vales and cheques whose MovimentacaoEspeciePagamentoId equals this
            // entity's Id pass the filter and are attached.
            movimentacaoEspeciePagamento.ContraVales = objects.ToAll<ContraVale>(x => x.MovimentacaoEspeciePagamentoId == movimentacaoEspeciePagamento.Id).ToList();
            movimentacaoEspeciePagamento.Cheques = objects.ToAll<Cheque>(x => x.MovimentacaoEspeciePagamentoId == movimentacaoEspeciePagamento.Id).ToList();
            // Unlike the two lists above, EspeciePagamento and Cartao are fetched with no Id
            // filter.
            movimentacaoEspeciePagamento.Cartao = objects.To<Cartao>();

            return movimentacaoEspeciePagamento;
        }
    }
}
