/*
 * Holds a medical report entry (time, summary, description and user) fixed by the constructor;
 * protected setters allow changes only from this class or derived types.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    public class RelatoMedico
    {
        public RelatoMedico(DateTime dataHora, string resumo, string descricao, string usuario)
        {
            DataHora = dataHora;
            Resumo = resumo;
            Descricao = descricao;
            Usuario = usuario;
        }

        /// <summary>
        /// Leaves every property at its default: null strings and DateTime.MinValue.
        /// </summary>
        public RelatoMedico()
        {
        }

        public virtual DateTime DataHora { get; protected set; }
        public virtual String Resumo { get; protected set; }
        public virtual String Descricao { get; protected set; }
        public virtual String Usuario { get; protected set; }
    }
}
