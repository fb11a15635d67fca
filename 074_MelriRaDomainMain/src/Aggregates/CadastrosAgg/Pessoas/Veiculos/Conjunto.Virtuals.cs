using System.Collections.Generic;
using System.Linq.Expressions;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos
{
    public partial class Conjunto
    {
        #region Properties
        /// <summary>
        /// Descrição do conjunto de veículos
        /// </summary>
        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Principal ou Primeiro Veículo do conjunto.
        /// </summary>
        public virtual Veiculo VeiculoPrincipal { get; protected set; }

        /// <summary>
        /// Veículos secundários (Reboques)
        /// </summary>
        public virtual IEnumerable<Veiculo> VeiculosSecundarios { get; protected set; }

        #endregion
    }
}
