namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs
{
    /// <summary>
    /// A Brazilian state: its two-letter abbreviation and its IBGE code, the code that starts
    /// every access key of a document issued there.
    /// </summary>
    public class UF
    {
        public UF(string sigla, int codigoIbge)
        {
            Sigla = sigla;
            CodigoIbge = codigoIbge;
        }

        public string Sigla { get; }

        public int CodigoIbge { get; }
    }
}
