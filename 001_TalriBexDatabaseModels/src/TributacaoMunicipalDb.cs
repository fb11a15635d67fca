namespace TalriBex.Database.Models
{
    /// <summary>
    /// Adds three tax values to the BaseDb keys: an integer ISS CST code, and decimal IRRF
    /// percentage and IRRF waiver values.
    /// </summary>
    public class TributacaoMunicipalDb : BaseDb
    {
        public TributacaoMunicipalDb()
        {
        }

        /// <summary>
        /// percentualIrrf and dispensaIrrf are both decimals and sit next to each other, so
        /// swapping them still compiles.
        /// </summary>
        public TributacaoMunicipalDb(string objectId, int identificador, int codigoCstIss,
           decimal percentualIrrf, decimal dispensaIrrf) : base(objectId, identificador)
        {
            CodigoCstIss = codigoCstIss;
            PercentualIrrf = percentualIrrf;
            DispensaIrrf = dispensaIrrf;
        }

        public int CodigoCstIss { get; private set; }
        public decimal PercentualIrrf { get; private set; }
        public decimal DispensaIrrf { get; private set; }
    }
}
