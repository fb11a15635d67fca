/*
 * Loads CentroCusto records from ICentroCustoAppService as Persistent<CentroCusto> items and links
 * them into parent-child relations while building one flat list. Saving replaces the repository
 * contents and refreshes InformacaoSalva. An item is linked by matching its CodigoUnicoAntecessor
 * to the CodigoUnico of an item that appeared earlier. The save path writes only IsPrincipal items
 * to the repository but caches every item.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Projections.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarCentroCustoService : IMontarCentroCustoService
    {
        private readonly ICentroCustoAppService _centroCustoAppService;
        private readonly IRepositoryBaseWrite<CentroCusto> _repositoryCentroCustoWrite;

        public MontarCentroCustoService(ICentroCustoAppService centroCustoAppService, 
                                        IRepositoryBaseWrite<CentroCusto> repositoryCentroCustoWrite)
        {
            _centroCustoAppService = centroCustoAppService;
            _repositoryCentroCustoWrite = repositoryCentroCustoWrite;
        }

        #region Private

        private CentroCusto RetornaObjetoCentroCusto(CentroCustoConversao centroCustoConversao)
        {
            return CentroCustoProjection.RetornaObjetoCentroCusto(centroCustoConversao);
        }

        #endregion

        public async Task<IEnumerable<Persistent<CentroCusto>>> MontarListaCentroCustos()
        {
            var centroCustos = await _centroCustoAppService.ObterListaDeCentrosDeCusto();

            // Filled inside the task and also searched for parents, so it only ever holds items
            // already processed.
            var centroCustosDomain = new List<Persistent<CentroCusto>>();

            await Task.Factory.StartNew(() =>
            {
                foreach (var c in centroCustos)
                {
                    Persistent<CentroCusto> centroCusto = new Persistent<CentroCusto>(c.Id, RetornaObjetoCentroCusto(c));

                    // Attaches the new item to the first earlier item whose CodigoUnico equals its
                    // CodigoUnicoAntecessor. For example, order A (CodigoUnico 1) then B
                    // (antecessor 1) puts B under A. Order B then A leaves B unlinked, because A
                    // is not yet in the list. With no match, ?. skips the call.
                    centroCustosDomain.FirstOrDefault(p => p.Obj.CodigoUnico == centroCusto.Obj.CodigoUnicoAntecessor)?.Obj.Adicionar(centroCusto.Obj);

                    // Every item, linked or not, goes into the flat result, so a linked child
                    // appears both here and under its parent.
                    centroCustosDomain.Add(centroCusto);
                }
            });

            return centroCustosDomain;
        }

        public async Task SalvarListaCentroCustos(IEnumerable<Persistent<CentroCusto>> centroCustos)
        {
            // Empty input returns before DeleteAll, so an empty list never clears stored rows.
            if (!centroCustos.Any()) return;

            // Clears before the add, so afterwards the repository holds only this list's
            // IsPrincipal items.
            _repositoryCentroCustoWrite.DeleteAll();

            // Only items with IsPrincipal set are passed to AddAsync.
            await _repositoryCentroCustoWrite.AddAsync(centroCustos.Where(c => c.Obj.IsPrincipal).Select(f => f.Obj));

            // Every item is cached, principal or not, with its Id as a string, the Persistent
            // identifier, CodigoUnico and Descricao.
            InformacaoSalva.Init().CarregarCentrosCusto(centroCustos
                                                        .Select(persistent =>
                                                        {
                                                            return new Database.Models.CentroCustoDb(persistent.Obj.Id.ToString(),
                                                                                                     persistent.Identificador,
                                                                                                     persistent.Obj.CodigoUnico,
                                                                                                     persistent.Obj.Descricao);
                                                        })
                                                         .ToList());
        }

    }
}
