using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class VeiculoTracao : VeiculoBase
    {
        public VeiculoTracao(Veiculo veiculo, Proprietario proprietario, IEnumerable<Condutor> condutores) : base(veiculo, proprietario)
        {
            // Keeps the caller's sequence itself rather than a copy, so AdicionarCondutor adds to
            // that same list.
            Condutores = condutores;
        }
        #region Propriedades

        public virtual IEnumerable<Condutor> Condutores { get; protected set; }
        #endregion

        #region Metodos

        /// <summary>
        /// Requires Condutores to be a List&lt;Condutor&gt;: an array or LINQ sequence makes the
        /// cast throw InvalidCastException, and a null value throws NullReferenceException.
        /// </summary>
        public virtual void AdicionarCondutor(Condutor condutor)
        {
            ((List<Condutor>)Condutores).Add(condutor);
        }
        #endregion

        #region Construtores

        /// <summary>
        /// Leaves Condutores null until it is set.
        /// </summary>
        public VeiculoTracao() { }
        #endregion
    }
}
