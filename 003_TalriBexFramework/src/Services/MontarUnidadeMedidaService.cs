/*
 * Loads units of measure from the application service, turns each into a domain object paired with
 * its source Id, and writes such a list to the repository. Saving replaces stored units that share
 * a Sigla with the incoming ones. Matching rows are deleted, the whole incoming list is added, and
 * each saved unit is then recorded in InformacaoSalva under its new domain Id and its source
 * identifier.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain = MelriRa.Domain;
using Infrastructure = MelriRa.Infrastructure;

namespace TalriBex.Framework.Services
{
    public class MontarUnidadeMedidaService : Interfaces.IMontarUnidadeMedidaService
    {
        private readonly AppServices.Interfaces.IUnidadeMedidaAppService _unidadeMedidaAppService;
        private readonly Infrastructure.Data.Core.Interfaces.IRepositoryRead<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida> _unidadeMedidaRepositoryRead;
        private readonly Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida> _unidadeMedidaRepositoryWrite;

        public MontarUnidadeMedidaService(AppServices.Interfaces.IUnidadeMedidaAppService unidadeMedidaAppService,
            Infrastructure.Data.Core.Interfaces.IRepositoryRead<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida> unidadeMedidaRepositoryRead,
            Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida> unidadeMedidaRepositoryWrite)
        {
            _unidadeMedidaAppService = unidadeMedidaAppService;
            _unidadeMedidaRepositoryRead = unidadeMedidaRepositoryRead;
            _unidadeMedidaRepositoryWrite = unidadeMedidaRepositoryWrite;
        }
        
        private Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida RetornaObjetoUnidadeMedida(Models.Cadastros.UnidadeMedida.UnidadeMedidaConversao unidadeMedidaConversao)
        {
            return Projections.ProdutosEServicos.UnidadeMedidaProjection.RetornaObjetoUnidadeMedida(unidadeMedidaConversao);
        }

        /// <summary>
        /// Returns one Persistent per entry of the fetched UnidadesMedidas collection, in the same
        /// order. Each wraps the projected domain unit under the source Id.
        /// </summary>
        public async System.Threading.Tasks.Task<IEnumerable<Models.Persistent<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida>>> MontarListaUnidadesMedidas()
        {
            var unidadeMedidaLista = await _unidadeMedidaAppService.ObterListaDeUnidadesDeMedida();

            IEnumerable<Models.Persistent<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida>> unidadesMedidasDomain = Enumerable.Empty<Models.Persistent<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida>>();

            // The projection runs on a pool task. ToList materializes the list inside that task,
            // so the awaited result holds finished objects rather than a deferred query.
            await Task.Factory.StartNew(() =>
            {
                unidadesMedidasDomain = unidadeMedidaLista
                    .UnidadesMedidas.Select(MontarPersistentUnidadeMedida).ToList();
            });
            
            return unidadesMedidasDomain;
        }
        
        public async Task SalvarListaUnidadesMedidas(IEnumerable<Models.Persistent<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida>> unidadesMedidas)
        {
            // With an empty list the method returns at once, touching neither the repository nor
            // InformacaoSalva.
            if (!unidadesMedidas.Any())
                return;

            // Every stored unit is read, because the match against the incoming list is done in
            // memory by Sigla.
            var unidadesMedidasDb = _unidadeMedidaRepositoryRead.Find(
                Domain.Core.EntityBaseSpecification<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida>.All()
                );

            // Stored units whose Sigla appears in the incoming list are deleted before the add.
            // For example, stored {KG, CX} with incoming {KG, UN} deletes KG and keeps CX. The add
            // then inserts KG and UN, so KG is not duplicated.
            _unidadeMedidaRepositoryWrite.Delete(unidadesMedidasDb.Where(u => unidadesMedidas.Select(uu => uu.Obj.Sigla).Contains(u.Sigla)));
            
            await _unidadeMedidaRepositoryWrite.AddAsync(unidadesMedidas.Select(u => u.Obj));
            
            // The record pairs each unit's new domain Id (as text) with the source Identificador,
            // together with its inclusion date, description and Sigla.
            Services.Dados.InformacaoSalva.Init()
                .CarregarUnidadeMedida(unidadesMedidas.Select(persisent => new Database.Models.UnidadeMedidaDb(persisent.Obj.Id.ToString(), persisent.Identificador, persisent.Obj.DataInclusao, persisent.Obj.Descricao, persisent.Obj.Sigla)).ToList());
        }

        /// <summary>
        /// The conversion's Id becomes the Persistent identifier, which links the domain unit back
        /// to its source record.
        /// </summary>
        private Models.Persistent<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida> MontarPersistentUnidadeMedida(Models.Cadastros.UnidadeMedida.UnidadeMedidaConversao unidadeMedidaConversao) => new Models.Persistent<Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida.UnidadeMedida>(unidadeMedidaConversao.Id, RetornaObjetoUnidadeMedida(unidadeMedidaConversao));
    }
}
