/*
 * Builds the FDF record of a goods note from an invoice number, two amounts and a payment flag,
 * and writes them as one text line. It also carries a collection of Tdf records, which its own
 * line does not include. Criar plus chained Com methods fill it in. Each Com method stores its
 * value on the current instance and returns a copy from Build.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Fdf : Interfaces.IRegistro
    {
        /// <summary>
        /// This flag chooses TipoOperacao: true writes 1 and false writes 2. Because a bool starts
        /// as false, an instance that never calls ComPagamento writes 2.
        /// </summary>
        private bool _pagamento;

        private Fdf(string numerofatura, decimal valorfatura, decimal valordesconto, bool pagamento, System.Collections.Generic.IEnumerable<Tdf> tdf)
        {
            this._pagamento = pagamento;
            this.NumeroFatura = numerofatura;
            this.ValorFatura = valorfatura;
            this.ValorDesconto = valordesconto;
            this.Tdf = tdf;
        }

        private Fdf() {}

        public string Tipo { get { return "FDF"; } }

        public string NumeroFatura { get; protected set; }

        public string TipoOperacao { get { return _pagamento ? "1" : "2"; } }

        public string TipoDocumentoFatura { get { return "1"; } }

        public decimal ValorFatura { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        /// <summary>
        /// Build passes this reference on unchanged, so every copy in a chain points at the same
        /// collection.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Tdf> Tdf { get; protected set; }

        public string ObterLinha()
        {
            // The document type is always 1. The document type and the operation code go through
            // FormatarAlfanumerico with 6 and 1, and the two amounts go through FormatarNumerico
            // with 2.
            return Tipo 
                    + Formatos.FormatarAlfanumerico(NumeroFatura, 60)
                    + Formatos.FormatarAlfanumerico(TipoOperacao, 1)
                    + Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6)
                    + Formatos.FormatarNumerico(ValorFatura, 2)
                    + Formatos.FormatarNumerico(ValorDesconto, 2);
        }

        protected Fdf Build()
        {
            return new Fdf(NumeroFatura, ValorFatura, ValorDesconto, _pagamento, this.Tdf);
        }

        #region métodos estáticos
        public static Fdf Criar()
        {
            return new Fdf();
        }

        public Fdf ComNumeroFatura(string numerofatura)
        {
            NumeroFatura = numerofatura;
            return Build();
        }

        public Fdf ComValorFatura(decimal valorfatura)
        {
            ValorFatura = valorfatura;
            return Build();
        }

        public Fdf ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Fdf ComPagamento(bool pagamento)
        {
            _pagamento = pagamento;
            return Build();
        }

        public Fdf ComTdf(System.Collections.Generic.IEnumerable<Tdf> tdf)
        {
            this.Tdf = tdf;
            return Build();
        }
        #endregion
    }
}
