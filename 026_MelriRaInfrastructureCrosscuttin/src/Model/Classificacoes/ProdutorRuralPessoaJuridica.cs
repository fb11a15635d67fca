namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// Produtor rural pessoa jurídica (code 8).
    /// </summary>
    public class ProdutorRuralPessoaJuridica : Classificacao
    {
        public ProdutorRuralPessoaJuridica() : base(8, "Produtor rural pessoa jurídica")
        {
        }
    }
}
