/*
 * Extends a history entry with a receipt number and an environment type code. NumeroRecibo changes
 * through SetarNumeroRecibo. TipoAmbiente has only a protected setter, and nothing here assigns
 * it.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class HistoricoTransmitido : Historico
    {
        #region Propriedades

        public virtual Int64 NumeroRecibo { get; protected set; }

        public virtual int TipoAmbiente { get; protected set; }

        #endregion

        #region Public Methods

        public virtual void SetarNumeroRecibo(Int64 numeroRecibo)
        {
            NumeroRecibo = numeroRecibo;
        }

        #endregion

        #region Constructors

        public HistoricoTransmitido() : base() { }

        #endregion
    }
}
