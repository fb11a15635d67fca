namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta
{
    /// <summary>
    /// A bank integration: the bank code, name and whether it runs in production (or only in the test environment).
    /// </summary>
    public class integracao
    {
        public string codigo_banco { get; set; }

        public string nome_banco { get; set; }

        public bool producao { get; set; }
    }
}
