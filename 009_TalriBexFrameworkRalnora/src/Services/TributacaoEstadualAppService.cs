/*
 * Builds the state-tax list for the caller. Stock items are fetched first because the state-tax
 * service takes them as input. Its result then goes through TributacaoEstadualProjection, which
 * groups percentages by UF code and validates them.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais;
using TalriBex.FrameworkRalnora.Projections;
using TalriBex.ServiceRalnora.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.FrameworkRalnora.Services
{
    public class TributacaoEstadualAppService : ITributacaoEstadualAppService
    {
        private readonly ITributacaoEstadualService _tributacaoEstadualService;
        private readonly IEstoqueService _estoqueService;

        public TributacaoEstadualAppService(ITributacaoEstadualService tributacaoEstadualService,
                                            IEstoqueService estoqueService)
        {
            _tributacaoEstadualService = tributacaoEstadualService;
            _estoqueService = estoqueService;
        }

        public async Task<IEnumerable<TributacaoEstadualConversao>> ObterListaDeTributacoesEstaduais()
        {
            // Must finish before the tax lookup, since the estoques are that call's argument.
            var estoques = await _estoqueService.ObterListaDeEstoques();

            var tributacoesEstaduais = await _tributacaoEstadualService.ObterListaDeTributacoesEstaduais(estoques);

            // Percentage validation happens inside this projection, once per taxation.
            return tributacoesEstaduais.ProjectListModelAsConversao();
        }
    }
}
