namespace MelriRa.Infrastructure.Crosscutting.Habilitacao
{
    /// <summary>
    /// A branch in the licence file: its own serial and its company data.
    /// </summary>
    public class FilialXml
    {
        public string Serial { get; set; }

        public InformacaoEmpresa Empresa { get; set; }
    }
}
