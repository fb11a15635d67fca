/*
 * Loads municipal tax (ISS) settings as conversion records from an app service and turns each one
 * into a TributacaoMunicipal domain object, wrapped in Persistent with the record's Id. It also
 * saves such a list through a write repository. Building the list first prepares InformacaoPadrao
 * with company and fiscal-operation data. Saving adds the domain objects, then registers one
 * TributacaoMunicipalDb per item in InformacaoSalva.
 */
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.Cadastros.TributacoesMunicipais;
using TalriBex.Framework.Projections.TributacoesMunicipais;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Database.Models;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    /// <summary>
    /// Holds only injected dependencies and no per-call state. InformacaoPadrao and InformacaoSalva
    /// are reached through their static Init calls.
    /// </summary>
    public class MontarTributacaoMunicipalService : IMontarTributacaoMunicipalService
    {
        private readonly ITributacaoMunicipalAppService _tributacaoMunicipalAppService;
        private readonly IRepositoryWrite<TributacaoMunicipal> _tributacaoMunicipalRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        /// <summary>
        /// The tributacaoEstadual parameters fill the municipal app service field and the municipal
        /// write repository field.
        /// </summary>
        public MontarTributacaoMunicipalService(
            ITributacaoMunicipalAppService tributacaoEstadualAppService,
            IRepositoryWrite<TributacaoMunicipal> tributacaoEstadualRepositoryWrite,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _tributacaoMunicipalAppService = tributacaoEstadualAppService;
            _tributacaoMunicipalRepositoryWrite = tributacaoEstadualRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Starts InformacaoPadrao and gives it the pessoa and operacao fiscal read repositories.
        /// It then loads companies and fiscal operations, in that chain order, and does so again on
        /// every list build.
        /// </summary>
        private void InicializarDados()
        {
           InformacaoPadrao.Init()
                .SetarRepository(_pessoaRepositoryRead, _operacaoFiscalRepositoryRead)
                .CarregarEmpresas()
                .CarregarOperacoesFiscais();
        }

        /// <summary>
        /// The conversion-to-domain mapping is left entirely to TributacaoMunicipalProjection.
        /// </summary>
        private TributacaoMunicipal RetornaObjetoTributacaoMunicipal(TributacaoMunicipalConversao tributacaoMunicipalConversao) =>
            TributacaoMunicipalProjection.RetornaObjetoTributacaoMunicipal(tributacaoMunicipalConversao);

        public async Task<IEnumerable<Persistent<TributacaoMunicipal>>> MontarListaTributacoesMunicipais()
        {
            // Prepares the shared default data before the records are fetched and converted.
            InicializarDados();

            var tributacoesMunicipais = await _tributacaoMunicipalAppService.ObterListaDeTributacoesMunicipais();

            IEnumerable<Persistent<TributacaoMunicipal>> tributacoesMunicipaisDomain = Enumerable.Empty<Persistent<TributacaoMunicipal>>();

            // Runs the conversion on a thread-pool task and awaits it. ToList makes the projection
            // happen inside that task, not lazily when the caller enumerates. If the app service
            // returns no records, the result is an empty list.
            await Task.Factory.StartNew(() =>
            {
                tributacoesMunicipaisDomain = tributacoesMunicipais
                    .Select(tributacaoMunicipalConversao => RetornaPersistentTributacaoMunicipal(tributacaoMunicipalConversao))
                    .ToList();
            });

            return tributacoesMunicipaisDomain;
        }

        public async Task SalvarListaTributacoesMunicipais(IEnumerable<Persistent<TributacaoMunicipal>> tributacoesMunicipais)
        {
            // Empty input returns at once, so neither the repository nor InformacaoSalva is
            // touched. Otherwise the sequence is enumerated here, in AddAsync's projection, and
            // again for the saved records.
            if (!tributacoesMunicipais.Any())
                return;

            // Only the domain objects go to the repository; the Persistent identifiers are used
            // afterwards for the saved records.
            await _tributacaoMunicipalRepositoryWrite.AddAsync(tributacoesMunicipais.Select(t => t.Obj));

            // Each TributacaoMunicipalDb takes the domain Id as text, the Persistent's
            // Identificador, the ISS CST code, and the IRRF percentage and dispensation value.
            // Those two come from Iss only when it is an ISSRetido. For any other ISS the cast
            // yields null, and GetValueOrDefault stores the type's default, for example 0 and 0
            // for numeric fields.
            InformacaoSalva.Init()
                .CarregarTributacaoMunicipal(tributacoesMunicipais
                    .Select(persistent => new { persistent, tributacaoMunicipal = persistent.Obj })
                    .Select(b =>
                        new
                        {
                            b,
                            retido = (b.tributacaoMunicipal.Iss as ISSRetido)
                        })
                    .Select(b =>
                        new TributacaoMunicipalDb(
                            b.b.tributacaoMunicipal.Id.ToString(),
                            b.b.persistent.Identificador,
                            b.b.tributacaoMunicipal.Iss.CstIss.Codigo,
                            (b?.retido?.PercentualIrrf).GetValueOrDefault(),
                            (b?.retido?.ValorDispensaIrrf).GetValueOrDefault()))
                    .ToList());
        }

        /// <summary>
        /// Pairs the conversion record's Id with its projected domain object.
        /// </summary>
        private Persistent<TributacaoMunicipal> RetornaPersistentTributacaoMunicipal(TributacaoMunicipalConversao tributacaoMunicipalConversao) =>
            new Persistent<TributacaoMunicipal>(
                tributacaoMunicipalConversao.Id,
                RetornaObjetoTributacaoMunicipal(tributacaoMunicipalConversao));
    }
}
