/*
 * Builds the rows of two industry reports for the user's company: production schedules filtered by
 * situation and a date range, and the raw materials forecast by production orders issued in a date
 * range. Schedules are read first. Every production order their items reference is then fetched in
 * one batch, and the company's active holidays and its work schedule are loaded once and shared by
 * every row. Each schedule is wrapped with those orders and a production calculation before being
 * projected to a DTO. The materials report flattens the orders' stages into one row per forecast
 * raw material.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.IndustriasProjection.Programacoes;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Feriados;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.JornadasTrabalho;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class ProgramacaoIndustriaRelatorioAppService : IProgramacaoIndustriaRelatorioAppService
    {
        private readonly IRepositoryRead<ProgramacaoIndustria> _programacaoIndustriaRepositoryRead;
        private readonly IRepositoryRead<Feriado> _feriadoRepositoryRead;
        private readonly IRepositoryRead<JornadaTrabalho> _jornadaTrabalhoRepositoryRead;
        private readonly IOrdemProducaoRepositoryRead _ordemProducaoRepositoryRead;

        public ProgramacaoIndustriaRelatorioAppService(IRepositoryRead<ProgramacaoIndustria> programacaoIndustriaRepositoryRead, IRepositoryRead<Feriado> feriadoRepositoryRead, IRepositoryRead<JornadaTrabalho> jornadaTrabalhoRepositoryRead, IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead)
        {
            _programacaoIndustriaRepositoryRead = programacaoIndustriaRepositoryRead;
            _feriadoRepositoryRead = feriadoRepositoryRead;
            _jornadaTrabalhoRepositoryRead = jornadaTrabalhoRepositoryRead;
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;
        }

        public IEnumerable<ImpressoProgramacaoDto> ObterProgramacoes(DateTime dataInicial, DateTime dataFinal, Int32 tipoData, Int32 codigoSituacao, IUsuarioIdentity usuarioIdentity)
        {
            var spec = ProgramacaoIndustriaSpecification.PorSituacao(ProgramacaoIndustriaSpecification.PorEmpresa(usuarioIdentity.IdEmpresa), codigoSituacao);
            // A tipoData of 1 filters on the schedule's initial date. Any other value, including
            // 0, filters on its final date. Both use the same range.
            spec = (tipoData == 1) ? ProgramacaoIndustriaSpecification.PorDataInicial(spec, dataInicial, dataFinal) :  ProgramacaoIndustriaSpecification.PorDataFinal(spec, dataInicial, dataFinal);

            var programacoes = this._programacaoIndustriaRepositoryRead.Find(spec);

            // One query loads the orders referenced by the items of all returned schedules, rather
            // than one query per schedule, and each ImpressoProgramacao receives the whole set.
            var ordensProducao = this._ordemProducaoRepositoryRead.GetIn(x => x.Id, programacoes.SelectMany(i => i.Itens.Select(x => x.OrdemProducaoReferencia)));

            var feriados = this._feriadoRepositoryRead.Find(EntityEmpresaSpecification<Feriado>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa));

            // FindOne takes a single work schedule for the company, and its working days feed
            // every CalculoProducao built in the loop.
            var jornadaTrabalho = this._jornadaTrabalhoRepositoryRead.FindOne(EntityBaseEmpresaSpecification<JornadaTrabalho>.PorEmpresa(usuarioIdentity.IdEmpresa));

            var dtos = new List<ImpressoProgramacaoDto>();
            foreach (var programacaoIndustria in programacoes)
            {
                // A new CalculoProducao is built for each schedule, but always from the same
                // holidays and working days loaded above.
                var impressoProgramacao = new ImpressoProgramacao(programacaoIndustria, ordensProducao, new CalculoProducao(feriados, jornadaTrabalho.DiasTrabalho));

                dtos.Add(ProgramacaoIndustriaProjection.ProjectedAsDto(impressoProgramacao));
            }

            return dtos;
        }

        public IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto> ObterMateriasPrimasOrdensProducao(DateTime dataInicial, DateTime dataFinal, Int32 codigoSituacao, IUsuarioIdentity usuarioIdentity)
        {
            var spec = OrdemProducaoSpecification.PorSituacao(OrdemProducaoSpecification.PorEmpresa(usuarioIdentity.IdEmpresa), codigoSituacao);
            // dataInicial is cut to midnight by Date, so 05/03 14:30 becomes 05/03 00:00, while
            // dataFinal passes through ToFinalDia.
            spec = OrdemProducaoSpecification.PorDataEmissao(spec, dataInicial.Date, dataFinal.ToFinalDia());

            var ordens = _ordemProducaoRepositoryRead.Find(spec);

            // Flattens every forecast raw material of every stage of every returned order into one
            // sequence, one report row each.
            var materias = ordens?.SelectMany(x => x.Etapas?.SelectMany(y => y.ObterMateriasPrimasPrevistas()));

            var impresso = materias?.Select(a => new ImpressoProgramacaoEtapaProducaoMateriaPrima(a));

            return impresso.ProjectedAsCollectionDto();
        }
    }
}
