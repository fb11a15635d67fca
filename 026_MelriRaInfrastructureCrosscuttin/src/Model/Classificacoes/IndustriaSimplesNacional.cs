namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// Indústria Simples Nacional (code 3).
    /// </summary>
    public class IndustriaSimplesNacional : Classificacao
    {
        public IndustriaSimplesNacional() : base(3, "Indústria Simples Nacional")
        {
        }
    }
}
