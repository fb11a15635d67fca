/*
 * Snapshot of a measurement unit holding its reference id, description and symbol, implementing
 * IUnidadeMedida. It is built either by UnidadeMedidaHistoricoFactory, whose chained setters fill
 * fields that Criar passes to the constructor, or copied straight from a UnidadeMedida through
 * ComUnidadeMedida. The Is properties classify the unit from Sigla alone.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public class UnidadeMedidaHistoricoFactory
    {
        private ObjectId _unidadeMedidaReferencia;
        private string _descricao;
        private string _sigla;

        public virtual UnidadeMedidaHistoricoFactory SetarUnidadeMedidaReferencia(string unidadeMedidaReferencia)
        {
            // As with the other factories, a string that fails to parse leaves the reference as
            // the default empty ObjectId rather than throwing.
            ObjectId.TryParse(unidadeMedidaReferencia, out _unidadeMedidaReferencia);
            return this;
        }

        public virtual UnidadeMedidaHistoricoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual UnidadeMedidaHistoricoFactory SetarSigla(string sigla)
        {
            _sigla = sigla;
            return this;
        }

        public virtual UnidadeMedidaHistorico Criar()
        {
            return new UnidadeMedidaHistorico(_unidadeMedidaReferencia, _descricao, _sigla);
        }
    }

    public class UnidadeMedidaHistorico : IUnidadeMedida
    {
        public UnidadeMedidaHistorico(ObjectId unidadeMedidaReferencia, string descricao, string sigla)
        {
            UnidadeMedidaReferencia = unidadeMedidaReferencia;
            Descricao = descricao;
            Sigla = sigla;
        }

        public virtual ObjectId UnidadeMedidaReferencia { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual string Sigla { get; protected set; }

        /// <summary>
        /// string.Equals is ordinal and case-sensitive, so "h" gives false. A null Sigla also gives
        /// false instead of throwing.
        /// </summary>
        public virtual bool IsHora => Sigla?.Equals("H") ?? false;
        /// <summary>
        /// Two symbols count as a unit. For example, Sigla "KU" makes IsUnidade true while IsKg
        /// stays false.
        /// </summary>
        public virtual bool IsUnidade => (Sigla?.Equals("UN") ?? false) || (Sigla?.Equals("KU") ?? false);
        public virtual bool IsLitros => Sigla?.Equals("L") ?? false;
        public virtual bool IsKg => Sigla?.Equals("KG") ?? false;

        /// <summary>
        /// Copies Id, Descricao and Sigla from the given unit; passing null throws
        /// NullReferenceException.
        /// </summary>
        public static UnidadeMedidaHistorico ComUnidadeMedida(UnidadeMedida unidadeMedida)
        {
            return new UnidadeMedidaHistorico(unidadeMedida.Id, unidadeMedida.Descricao, unidadeMedida.Sigla);
        }

        public UnidadeMedidaHistorico()
        {
        }
    }
}
