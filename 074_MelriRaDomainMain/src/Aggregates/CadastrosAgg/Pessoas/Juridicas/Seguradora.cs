namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    /// <summary>
    /// Classe Seguradora
    /// </summary>
    /// <since>24/02/2014</since>
    public class Seguradora
    {
        #region Construtores

        /// <summary>
        /// Para uso no NHibernate.
        /// </summary>
        public Seguradora()
        {

        }

        #endregion
    }
}
