/*
 * Fallback variant: code 0, which GeneroFactory also returns for every integer other than 1 or 2.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos
{
    public class Nenhum : Genero
    {
        #region Propriedades
        
        public override int Codigo => 0;
        public override string Descricao => nameof(Nenhum);
        public override string DescricaoFNRH => "NAOINFORMADO";
        #endregion
    }
}
