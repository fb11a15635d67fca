/*
 * Builds domain Objeto instances from source records and saves them, then registers the saved ones
 * in InformacaoSalva. The build step loads all records and projects them on a background task,
 * pairing each with its source Id. The save step bulk-adds them and then records them in the
 * holder.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Database.Models;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using TalriBex.Framework.Projections.Movimentacoes;

namespace TalriBex.Framework.Services
{
    public class MontarObjetoService : IMontarObjetoService
    {
        private readonly IObjetoAppService _objetoAppService;
        private readonly IRepositoryWrite<Objeto> _objetoRepositoryWrite;

        public MontarObjetoService(IObjetoAppService objetoAppService, IRepositoryWrite<Objeto> objetoRepositoryWrite)
        {
            _objetoAppService = objetoAppService;
            _objetoRepositoryWrite = objetoRepositoryWrite;
        }

        private Objeto RetornaObjeto(ObjetoConversao objetoConversao) => ObjetoProjection.RetornarObjeto(objetoConversao);

        public async Task<IEnumerable<Persistent<Objeto>>> MontarListaObjetos()
        {
            var objetos = await _objetoAppService.ObterListaDeObjetos();
            var objetosDomain = new List<Persistent<Objeto>>();
            
            // The awaited task swaps in the projected list before it is returned, so the empty
            // placeholder never reaches the caller.
            await Task.Factory.StartNew(() => objetosDomain = objetos.Select(p => new Persistent<Objeto>(p.Id, RetornaObjeto(p))).ToList());
            
            return objetosDomain;
        }
        
        public async Task SalvarListaObjetos(IEnumerable<Persistent<Objeto>> objetos)
        {
            if (!objetos.Any())
                return;

            await _objetoRepositoryWrite.AddAsync(objetos.Select(p => p.Obj).ToList());
            
            // Runs only after AddAsync completes. It gives the holder each saved object's Id as
            // text together with its Identificador; an empty input returns before either step.
            InformacaoSalva.Init().CarregarObjeto(objetos.Select(persistent => new ObjetoDb(persistent.Obj.Id.ToString(), persistent.Identificador)).ToList());
        }
    }
}
