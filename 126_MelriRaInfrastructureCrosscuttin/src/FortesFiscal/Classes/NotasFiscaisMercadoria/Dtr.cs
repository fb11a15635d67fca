/*
 * Builds the DTR record of a goods note, which holds transport and cargo details, and writes it as
 * one text line through ObterLinha. Criar gives an empty instance, with strings null and numbers
 * zero. Each Com method stores its value on the current instance and returns a copy made by Build,
 * so values accumulate along a chain. The order of fields in the line is fixed by ObterLinha, not
 * by the order of the Com calls.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Dtr : Interfaces.IRegistro
    {
        /// <summary>
        /// There are fifteen parameters, with long runs of the same type, such as the strings for
        /// plate, state, kind, brand and numbering. Build must pass them in exactly this order,
        /// because a swapped pair of strings or decimals still compiles and puts values in the
        /// wrong place in the line.
        /// </summary>
        private Dtr(int codigoparticipante, string codigorntc, string placaveiculo, string ufplacaveiculo, decimal quantidade, string especie, string marca, string numeracao, decimal pesobruto, decimal pesoliquido, string codigoautorizacao, string numeropassefiscal, decimal temperatura, string nomemotorista, string cpfmotorista)
	    {
	        this.CodigoParticipante = codigoparticipante;
	        this.CodigoRntc = codigorntc;
	        this.PlacaVeiculo = placaveiculo;
	        this.UfPlacaVeiculo = ufplacaveiculo;
	        this.Quantidade = quantidade;
	        this.Especie = especie;
	        this.Marca = marca;
	        this.Numeracao = numeracao;
	        this.PesoBruto = pesobruto;
	        this.PesoLiquido = pesoliquido;
	        this.CodigoAutorizacao = codigoautorizacao;
	        this.NumeroPasseFiscal = numeropassefiscal;
	        this.Temperatura = temperatura;
	        this.NomeMotorista = nomemotorista;
	        this.CpfMotorista = cpfmotorista;
	    }

        private Dtr() {}

        public string Tipo
        {
            get { return "DTR"; }
        }

        public int CodigoParticipante { get; protected set; }

        public string CodigoRntc { get; protected set; }

        public string PlacaVeiculo { get; protected set; }

        public string UfPlacaVeiculo { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public string Especie { get; protected set; }

        public string Marca { get; protected set; }

        /// <summary>
        /// Unlike the other values, this one has a public setter, so callers can change it directly
        /// without ComNumeracao and without getting a new copy.
        /// </summary>
        public string Numeracao { get; set; }

        public decimal PesoBruto { get; protected set; }

        public decimal PesoLiquido { get; protected set; }

        public string CodigoAutorizacao { get; protected set; }

        public string NumeroPasseFiscal { get; protected set; }

        public decimal Temperatura { get; protected set; }

        public string NomeMotorista { get; protected set; }

        public string CpfMotorista { get; protected set; }

        public string ObterLinha()
        {
            // Joins the code DTR and the fifteen values with no separator. The integer goes
            // through FormatarInteiro, amounts through FormatarNumerico with 2, and text through
            // FormatarAlfanumerico with the second argument shown: 20 for the RNTC code, 7 for the
            // plate, 2 for its state, 11 for the CPF and 60 for the longer text values. Strings
            // that were never set reach the formatter as null, since Criar leaves them that way.
            return Tipo + Formatos.FormatarInteiro(CodigoParticipante)
                        + Formatos.FormatarAlfanumerico(CodigoRntc, 20)
                        + Formatos.FormatarAlfanumerico(PlacaVeiculo, 7)
                        + Formatos.FormatarAlfanumerico(UfPlacaVeiculo, 2)
                        + Formatos.FormatarNumerico(Quantidade, 2)
                        + Formatos.FormatarAlfanumerico(Especie, 60)
                        + Formatos.FormatarAlfanumerico(Marca, 60)
                        + Formatos.FormatarAlfanumerico(Numeracao, 60)
                        + Formatos.FormatarNumerico(PesoBruto, 2)
                        + Formatos.FormatarNumerico(PesoLiquido, 2)
                        + Formatos.FormatarAlfanumerico(CodigoAutorizacao, 60)
                        + Formatos.FormatarAlfanumerico(NumeroPasseFiscal, 60)
                        + Formatos.FormatarNumerico(Temperatura, 2)
                        + Formatos.FormatarAlfanumerico(NomeMotorista, 60)
                        + Formatos.FormatarAlfanumerico(CpfMotorista, 11);
        }

        /// <summary>
        /// Copies each current value into a new instance through the private constructor. Any new
        /// field must be added both here and in the constructor, or every Com method will drop it
        /// from the copy it returns.
        /// </summary>
        protected Dtr Build()
        {
            return new Dtr(CodigoParticipante, CodigoRntc, PlacaVeiculo, UfPlacaVeiculo, Quantidade, Especie, Marca, Numeracao, PesoBruto, PesoLiquido, CodigoAutorizacao, NumeroPasseFiscal, Temperatura, NomeMotorista, CpfMotorista);
        }

        #region métodos estáticos

        public static Dtr Criar()
	    {
	        return new Dtr();
	    }

	    /// <summary>
	    /// Like every Com method here, this changes the instance it is called on and then returns a
	    /// separate copy. The receiver therefore also holds the new value, while other copies from
	    /// earlier in the chain keep their old one.
	    /// </summary>
	    public Dtr ComCodigoParticipante(int codigoparticipante)
	    {
	        this.CodigoParticipante = codigoparticipante;
	        return Build();
	    }

	    public Dtr ComCodigoRntc(string codigorntc)
	    {
	        this.CodigoRntc = codigorntc;
	        return Build();
	    }

	    public Dtr ComPlacaVeiculo(string placaveiculo)
	    {
	        this.PlacaVeiculo = placaveiculo;
	        return Build();
	    }

	    public Dtr ComUfPlacaVeiculo(string ufplacaveiculo)
	    {
	        this.UfPlacaVeiculo = ufplacaveiculo;
	        return Build();
	    }

	    public Dtr ComQuantidade(decimal quantidade)
	    {
	        this.Quantidade = quantidade;
	        return Build();
	    }

	    public Dtr ComEspecie(string especie)
	    {
	        this.Especie = especie;
	        return Build();
	    }

	    public Dtr ComMarca(string marca)
	    {
	        this.Marca = marca;
	        return Build();
	    }

	    public Dtr ComNumeracao(string numeracao)
	    {
	        this.Numeracao = numeracao;
	        return Build();
	    }

	    public Dtr ComPesoBruto(decimal pesobruto)
	    {
	        this.PesoBruto = pesobruto;
	        return Build();
	    }

	    public Dtr ComPesoLiquido(decimal pesoliquido)
	    {
	        this.PesoLiquido = pesoliquido;
	        return Build();
	    }

	    public Dtr ComCodigoAutorizacao(string codigoautorizacao)
	    {
	        this.CodigoAutorizacao = codigoautorizacao;
	        return Build();
	    }

	    public Dtr ComNumeroPasseFiscal(string numeropassefiscal)
	    {
	        this.NumeroPasseFiscal = numeropassefiscal;
	        return Build();
	    }

	    public Dtr ComTemperatura(decimal temperatura)
	    {
	        this.Temperatura = temperatura;
	        return Build();
	    }

	    public Dtr ComNomeMotorista(string nomemotorista)
	    {
	        this.NomeMotorista = nomemotorista;
	        return Build();
	    }

	    public Dtr ComCpfMotorista(string cpfmotorista)
	    {
	        this.CpfMotorista = cpfmotorista;
	        return Build();
	    }

        #endregion
    }
}
