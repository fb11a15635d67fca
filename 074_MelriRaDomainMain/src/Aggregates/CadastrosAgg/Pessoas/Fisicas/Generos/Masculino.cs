/*
 * Male variant: code 1, the value GeneroFactory maps back to Masculino; Descricao is the class
 * name.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos
{
    public class Masculino : Genero
    {
        #region Propriedades
        
        public override int Codigo => 1;
        public override string Descricao => nameof(Masculino);
        public override string DescricaoFNRH => "HOMEM";

        #endregion
    }
}
