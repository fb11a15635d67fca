/*
 * Builds an accounting CSV export of a company's account movements for a date range and returns
 * the file as text lines. GerarArquivo creates a builder, passes it the parameters and the
 * movements loaded by BuscarMovimentosConta, and asks the built file to save itself.
 * BuscarMovimentosConta loads the movements, then fetches the related plan-of-accounts entries,
 * cost centers, accounts and people in one batch each and fills them into every movement. Errors
 * are logged and rethrown, and the builder is disposed whether generation succeeds or fails.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.ArquivoCsv
{
    [DoNotVirtualizeAttribute]
    public class ArquivoCsvService : IArquivoCsvService
    {
        /// <summary>
        /// Read-only repositories, one per kind of record that a movement refers to; the service
        /// only reads through them.
        /// </summary>
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryRead<Conta> _contaRepositoryRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;

        public ArquivoCsvService(IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead, 
            IRepositoryRead<Conta> contaRepositoryRead, 
            IRepositoryRead<Pessoa> pessoaRepositoryRead)
        {
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros)
        {
            // The builder is created before the try so the finally block can always dispose it; if
            // creation itself throws, there is nothing to dispose.
            var movimentoContaArquivoCsvBuilder = MovimentoContaArquivoCsvBuilder.Criar();
            try
            {
                // The cast needs Build to return this concrete CSV type; any other type raises an
                // invalid cast exception, which the catch logs and rethrows like any other
                // failure.
                return ((ArquivoCsv<MovimentoContaArquivoCsv, MovimentoContaRegistroCsv>)movimentoContaArquivoCsvBuilder.ComParametros(parametros).ComMovimentosConta(BuscarMovimentosConta(parametros)).Build()).Salvar();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError("Erro ao gerar arquivo csv.", e);
                // A bare throw keeps the original stack trace for the caller after logging.
                throw;
            }
            finally
            {
                movimentoContaArquivoCsvBuilder.Dispose();
            }
        }

        private IEnumerable<MovimentoConta> BuscarMovimentosConta(ParametrosArquivoContabilidade parametros)
        {
            // Selects the movements matching the company reference, narrowed to the parameters'
            // start and end dates.
            var movimentosConta = _movimentoContaRepositoryRead.Find(MovimentoContaSpecificationEx.PorData(EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(parametros.EmpresaReferencia), parametros.DataInicial, parametros.DataFinal));
            // The codes from all movements are collected into one list so each related kind needs
            // a single lookup instead of one query per movement.
            var planosConta = _planoContaRepositoryRead.GetByListCodigoUnico(movimentosConta.Select(x => x.PlanoContaCodigo).ToListEmptyWhenNull());
            var centrosCusto = _centroCustoRepositoryRead.GetByListCodigoUnico(movimentosConta.Select(x => x.CentroCustoCodigo).ToListEmptyWhenNull());
            var contas = _contaRepositoryRead.GetIn(y => y.Id, movimentosConta.Select(x => x.ContaReferencia).ToListEmptyWhenNull());
            // People are looked up only for movements that implement the person interface, since
            // only those carry a person reference.
            var pessoas = _pessoaRepositoryRead.GetIn(y => y.Id, movimentosConta.OfType<IMovimentoContaPessoaEspecie>().Select(x => x.PessoaReferencia).ToListEmptyWhenNull());
            return movimentosConta.Select(movimentoConta =>
            {
                // The person is filled in only for movements of the person kind, using the batch
                // loaded above.
                movimentoConta.ToDo<IMovimentoContaPessoaEspecie>(x => x.PreencherPessoa(pessoas));
                // The fill calls are chained, each returning the movement, so the result is the
                // movement with its plan, cost center and account attached.
                return movimentoConta.PreencherPlanoConta(planosConta).PreencherCentroCusto(centrosCusto).PreencherConta(contas);
            }).ToListEmptyWhenNull();
        }
    }
}
