/*
 * Pulls Turno records from the Turno app service, converts each into a domain Turno wrapped in
 * Persistent with the source Id, and stores such lists through the Turno write repository.
 * MontarListaTurnos first hands the usuario read repository to InformacaoPadrao and runs
 * CarregarUsuarios(false), and only then fetches and converts the records. SalvarListaTurnos takes
 * that list back and adds the wrapped objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Turnos;
using TalriBex.Framework.Projections.Turnos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Data.Core.Interfaces;
#pragma warning disable 1591

namespace TalriBex.Framework.Services
{
    public class MontarTurnoService : IMontarTurnoService
    {
        private readonly ITurnoAppService _turnoAppService;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IRepositoryBaseWrite<Turno> _turnoRepositoryWrite;

        public MontarTurnoService(ITurnoAppService turnoAppService, 
                                  IUsuarioRepositoryRead usuarioRepositoryRead,
                                  IRepositoryBaseWrite<Turno> turnoRepositoryWrite)
        {
            _turnoAppService = turnoAppService;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _turnoRepositoryWrite = turnoRepositoryWrite;
        }

        /// <summary>
        /// Runs at the start of every MontarListaTurnos call, so the InformacaoPadrao chain is set
        /// up before any record is converted.
        /// </summary>
        private void InicializarDados()
        {
            InformacaoPadrao.Init()
                            .SetarRepository(_usuarioRepositoryRead)
                            .CarregarUsuarios(false);
        }

        #region Conversão

        /// <summary>
        /// Delegates to the static TurnoProjection, so all field mapping for a Turno happens there.
        /// </summary>
        private Turno RetornaObjetoTurno(TurnoConversao turnoConversao)
        {
            return TurnoProjection.RetornaObjetoTurno(turnoConversao);
        }

        #endregion

        #region Salvar e Montar a lista de Turnos

        public async Task<IEnumerable<Persistent<Turno>>> MontarListaTurnos()
        {
            InicializarDados();

            IEnumerable<TurnoConversao> turnos = await _turnoAppService.ObterListaDeTurnos();

            // Starts out empty; the lambda below replaces it with the materialized list.
            IEnumerable<Persistent<Turno>> turnosDomain = Enumerable.Empty<Persistent<Turno>>();

            await Task.Factory.StartNew(() =>
            {
                // ToList makes every conversion run inside the started task, so none is deferred
                // to the caller's enumeration. An empty source gives an empty list.
                turnosDomain = turnos.Select(MontarPersistentTurno).ToList();
            });

            return turnosDomain;
        }

        public async Task SalvarListaTurnos(IEnumerable<Persistent<Turno>> turnos)
        {
            // An empty input returns early, so the repository is never called with nothing to add.
            if (!turnos.Any())
                return;

            // The projection j => j.Obj is not materialized here; the Obj values are produced
            // whenever the repository enumerates the sequence.
            await _turnoRepositoryWrite.AddAsync(@turnos.Select(j => j.Obj));
        }

        #endregion
        
        #region Métodos Private

        /// <summary>
        /// Keeps the source record's Id alongside the converted Turno so the pair can be saved
        /// together.
        /// </summary>
        private Persistent<Turno> MontarPersistentTurno(TurnoConversao jornadaConversao)
        {
            return new Persistent<Turno>(jornadaConversao.Id, RetornaObjetoTurno(jornadaConversao));
        }

        #endregion
    }
}
