/*
 * Abstract gender base; each subclass fixes an integer code and two labels as constant
 * expression-bodied properties.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos
{
    public abstract class Genero
    {
        #region Propriedades
        
        public abstract int Codigo { get; }
        public abstract string Descricao { get; }
        public abstract string DescricaoFNRH { get; }
        #endregion
    }
}
