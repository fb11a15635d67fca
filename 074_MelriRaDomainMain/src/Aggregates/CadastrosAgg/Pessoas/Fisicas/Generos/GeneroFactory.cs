/*
 * Maps an integer to a Genero subclass: 1 gives Masculino, 2 gives Feminino, and any other value,
 * such as 0 or 7, gives Nenhum.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos
{
    public class GeneroFactory
    {
        #region Métodos Públicos

        public virtual Genero Criar(int genero)
        {
            switch (genero)
            {
                case 1:
                    return new Masculino();
                case 2:
                    return new Feminino();
                default:
                    return new Nenhum();
            }
        }

        #endregion
    }
}
