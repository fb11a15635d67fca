/*
 * Fluent builder for HistoricoLote. Each Setar method stores one value and returns the same
 * factory, so calls chain in any order. Criar then passes the stored values to the constructor.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public class HistoricoLoteFactory : EntityBaseFactory<HistoricoLoteFactory>
    {
        private DateTime _data;
        private string   _motivo;
        private bool     _bloqueado;

        public virtual HistoricoLoteFactory SetarData(DateTime data)
        {
            _data = data;
            return this;
        }

        public virtual HistoricoLoteFactory SetarMotivo(string motivo)
        {
            _motivo = motivo;
            return this;
        }

        public virtual HistoricoLoteFactory SetarBloqueado(bool bloqueado)
        {
            _bloqueado = bloqueado;
            return this;
        }

        /// <summary>
        /// Any value not set keeps its field default: DateTime.MinValue, a null reason or false.
        /// Calling Criar again on the same factory creates another entry with the same values.
        /// </summary>
        public virtual HistoricoLote Criar()
        {
            return new HistoricoLote(_data, _motivo, _bloqueado);
        }
    }
}
