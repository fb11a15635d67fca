using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs
{
    /// <summary>
    /// A Brazilian state: its two-letter abbreviation, its IBGE code (the code that starts every
    /// access key of a document issued there), its name and its country. EX (99) stands for abroad.
    /// </summary>
    public class UF
    {
        protected UF()
        {
        }

        public UF(string sigla, int codigoIbge) : this(sigla, codigoIbge, null)
        {
        }

        public UF(string sigla, int codigoIbge, string nome)
        {
            Sigla = sigla;
            CodigoIbge = codigoIbge;
            Nome = nome;
            Pais = PaisValueObjectRepository.Brasil;
        }

        public string Sigla { get; protected set; }

        public int CodigoIbge { get; protected set; }

        public string Nome { get; protected set; }

        /// <summary>
        /// The country of the state: Brazil.
        /// </summary>
        public Pais Pais { get; protected set; }

        /// <summary>
        /// Whether the state asks the documents for the Pix transaction ids in the taxpayer's
        /// observations (tPix/idPix). The list of states that ask for it is not in the source, so none
        /// does.
        /// </summary>
        public bool DeveGerarDadosPagamentoCarteiraDigitalObservacoesContribuinte() => false;
    }
}
