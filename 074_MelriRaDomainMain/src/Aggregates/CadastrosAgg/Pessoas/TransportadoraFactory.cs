namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    #region Usings


    using MelriRa.Infrastructure.Crosscutting;

    #endregion
    /// <summary>
    /// Fábrica de transportadora
    /// </summary>
    public class TransportadoraFactory
    {
        #region Methods

        /// <summary>
        /// Criar instância de transportadora
        /// </summary>
        public virtual Transportadora Criar()
        {
            // Each call returns a new empty instance with no fields set; callers fill it in before
            // storing it.
            return new Transportadora();
        }

        #endregion Methods
    }
}
