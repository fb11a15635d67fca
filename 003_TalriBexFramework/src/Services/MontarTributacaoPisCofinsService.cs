/*
 * Loads PIS/COFINS tax settings as conversion records from an app service and maps each one to a
 * TributacaoPISCOFINS domain object, wrapped in Persistent with the record's Id. It also saves
 * such lists through a write repository. Saving adds the domain objects first, then registers one
 * TributacaoPisCofinsDb per item in InformacaoSalva. Unlike the municipal service, building the
 * list prepares no InformacaoPadrao data.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais;
using TalriBex.Framework.Projections.TributacoesFederais;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Database.Models;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarTributacaoPisCofinsService : IMontarTributacaoPisCofinsService
    {
        private readonly ITributacaoPisCofinsAppService _tributacaoPisCofinsAppService;
        private readonly IRepositoryWrite<TributacaoPISCOFINS> _tributacaoPisCofinsRepositoryWrite;

        /// <summary>
        /// Stores the app service and the write repository; no other state is kept.
        /// </summary>
        public MontarTributacaoPisCofinsService(
            ITributacaoPisCofinsAppService tributacaoPisCofinsAppService,
            IRepositoryWrite<TributacaoPISCOFINS> tributacaoPisCofinsRepositoryWrite)
        {
            _tributacaoPisCofinsAppService = tributacaoPisCofinsAppService;
            _tributacaoPisCofinsRepositoryWrite = tributacaoPisCofinsRepositoryWrite;
        }

        /// <summary>
        /// Mapping is left entirely to TributacaoPisCofinsProjection.
        /// </summary>
        private TributacaoPISCOFINS RetornaObjetoTributacaoPisCofins(TributacaoPisCofinsConversao tributacaoPisCofinsConversao) =>
            TributacaoPisCofinsProjection.RetornaObjetoTributacaoPisCofins(tributacaoPisCofinsConversao);

        public async Task<IEnumerable<Persistent<TributacaoPISCOFINS>>> MontarListaTributacoesPisCofins()
        {
            var tributacoesPisCofins = await _tributacaoPisCofinsAppService.ObterListaDeTributacoesPisCofins();

            IEnumerable<Persistent<TributacaoPISCOFINS>> tributacoesPisCofinsDomain = Enumerable.Empty<Persistent<TributacaoPISCOFINS>>();

            // Converts on a thread-pool task and awaits it. ToList forces every projection to run
            // inside that task, so the returned list is already built; with no records it stays an
            // empty list.
            await Task.Factory.StartNew(() =>
            {
                tributacoesPisCofinsDomain = tributacoesPisCofins
                    .Select(tributacaoPisCofinsConversao => RetornaPersistentTributacaoPisCofins(tributacaoPisCofinsConversao))
                    .ToList();
            });

            return tributacoesPisCofinsDomain;
        }

        public async Task SalvarListaTributacoesPisCofins(IEnumerable<Persistent<TributacaoPISCOFINS>> tributacoesPisCofins)
        {
            // Empty input returns without calling AddAsync or InformacaoSalva. Otherwise the
            // sequence is enumerated here, in AddAsync's projection, and again for the saved
            // records.
            if (!tributacoesPisCofins.Any())
                return;

            // Only the domain objects are handed to the repository; the wrappers' identifiers are
            // kept for the records below.
            await _tributacaoPisCofinsRepositoryWrite.AddAsync(tributacoesPisCofins.Select(t => t.Obj));

            // The record list is materialised with ToList before it is handed over. Each record
            // holds only the domain Id as text and the Persistent's Identificador; no tax values
            // are carried.
            InformacaoSalva.Init()
                .CarregarTributacaoPisCofins(tributacoesPisCofins
                .Select(persisent => new { persisent, tributacaoPisCofins = persisent.Obj })
                .Select(b =>
                    new TributacaoPisCofinsDb(
                        b.tributacaoPisCofins.Id.ToString(),
                        b.persisent.Identificador))
                .ToList());
        }

        /// <summary>
        /// Pairs the conversion record's Id with its projected domain object.
        /// </summary>
        private Persistent<TributacaoPISCOFINS> RetornaPersistentTributacaoPisCofins(TributacaoPisCofinsConversao tributacaoPisCofinsConversao) =>
            new Persistent<TributacaoPISCOFINS>(
                tributacaoPisCofinsConversao.Id,
                RetornaObjetoTributacaoPisCofins(tributacaoPisCofinsConversao));
    }
}
