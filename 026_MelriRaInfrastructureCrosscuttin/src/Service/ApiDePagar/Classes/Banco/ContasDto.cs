namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco
{
    /// <summary>
    /// A bank account of the company on the platform: its id, bank code, branch and number.
    /// </summary>
    public class ContasDto
    {
        public string id { get; set; }

        public string cod_banco { get; set; }

        public string agencia { get; set; }

        public string conta { get; set; }

        public string descricao { get; set; }
    }
}
