namespace MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem
{
    /// <summary>
    /// The settings the landscape DANFE part prints with; the report that holds it gives it the
    /// invoice as its data source.
    /// </summary>
    public partial class RelatorioParcialDanfePaisagem
    {
        public RelatorioParcialDanfePaisagem()
        {
            InitializeComponent();
        }

        public byte[] Imagem { get; set; }

        public string CpfCnpj { get; set; }

        public bool SuprimirTotaisReformaTributariaDanfeNfe { get; set; }
    }
}
