namespace MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario
{
    /// <summary>
    /// Simples Nacional past the gross revenue sub-limit.
    /// </summary>
    public class ExcessoSublimiteReceitaBruta : RegimeTributario
    {
        public const int CodigoRegimeTributario = 2;

        public ExcessoSublimiteReceitaBruta() : base(CodigoRegimeTributario, "Simples Nacional - excesso de sublimite de receita bruta")
        {
        }
    }
}
