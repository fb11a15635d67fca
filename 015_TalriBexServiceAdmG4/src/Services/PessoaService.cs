/*
 * Builds the full set of people from Firebird. Cities and countries are loaded first and handed to
 * CidadeBase and PaisBase. Then clients, suppliers, technicians, carriers, sellers and accountants
 * are queried in that order into one list. Clients, suppliers and carriers each get their own
 * custom field values through a names-then-values lookup. The resulting PessoaLista is kept on the
 * instance, and the parameterless overload returns its Pessoas, so that overload needs the other
 * one to have run first.
 */
namespace TalriBex.ServiceAdmG4.Services
{
    using TalriBex.Dapper.Framework.Context.Firebird;
    using TalriBex.ServiceAdmG4.Mappers;
    using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
    using TalriBex.ServiceAdmG4.Objects.Pessoas;
    using TalriBex.ServiceAdmG4.Objects.Pessoas.Base;
    using TalriBex.ServiceAdmG4.Queries;
    using TalriBex.ServiceAdmG4.Services.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class PessoaService : IPessoaService
    {
        private readonly FirebirdContext _firebirdContext;
        /// <summary>
        /// Set only by the overload taking campoPersonalizados, and each call replaces it.
        /// </summary>
        private PessoaLista _pessoaLista;

        public PessoaService(FirebirdContext firebirdContext)
        {
            _firebirdContext = firebirdContext;
        }

        /// <summary>
        /// Stores the cities through CidadeBase rather than on this service, so the loaded set is
        /// kept outside the instance.
        /// </summary>
        private async Task CarregarCidades()
        {
            var cidades = await _firebirdContext.QueryAsync(CadastrosQuery.Cidades, new MapperProjectionCidade());
            CidadeBase.SetarCidades(cidades);
        }

        private async Task CarregarPaises()
        {
            var paises = await _firebirdContext.QueryAsync(CadastrosQuery.Paises, new MapperProjectionPais());
            PaisBase.SetarPaises(paises);
        }

        private async Task<IEnumerable<NomePersonalizado>> ObterFieldsCamposPersonalizados(string queryFieldsCamposPersonalizados)
        {
            var fieldsCamposPersonalizados = await _firebirdContext.QueryManyAsync<NomePersonalizado>(queryFieldsCamposPersonalizados);
            return fieldsCamposPersonalizados;
        }

        /// <summary>
        /// Casts each row with as, so any row that is not a string-keyed dictionary becomes null in
        /// the result rather than throwing.
        /// </summary>
        private async Task<IEnumerable<IDictionary<string, object>>> ObterInformacoesCamposPersonalizados(string queryInformacoesCamposPersonalizados)
        {
            var informacoesCamposPersonalizados = (await _firebirdContext.QueryManyAsync<object>(queryInformacoesCamposPersonalizados)).Select(i => i as IDictionary<string, object>);
            return informacoesCamposPersonalizados;
        }

        public async Task<IEnumerable<Pessoa>> ObterListaDePessoas()
        {
            // Wraps the stored Pessoas in a completed task and runs no query.
            return await Task.FromResult(_pessoaLista.Pessoas);
        }

        public async Task<PessoaLista> ObterListaDePessoas(IEnumerable<CampoPersonalizado> campoPersonalizados)
        {
            // Cities and countries are loaded before any person query, so whatever CidadeBase and
            // PaisBase hold is already set when the person mappers run.
            await CarregarCidades();
            await CarregarPaises();

            var queryFieldsCamposPersonalizados = await ObterFieldsCamposPersonalizados(CadastrosQuery.ClienteFieldsCamposPersonalizados);
            // If the client field query returns null or no rows, the values query is skipped and
            // the mapper gets an empty sequence. For example, zero names means one query instead
            // of two.
            var queryInformacoesCamposPersonalizados = queryFieldsCamposPersonalizados != null && queryFieldsCamposPersonalizados.Any()
                ? await ObterInformacoesCamposPersonalizados(CadastrosQuery.ClienteInformacaoCamposPersonalizados(queryFieldsCamposPersonalizados))
                : Enumerable.Empty<IDictionary<string, object>>();

            // Collects every kind under PessoaBase. List order follows the AddRange calls below,
            // with clients first and accountants last.
            var pessoasBase = new List<PessoaBase>();

            pessoasBase.AddRange(
                await _firebirdContext.QueryAsync(CadastrosQuery.Cliente, new MapperProjectionCliente(queryInformacoesCamposPersonalizados))
            );

            // Both variables are reassigned for each kind, so the supplier mapper sees only
            // supplier values and never the client ones.
            queryFieldsCamposPersonalizados = await ObterFieldsCamposPersonalizados(CadastrosQuery.FornecedorFieldsCamposPersonalizados);
            queryInformacoesCamposPersonalizados = queryFieldsCamposPersonalizados != null && queryFieldsCamposPersonalizados.Any()
                ? await ObterInformacoesCamposPersonalizados(CadastrosQuery.FornecedorInformacaoCamposPersonalizados(queryFieldsCamposPersonalizados))
                : Enumerable.Empty<IDictionary<string, object>>();
            
            pessoasBase.AddRange(
                await _firebirdContext.QueryAsync(CadastrosQuery.Fornecedor, new MapperProjectionFornecedor(queryInformacoesCamposPersonalizados))
            );

            // Technicians, sellers and accountants have no custom field lookup, so their mappers
            // take no values.
            pessoasBase.AddRange(
                await _firebirdContext.QueryAsync(CadastrosQuery.Tecnico, new MapperProjectionTecnico())
            );

            // Same names-then-values step for carriers. An empty name list again gives the carrier
            // mapper an empty sequence.
            queryFieldsCamposPersonalizados = await ObterFieldsCamposPersonalizados(CadastrosQuery.TransporteFieldsCamposPersonalizados);
            queryInformacoesCamposPersonalizados = queryFieldsCamposPersonalizados != null && queryFieldsCamposPersonalizados.Any()
                ? await ObterInformacoesCamposPersonalizados(CadastrosQuery.TransporteInformacaoCamposPersonalizados(queryFieldsCamposPersonalizados))
                : Enumerable.Empty<IDictionary<string, object>>();

            pessoasBase.AddRange(
                await _firebirdContext.QueryAsync(CadastrosQuery.Transporte, new MapperProjectionTransporte(queryInformacoesCamposPersonalizados))
            );

            pessoasBase.AddRange(
                await _firebirdContext.QueryAsync(CadastrosQuery.Vendedor, new MapperProjectionVendedor())
            );

            pessoasBase.AddRange(
                await _firebirdContext.QueryAsync(CadastrosQuery.Contabilista, new MapperProjectionContabilista())
            );

            _pessoaLista = new PessoaLista();
            // Only fields whose Modulo is Pessoas are passed on, and a null campoPersonalizados
            // throws from Where. The new list replaces any earlier one before it is stored and
            // returned.
            _pessoaLista.AdicionarPessoas(pessoasBase, campoPersonalizados.Where(c => c.Modulo == Types.Modulo.Pessoas));
            return _pessoaLista;
        }
    }
}
