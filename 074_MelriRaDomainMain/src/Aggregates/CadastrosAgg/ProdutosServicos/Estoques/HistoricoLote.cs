/*
 * Lot history entry holding a date, a reason and a blocked flag. Its setters are protected, so
 * outside code sets the values only through the three-argument constructor.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public class HistoricoLote
    {
        public HistoricoLote(DateTime data, string motivo, bool bloqueado)
        {
            Data        = data;
            Motivo      = motivo;
            Bloqueado   = bloqueado;
        }

        /// <summary>
        /// Leaves every property at its default: DateTime.MinValue, a null reason and false.
        /// </summary>
        public HistoricoLote()
        {
        }

        public virtual DateTime Data { get; protected set; }
        public virtual string Motivo { get; protected set; }
        public virtual bool Bloqueado { get; protected set; }
    }
}
