/*
 * Female variant: code 2, Descricao is the class name, and DescricaoFNRH is a fixed uppercase
 * label.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos
{
    public class Feminino : Genero
    {
        #region Propriedades

        public override int Codigo => 2;
        public override string Descricao => nameof(Feminino);
        public override string DescricaoFNRH => "MULHER";
        #endregion
    }
}
