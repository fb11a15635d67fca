namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// A slip file as the payments API hands it back: its name, its media type and its content in
    /// Base64.
    /// </summary>
    public class ArquivoBoletoDto
    {
        public string NomeArquivo { get; set; }

        public string ContentType { get; set; }

        public string Base64 { get; set; }
    }
}
