/*
 * Turns a set of account movements into a CSV file model. Callers get a builder from Criar, supply
 * parameters and movements through the chained Com methods, then call Build. Movements are ordered
 * by competence date, and Build maps each one to a record before applying the separator, header
 * flag and selected columns from the parameters. The resulting file object lives in a static
 * field, so all builder instances share it, each construction replaces it, and Dispose clears it.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.ArquivoCsv
{
    public class MovimentoContaArquivoCsvBuilder
    {
        #region Propriedades

        private static MovimentoContaArquivoCsv movimentoContaArquivoCsv;
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        public virtual IEnumerable<MovimentoConta> MovimentosConta { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Private, so instances come only from Criar; each call puts a fresh file object into the
        /// shared static field.
        /// </summary>
        private MovimentoContaArquivoCsvBuilder()
        {
            movimentoContaArquivoCsv = MovimentoContaArquivoCsv.Criar();
        }

        #endregion

        #region Métodos

        public static MovimentoContaArquivoCsvBuilder Criar()
        {
            return new MovimentoContaArquivoCsvBuilder();
        }

        public virtual MovimentoContaArquivoCsvBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return this;
        }

        public virtual MovimentoContaArquivoCsvBuilder ComMovimentosConta(IEnumerable<MovimentoConta> movimentosConta)
        {
            // OrderBy is deferred, so the sorting runs only when Build enumerates the sequence. It
            // is also stable, so movements with equal dates keep their source order.
            MovimentosConta = movimentosConta.OrderBy(x => x.DataHoraCompetencia);
            return this;
        }

        /// <summary>
        /// Both Com methods must be called first, because Parametros and MovimentosConta are
        /// dereferenced here without checks.
        /// </summary>
        public virtual MovimentoContaArquivoCsv Build()
        {
            var registros = MovimentosConta.Select(movimentoConta =>
            {
                var registro = MovimentoContaRegistroCsv.Criar()
                    .ComOrigem(movimentoConta.Origem)
                    .ComHistorico(movimentoConta.Historico)
                    .ComDescricao(movimentoConta.Descricao)
                    .ComDocumento(movimentoConta.Documento)
                    .ComCreditoDebito(movimentoConta.CreditoDebito.Descricao)
                    .ComValor(movimentoConta.CreditoDebito.ValorEditavel)
                    .ComData(movimentoConta.DataHoraCompetencia)
                    .ComContaDescricao(movimentoConta.Conta.Descricao)
                    .ComPlanoContaCodigo(movimentoConta.PlanoContaCodigo)
                    .ComPlanoContaCodigoContabil(movimentoConta.PlanoConta.CodigoContabil)
                    .ComPlanoContaDescricao(movimentoConta.PlanoConta.Descricao)
                    .ComPlanoContaTipo(movimentoConta.PlanoConta.Tipo.RetornarDescricao())
                    .ComCentroCustoCodigo(movimentoConta.CentroCustoCodigo)
                    .ComCentroCustoDescricao(movimentoConta.CentroCusto.Descricao);

                // Species and person fields are added only through this callback; when Pessoa is
                // null, the name and document are passed as null.
                movimentoConta.ToDo<IMovimentoContaPessoaEspecie>(movimentoContaEspeciePessoa => registro = registro
                    .ComEspecie(movimentoContaEspeciePessoa.Especie)
                    .ComPessoaNome(movimentoContaEspeciePessoa.Pessoa?.Nome)
                    .ComPessoaDocumento(movimentoContaEspeciePessoa.Pessoa?.CpfCnpjFormatado));
                return registro;
            }).ToListEmptyWhenNull();

            // Returns the shared static instance, configured from the parameters' CSV settings.
            return movimentoContaArquivoCsv
                .ComSeparador(Parametros.ArquivoCsv.Separador)
                .ComGerarCabecalho(Parametros.ArquivoCsv.GerarCabecalho)
                .ComPropriedadesSelecionadas(Parametros.ArquivoCsv.PropriedadesSelecionadas)
                .ComRegistros(registros);
        }

        /// <summary>
        /// Clears the static file object that all builders share; a new one exists only after
        /// another construction.
        /// </summary>
        public virtual void Dispose()
        {
            movimentoContaArquivoCsv = null;
        }
        #endregion
    }
}
