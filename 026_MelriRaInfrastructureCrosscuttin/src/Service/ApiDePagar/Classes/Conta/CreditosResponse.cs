namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta
{
    /// <summary>
    /// The slip credits the company has left.
    /// </summary>
    public class CreditosResponse
    {
        public int creditos { get; set; }
    }
}
