/*
 * Maps brand records from the app service to domain Marca objects wrapped in Persistent. It saves
 * them through the Marca write repository and mirrors them into the shared InformacaoSalva store
 * as MarcaDb records. Listing and saving are separate calls: MontarListaMarcas projects on a
 * background task, and SalvarListaMarcas writes the domain objects before building the MarcaDb
 * copies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.Marcas;
using TalriBex.Framework.Projections.ProdutosEServicos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace TalriBex.Framework.Services
{
    public class MontarMarcaService : IMontarMarcaService
    {
        private readonly IMarcaAppService _marcaAppService;
        private readonly IRepositoryWrite<Marca> _marcaRepository;

        public MontarMarcaService(IMarcaAppService marcaAppService
                                    , IRepositoryWrite<Marca> marcaRepository)
        {
            _marcaAppService = marcaAppService;
            _marcaRepository = marcaRepository;
        }

        private Marca RetornaObjetoMarca(MarcaConversao marcaConversao)
            => MarcaProjection.RetornaObjetoMarca(marcaConversao);

        public async Task<IEnumerable<Persistent<Marca>>> MontarListaMarcas()
        {
            var marcas = await _marcaAppService.ObterListaMarcas();
            IEnumerable<Persistent<Marca>> marcasDomain = Enumerable.Empty<Persistent<Marca>>();

            // The captured marcasDomain is overwritten inside the task, and ToList ensures the
            // mapping finishes there before the await returns.
            await Task.Factory.StartNew(() =>
            {
                marcasDomain = marcas.Select(Persistir).ToList();
            });

            return marcasDomain;
        }

        public async Task SalvarListaMarcas(IEnumerable<Persistent<Marca>> marcas)
        {
            // Empty input returns early, so neither the repository nor InformacaoSalva is touched.
            if (!marcas.Any())
                return;

            await _marcaRepository.AddAsync(marcas.Select(m => m.Obj));

            // Built only after AddAsync completes, each MarcaDb copies the domain Id as text, the
            // Persistent Identificador, and the domain DataInclusao, Versao, Ativo and Descricao.
            var marcasDb = marcas.Select(persistent => new MarcaDb(persistent.Obj.Id.ToString(), persistent.Identificador, persistent.Obj.DataInclusao, persistent.Obj.Versao, persistent.Obj.Ativo, persistent.Obj.Descricao)).ToList();
            InformacaoSalva.Init().CarregarMarca(marcasDb);
        }

        private Persistent<Marca> Persistir(MarcaConversao marcaConversao)
            => new Persistent<Marca>(marcaConversao.Id, RetornaObjetoMarca(marcaConversao));
    }
}
