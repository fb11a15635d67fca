/*
 * Lists the payment methods kept in Firebird, reading them through
 * FinanceirosQuery.FormaPagamento.
 */
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.ServiceG5.Mappers;
using TalriBex.ServiceG5.Objects.FormasPagamento;
using TalriBex.ServiceG5.Queries;
using TalriBex.ServiceG5.Services.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.ServiceG5.Services
{
    public class FormaPagamentoService : IFormaPagamentoService
    {
        private readonly FirebirdContext _firebirdContext;

        public FormaPagamentoService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// A new MapperProjectionFormaPagamento maps each row to a FormaPagamento; the awaited
        /// sequence is returned as is, with no filtering or ordering in this method.
        /// </summary>
        public async Task<IEnumerable<FormaPagamento>> ObterListaDeFormasPagamento()
        {
            return await _firebirdContext.QueryAsync(FinanceirosQuery.FormaPagamento, new MapperProjectionFormaPagamento());
        }
    }
}
