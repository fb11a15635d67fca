/*
 * Gathers the four values of a RelatoMedico through chainable setters that each store one field
 * and return this factory, then builds the report in Criar.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    public class RelatoMedicoFactory : FactoryEntityBase<RelatoMedicoFactory>
    {
        private DateTime _dataHora;
        private string _resumo;
        private string _descricao;
        private string _usuario;

        public virtual RelatoMedicoFactory SetarDataHora(System.DateTime dataHora)
        {
            _dataHora = dataHora;
            return this;
        }

        public virtual RelatoMedicoFactory SetarResumo(string resumo)
        {
            _resumo = resumo;
            return this;
        }

        public virtual RelatoMedicoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual RelatoMedicoFactory SetarUsuario(string usuario)
        {
            _usuario = usuario;
            return this;
        }

        /// <summary>
        /// Reads the fields as they stand and does not reset them; any value never set arrives as
        /// null or DateTime.MinValue, and repeated calls give separate reports with the same
        /// values.
        /// </summary>
        public virtual RelatoMedico Criar()
        {
            return new RelatoMedico(_dataHora, _resumo, _descricao, _usuario);
        }
    }
}
