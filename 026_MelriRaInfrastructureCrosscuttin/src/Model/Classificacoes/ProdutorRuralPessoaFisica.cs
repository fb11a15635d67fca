namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// Produtor rural pessoa física (code 7).
    /// </summary>
    public class ProdutorRuralPessoaFisica : Classificacao
    {
        public ProdutorRuralPessoaFisica() : base(7, "Produtor rural pessoa física")
        {
        }
    }
}
