/*
 * Records one status entry of an auxiliary document: the status, an observation, a timestamp and a
 * user. Instances are assembled fluently: Criar gives an empty object, the Com… methods set fields
 * without checks, and Build passes those values to the private constructor. That constructor
 * validates every field and rejects bad input.
 */
using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.StatusDavOs
{
    public class StatusDocumentoAuxiliarOrdemServico
    {
        #region Constructors

        private StatusDocumentoAuxiliarOrdemServico()
        {
        }

        private StatusDocumentoAuxiliarOrdemServico(TipoStatusDocumentoAuxiliarOrdemServico status, string observacao, DateTime datahora, string usuario)
        {
            AssertionConcern.AssertArgumentNotNull(status, string.Format(Messages.exception_NaoPodeSerNulo, "Status", GetType().Name));
            Status = status;

            // Null is rejected, but an empty observation passes.
            AssertionConcern.AssertArgumentNotNull(observacao, string.Format(Messages.exception_NaoPodeSerNulo, "Observacao", GetType().Name));
            Observacao = observacao;

            // The value is assigned before the check, but if the check fails the constructor
            // throws and no instance reaches the caller.
            DataHora = datahora;
            // The check is strict, so a builder that never called ComDataHora still holds
            // DateTime.MinValue and fails here.
            AssertionConcern.AssertArgumentTrue(datahora > DateTime.MinValue,
               string.Format(Messages.exception_Invalido, "DataHora", GetType().Name));

            // Unlike Observacao, an empty string is rejected as well as null. A whitespace-only
            // name still passes.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(usuario), string.Format(Messages.exception_Invalido, "Usuario", GetType().Name));
            Usuario = usuario;

        }

        #endregion

        #region Properties

        public virtual TipoStatusDocumentoAuxiliarOrdemServico Status { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }
        public virtual string Usuario { get; protected set; }

        #endregion

        #region Builder/Factory

        /// <summary>
        /// For example,
        /// Criar().ComStatus(s).ComObservacao("").ComDataHora(DateTime.Now).ComUsuario("x").Build()
        /// succeeds, but leaving out ComUsuario makes it fail.
        /// </summary>
        public virtual StatusDocumentoAuxiliarOrdemServico Build()
        {
            return new StatusDocumentoAuxiliarOrdemServico(
                Status,
                Observacao,
                DataHora,
                Usuario);
        }

        public static StatusDocumentoAuxiliarOrdemServico Criar() { return new StatusDocumentoAuxiliarOrdemServico(); }

        /// <summary>
        /// This and the following setters only store a value and return this, so they can be
        /// chained in any order.
        /// </summary>
        public virtual StatusDocumentoAuxiliarOrdemServico ComStatus(TipoStatusDocumentoAuxiliarOrdemServico status) 
        {
            Status = status;
            return this;
        }

        public virtual StatusDocumentoAuxiliarOrdemServico ComObservacao(string observacao)
        {
            Observacao = observacao;
            return this;
        }

        public virtual StatusDocumentoAuxiliarOrdemServico ComDataHora(DateTime datahora)
        {
            DataHora = datahora;
            return this;
        }

        public virtual StatusDocumentoAuxiliarOrdemServico ComUsuario(string usuario)
        {
            Usuario = usuario;
            return this;
        }
        #endregion
    }
}
