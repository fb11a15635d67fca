/*
 * Builds an in-memory chart-of-accounts tree from the app service's conversion records and then
 * persists it. MontarListaPlanoContas wraps each record in a Persistent keyed by its Id. It nests
 * each entry under an earlier entry whose CodigoUnico matches its CodigoUnicoAntecessor, and
 * rewrites matching CodigoMae values on the remaining records. SalvarListaPlanoContas then
 * replaces the stored data with that list and loads it into InformacaoSalva.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Database.Models;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Projections.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;

namespace TalriBex.Framework.Services
{
    public class MontarPlanoContaService : IMontarPlanoContaService
    {
        private readonly IPlanoContaAppService _planoDeContaAppService;
        private readonly IRepositoryBaseWrite<PlanoConta> _repositoryPlanoContaWrite;

        public MontarPlanoContaService(IPlanoContaAppService planoDeContaAppService,
            IRepositoryBaseWrite<PlanoConta> repositoryPlanoContaWrite)
        {
            _planoDeContaAppService = planoDeContaAppService;
            _repositoryPlanoContaWrite = repositoryPlanoContaWrite;
        }

        private PlanoConta RetornaObjetoPlanoConta(PlanoContaConversao planoContaConversao)
        {
            return PlanoContaProjection.RetornaObjetoPlanoConta(planoContaConversao);
        }

        public async Task<IEnumerable<Persistent<PlanoConta>>> MontarListaPlanoContas()
        {
            var planoContas   = await _planoDeContaAppService.ObterListaDePlanoDeContas();
            var listaPlanoConta = new List<Persistent<PlanoConta>>();
            foreach (var planoContaConversao in planoContas)
            {
                var planoConta = new Persistent<PlanoConta>(planoContaConversao.Id, RetornaObjetoPlanoConta(planoContaConversao));
                // The parent lookup only searches entries already added, so a child listed before
                // its parent is not nested; on duplicate codes the first match wins.
                listaPlanoConta.FirstOrDefault(p => p.Obj.CodigoUnico == planoConta.Obj.CodigoUnicoAntecessor)?.Obj?.Adicionar(planoConta.Obj);
                // Records whose CodigoMae equals this record's Codigo have it replaced with this
                // entry's CodigoUnico.
                foreach (var conversao in planoContas.Where(p => p.CodigoMae == planoContaConversao.Codigo))
                    conversao.SetarCodigoMae(planoConta.Obj?.CodigoUnico);
                listaPlanoConta.Add(planoConta);
            }
            return listaPlanoConta;
        }

        public async Task SalvarListaPlanoContas(IEnumerable<Persistent<PlanoConta>> planoContas)
        {
            // An empty list returns before DeleteAll, so existing stored records are kept.
            if (!planoContas.Any())
                return;
            _repositoryPlanoContaWrite.DeleteAll();
            // Only entries flagged IsPrincipal are passed to AddAsync.
            await _repositoryPlanoContaWrite.AddAsync(planoContas.Where(p => p.Obj.IsPrincipal).Select(f => f.Obj));
            // Every entry, principal or not, is loaded as a PlanoContaDb built from its Id text,
            // Identificador, CodigoUnico and Descricao.
            InformacaoSalva.Init().CarregarPlanoContas(planoContas.Select(persistent => new PlanoContaDb(persistent.Obj.Id.ToString(), persistent.Identificador, persistent.Obj.CodigoUnico, persistent.Obj.Descricao)).ToList());
        }
    }
}
