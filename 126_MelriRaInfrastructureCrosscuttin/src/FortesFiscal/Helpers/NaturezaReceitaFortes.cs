namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
{
    /// <summary>
    /// One row of the revenue-nature table: the accounting system's code for a revenue nature code
    /// under a PIS/COFINS tax situation (CST, two digits).
    /// </summary>
    public class NaturezaReceitaFortes
    {
        public NaturezaReceitaFortes(int codigoFortes, int codigo, string cst)
        {
            CodigoFortes = codigoFortes;
            Codigo = codigo;
            Cst = cst;
        }

        public int CodigoFortes { get; }

        public int Codigo { get; }

        public string Cst { get; }
    }
}
