/*
 * Builds a trial-balance report over a tree of entities of type T for one request. Obter runs
 * CriarBalancete and projects the built Balancete to a DTO. CriarBalancete copies the dates,
 * reference account, consolidation flag and company from the request into a builder. It then
 * attaches the records returned by the tree repository's GetAll and the movements read for that
 * builder. Subclasses supply only the MovimentoConta code selector and the plan-of-accounts flag
 * used by the movement query.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    /// <summary>
    /// T is constrained to EntityTree&lt;T&gt;, so one base serves any self-referencing tree such
    /// as CentroCusto or PlanoConta.
    /// </summary>
    public abstract class BalanceteBaseAppService<T> : IBalanceteAppService where T : EntityTree<T>
    {

        private readonly IRepositoryTreeRead<T> _repositoryTreeRead;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;


        protected BalanceteBaseAppService(IRepositoryTreeRead<T> repositoryTreeRead, IMovimentoContaRepositoryRead movimentoContaRepositoryRead)
        {
            _repositoryTreeRead = repositoryTreeRead;
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
        }

        public BalanceteDto Obter(BalanceteBaseDto balanceteBaseDto)
        {
            return CriarBalancete(balanceteBaseDto).ProjectedAsDto();
        }

        protected Balancete<T> CriarBalancete(BalanceteBaseDto balanceteBaseDto)
        {

            var balancete = Balancete<T>.Criar()
                .ComDataInicial(balanceteBaseDto.DataInicial)
                .ComDataFinal(balanceteBaseDto.DataFinal)
                .ComContaReferencia(balanceteBaseDto.ContaReferencia)
                .ComInformacaoConsolidado(balanceteBaseDto.Consolidado)
                .ComEmpresa(balanceteBaseDto.IdEmpresa);


            // The movement query receives the builder itself, whose filters were all set in the
            // chain above, so those calls come before it.
            balancete.ComRegistros(ObterRegistros());
            balancete.ComMovimentos(ObterMovimentos(balancete));



            return balancete.Build();



        }

        IEnumerable<T> ObterRegistros()
        {
            return _repositoryTreeRead.GetAll();
        }

        IEnumerable<BalanceteItemBase> ObterMovimentos(IBalancete balancete)
        {

            // The subclass's code selector and flag let one repository query serve both tree
            // types, matching each movement to its node by that code.
            return _movimentoContaRepositoryRead.ObterItensBalancete(MovimentoContaSpecification.PorBalancete(balancete), _fieldCodigoUnico, isPlanoConta);

        }


        /// <summary>
        /// Tells the movement query which code on a MovimentoConta ties a movement to a node of T.
        /// </summary>
        protected abstract Expression<Func<MovimentoConta, string>> _fieldCodigoUnico { get; }

        protected abstract bool isPlanoConta { get; }
    }
}
