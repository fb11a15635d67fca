/*
 * Records one UF that a manifest's route passes through. Unlike the other builders here, ComUF
 * changes and returns the same instance. A separate object only comes from calling Build, which
 * copies UF into a new Percurso.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class Percurso
    {
        #region Construtor
        private Percurso()
        {

        }

        public Percurso(UF uf)
        {
            UF = uf;
        }
        #endregion

        #region Propriedades
        public virtual UF UF { get; protected set; }
        #endregion

        #region Criação do Percurso
        /// <summary>
        /// Starts to build an object
        /// </summary>
        /// <returns></returns>
        public static Percurso Criar()
        {
            return new Percurso();
        }
        #endregion

        #region Implementação do Builder
        public virtual Percurso ComUF(UF uf)
        {
            UF = uf;
            return this;
        }

        /// <summary>
        /// Returns an independent copy, so later ComUF calls on the builder do not change it.
        /// </summary>
        public virtual Percurso Build()
        {
            return new Percurso(UF);
        }
        #endregion
    }
}
