/*
 * Builds RegistroR domain records from R02 and R03 conversion entries, but only when the selected
 * company, read as an Emitente, has at least one ECF at its point of sale. Otherwise it returns an
 * empty list without calling the app service. Entries are wrapped in Persistent with their own Id,
 * and the save method writes just the domain objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.RegistrosRz;
using TalriBex.Framework.Projections.RegistrosRz;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;

namespace TalriBex.Framework.Services
{
    public class MontarRegistroRzService : IMontarRegistroRzService
    {
        private readonly IRegistroRzAppService _registroRzAppService;
        private readonly IRepositoryBaseWrite<RegistroPafEcf> _registroPafEcfRepositoryWrite;

        public MontarRegistroRzService(IRegistroRzAppService registroRzAppService,
                                IRepositoryBaseWrite<RegistroPafEcf> registroPafEcfRepositoryWrite)
        {
            _registroRzAppService = registroRzAppService;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;
        }

        private RegistroR RetornaObjetoRegistroR02(RegistroR02Conversao registroR02Conversao)
        {
            return RegistroR02Projection.RetornaObjetoRegistroR02(registroR02Conversao);
        }

        private RegistroR RetornaObjetoRegistroR03(RegistroR03Conversao registroR03Conversao)
        {
            return RegistroR03Projection.RetornaObjetoRegistroR03(registroR03Conversao);
        }


        public async Task<IEnumerable<Persistent<RegistroR>>> MontarListaRegistrosRz()
        {
            var registrosRzDomain = new List<Persistent<RegistroR>>();

            // The ECF check needs InformacaoPadrao.EmpresaSelecionada to convert to an Emitente
            // that has a PontoDeVenda.
            var doesExistEcf = InformacaoPadrao.EmpresaSelecionada.To<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes.Emitente>().PontoDeVenda.Ecfs.Any();

            if (!doesExistEcf)
                return registrosRzDomain;

            // This call is reached only when the ECF check passed.
            var registrosRz = await _registroRzAppService.ObterListaRegistrosRz();

            // Both AddRange calls run one after the other on a single background task, and the
            // await completes them before the list is returned.
            await Task.Factory.StartNew(() =>
            {
                // OfType keeps only R02 entries here. Entries of any type other than R02 or R03
                // are left out of the result.
                registrosRzDomain.AddRange(registrosRz.OfType<RegistroR02Conversao>().Select(registroRzConversao =>
                new Persistent<RegistroR>(registroRzConversao.Id, RetornaObjetoRegistroR02(registroRzConversao))).ToList());

                // R03 records are appended after all R02 records. For example, the input [R03 a,
                // R02 b, R03 c] yields [b, a, c].
                registrosRzDomain.AddRange(registrosRz.OfType<RegistroR03Conversao>().Select(registroRzConversao =>
                new Persistent<RegistroR>(registroRzConversao.Id, RetornaObjetoRegistroR03(registroRzConversao))).ToList());
            });

            return registrosRzDomain;
        }

        public async Task SalvarListaRegistrosRz(IEnumerable<Persistent<RegistroR>> registrosRz)
        {
            if (!registrosRz.Any())
                return;

            // The domain objects are materialized into a list before being passed to AddAsync.
            await _registroPafEcfRepositoryWrite.AddAsync(registrosRz.Select(r => r.Obj).ToList());
        }
    }
}
