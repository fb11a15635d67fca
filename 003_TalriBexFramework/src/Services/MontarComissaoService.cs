/*
 * Pulls Comissao records from the commission app service, turns each one into a domain Comissao
 * wrapped in Persistent with the source Id, and writes such lists through the Comissao write
 * repository. MontarListaComissoes builds the list and SalvarListaComissoes stores it. The two
 * methods share no state, so the caller must pass the built list from one to the other.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Projections.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

#pragma warning disable 1591

namespace TalriBex.Framework.Services
{
    public class MontarComissaoService : IMontarComissaoService
    {
        private readonly IComissaoAppService _comissaoAppService;
        private readonly IRepositoryBaseWrite<Comissao> _comissaoRepositoryWrite;

        public MontarComissaoService(IComissaoAppService comissaoAppService, 
                                  IRepositoryBaseWrite<Comissao> comissaoRepositoryWrite)
        {
            _comissaoAppService = comissaoAppService;
            _comissaoRepositoryWrite = comissaoRepositoryWrite;
        }

        #region Conversão

        /// <summary>
        /// Delegates to the static ComissaoProjection, so all field mapping for a Comissao happens
        /// there.
        /// </summary>
        private Comissao RetornaObjetoComissao(ComissaoConversao comissaoConversao)
        {
            return ComissaoProjection.RetornaObjetoComissao(comissaoConversao);
        }

        #endregion

        #region Salvar e Montar a lista de Comissões

        public async Task<IEnumerable<Persistent<Comissao>>> MontarListaComissoes()
        {
            IEnumerable<ComissaoConversao> comissoes = await _comissaoAppService.ObterListaDeComissoes();

            // Starts out empty; the lambda below replaces it with the materialized list.
            IEnumerable<Persistent<Comissao>> comissoesDomain = Enumerable.Empty<Persistent<Comissao>>();

            await Task.Factory.StartNew(() =>
            {
                // ToList forces every projection to run inside the started task before it is
                // awaited, not later when the caller enumerates the result. An empty source gives
                // an empty list.
                comissoesDomain = comissoes.Select(MontarPersistentComissao).ToList();
            });

            return comissoesDomain;
        }

        public async Task SalvarListaComissoes(IEnumerable<Persistent<Comissao>> comissoes)
        {
            // An empty input returns before the repository is touched, so no empty batch is
            // written.
            if (!comissoes.Any())
                return;

            // Only the wrapped Obj values reach the repository; the Persistent Id is not passed
            // on.
            await _comissaoRepositoryWrite.AddAsync(comissoes.Select(c => c.Obj).ToList());
        }

        #endregion

        #region Métodos Private

        /// <summary>
        /// Keeps the source record's Id alongside the converted Comissao.
        /// </summary>
        private Persistent<Comissao> MontarPersistentComissao(ComissaoConversao comissaoConversao)
        {
            return new Persistent<Comissao>(comissaoConversao.Id, RetornaObjetoComissao(comissaoConversao));
        }

        #endregion
    }
}
