/*
 * Produces the lines of an Alterdata Contábil accounting file for one company and date range.
 * GerarArquivo loads that company's active account movements, fills each with its
 * chart-of-accounts entry, cost center and account, then hands them to a builder that builds and
 * saves the file. Any failure is logged and rethrown, and the builder is disposed in every case.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.AlterdataContabil.Classes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.AlterdataContabil
{
    [DoNotVirtualize]
    public class ArquivoAlterdataContabilService : IArquivoAlterdataContabilService
    {
        /// <summary>
        /// Source of the movements. The other three repositories only resolve the references those
        /// movements carry.
        /// </summary>
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryRead<Conta> _contaRepositoryRead;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoAlterdataContabilService(IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
            IRepositoryRead<Conta> contaRepositoryRead)
        {
            this._movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            this._planoContaRepositoryRead = planoContaRepositoryRead;
            this._centroCustoRepositoryRead = centroCustoRepositoryRead;
            this._contaRepositoryRead = contaRepositoryRead;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros)
        {
            // The builder comes from GetInstance rather than a constructor. The finally block
            // disposes it whether or not the build succeeds.
            var builder = ArquivoAlterdataContabilBuilder.GetInstance();
            ArquivoAlterdataContabil arquivo;
            try
            {
                // Movements must be loaded and filled before Build. Salvar then returns the file
                // whose content lines are handed back.
                arquivo = builder.ComMovimentosConta(this.GetMovimentosContas(parametros))
                    .Build()
                    .Salvar();
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Erro ao gerar arquivo Alterdata Contábil.", ex);
                // A bare throw keeps the original stack trace. Because of this, the return below
                // is reached only when arquivo was assigned.
                throw;
            }
            finally
            {
                builder.Dispose();
            }
            return arquivo.ConteudoArquivo;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerable<MovimentoConta> GetMovimentosContas(ParametrosArquivoContabilidade parameters)
        {
            // The specification combines active-by-company for EmpresaReferencia with the
            // DataInicial to DataFinal range.
            var movimentosConta = this._movimentoContaRepositoryRead.Find(MovimentoContaSpecificationEx.PorData(EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(parameters.EmpresaReferencia),
                parameters.DataInicial, parameters.DataFinal));

            // Codes are gathered one per movement, and no deduplication happens here.
            var planosContasCodigosUnicos = movimentosConta.Select(x => x.PlanoContaCodigo).ToListEmptyWhenNull();
            var centrosCustoCodigosUnicos = movimentosConta.Select(x => x.CentroCustoCodigo).ToListEmptyWhenNull();

            // Accounts, plans and cost centers are fetched in bulk up front, so the loop below
            // needs no lookup per movement.
            var contas = this._contaRepositoryRead.GetIn(x => x.Id, movimentosConta.Select(x => x.ContaReferencia));
            var planosContas = this._planoContaRepositoryRead.GetByListCodigoUnico(planosContasCodigosUnicos);
            var centrosCustos = this._centroCustoRepositoryRead.GetByListCodigoUnico(centrosCustoCodigosUnicos);

            // Each movement picks its own plan, cost center and account out of the preloaded
            // collections.
            foreach (var movimentoConta in movimentosConta)
            {
                movimentoConta.PreencherPlanoConta(planosContas);
                movimentoConta.PreencherCentroCusto(centrosCustos);
                movimentoConta.PreencherConta(contas);
            }
            // The enriched movements are returned as a list for the builder.
            return movimentosConta.ToListEmptyWhenNull();
        }
    }
}
