/*
 * Produces the lines of a Siescon accounting file for one company and date range. GerarArquivo
 * stores the parameters in a field and loads the active account movements of that period through
 * ObterMovimentosConta. It keeps either debits or credits, depending on the requested file type,
 * and passes them to a builder whose saved result supplies the file content. ObterMovimentosConta
 * fetches the related chart-of-accounts entries, cost centres, accounts and people with one
 * batched query per repository, then attaches them to the movements. The field must be set before
 * ObterMovimentosConta runs, and GerarArquivo assigns it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Extensions;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Siescon
{
    [DoNotVirtualize]
    public class ArquivoSiesconService : IArquivoSiesconService
    {
        /// <summary>
        /// Holds the parameters of the latest GerarArquivo call, and ObterMovimentosConta reads the
        /// company and date range from it.
        /// </summary>
        private ParametrosArquivoContabilidade _parametros;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryRead<Conta> _contaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryRead<Aggregates.CadastrosAgg.Pessoas.Pessoa> _pessoaRepositoryRead;

        public ArquivoSiesconService(
            IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryRead<Conta> contaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
            IRepositoryRead<Aggregates.CadastrosAgg.Pessoas.Pessoa> pessoaRepositoryRead
        )
        {
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros)
        {
            // This assignment must come before ObterMovimentosConta is called below, because that
            // method reads the company and dates from this field.
            _parametros = parametros;
            ArquivoSiescon arquivo;
            switch (parametros.Siescon.TipoArquivo)
            {
                case TipoArquivoSiescon.Despesa:
                {
                    // The using block disposes the builder even when Build or Salvar throws, and
                    // the catch rethrows with throw; so the original stack trace is kept.
                    using (var builder = ArquivoSiesconMovimentosContaBuilder.GetInstance())
                    {
                        try
                        {
                            // The debit filter runs only after ObterMovimentosConta has loaded and
                            // filled every movement of the period, so credit movements are also
                            // hydrated and then dropped.
                            arquivo = builder
                                .ComParametros(parametros)
                                .ComMovimentosConta(
                                    ObterMovimentosConta()
                                        .Where(x => x.CreditoDebito.Is<Debito>())
                                )
                                .Build()
                                .Salvar();
                        }
                        catch (Exception ex)
                        {
                            LoggerFactory.CreateLog().LogError("Erro ao gerar arquivo Siescon.", ex);
                            throw;
                        }
                    }
                    break;
                }
                case TipoArquivoSiescon.Receita:
                {
                    using (var builder = ArquivoSiesconMovimentosContaBuilder.GetInstance())
                    {
                        try
                        {
                            // This is the same pipeline as the expense case, except that only
                            // credit movements are kept.
                            arquivo = builder
                                .ComParametros(parametros)
                                .ComMovimentosConta(
                                    ObterMovimentosConta()
                                        .Where(x => x.CreditoDebito.Is<Credito>())
                                )
                                .Build()
                                .Salvar();
                        }
                        catch (Exception ex)
                        {
                            LoggerFactory.CreateLog().LogError("Erro ao gerar arquivo Siescon.", ex);
                            throw;
                        }
                    }
                    break;
                }
                default:
                    // Any other file type throws here, before a builder is created, so nothing is
                    // logged for it.
                    throw new ArgumentOutOfRangeException();
            }

            // This line is reached only after one of the two cases has assigned arquivo, since
            // every other path throws.
            return arquivo.ConteudoArquivo;
        }

        private IEnumerable<MovimentoConta> ObterMovimentosConta()
        {
            // Selects the active movements of the reference company that fall within DataInicial
            // and DataFinal, with the company key passed as a string.
            var listMovimentoConta = _movimentoContaRepositoryRead
                .Find(MovimentoContaSpecificationEx
                    .PorData(EntityEmpresaSpecification<MovimentoConta>.AtivoPorEmpresa(_parametros.EmpresaReferencia.ToString()), _parametros.DataInicial, _parametros.DataFinal))
                .ToListEmptyWhenNull();

            // The codes and ids of all movements are gathered first and fetched in a single call
            // per repository, instead of one lookup per movement.
            var planosConta = _planoContaRepositoryRead.GetByListCodigoUnico(
                listMovimentoConta.Select(x => x.PlanoContaCodigo).ToListEmptyWhenNull());

            var centrosCusto = _centroCustoRepositoryRead.GetByListCodigoUnico(
                listMovimentoConta.Select(x => x.CentroCustoCodigo).ToListEmptyWhenNull());

            var listObjectIdReferencia = listMovimentoConta.Select(x => x.ContaReferencia).ToListEmptyWhenNull();
            var contas = _contaRepositoryRead.GetIn(x => x.Id, listObjectIdReferencia);

            // Only movements implementing IMovimentoContaPessoaEspecie carry a person reference,
            // so the others add no id to this list.
            var listIdPessoa = listMovimentoConta
                .OfType<IMovimentoContaPessoaEspecie>()
                .Select(x => x.PessoaReferencia)
                .ToListEmptyWhenNull();

            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, listIdPessoa);

            return listMovimentoConta
                .Select(movimentoConta =>
                {
                    movimentoConta.ToDo<IMovimentoContaPessoaEspecie>(x => x.PreencherPessoa(pessoas));
                   return movimentoConta.PreencherPlanoConta(planosConta).PreencherCentroCusto(centrosCusto).PreencherConta(contas);
                })
                .ToListEmptyWhenNull();
        }
    }
}
