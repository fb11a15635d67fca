/*
 * Builds the 0116 line of the accounting file from two yes/no flags and two decimal amounts. The
 * caller gets an empty instance from Criar and chains the Com methods on it. Each Com method
 * writes its value into the current instance and then returns a new copy made by Build, so later
 * calls act on that copy while the earlier object keeps what was written so far. ObterLinha then
 * writes the record type, the two codes derived from the flags, both amounts and the delimiter, in
 * that order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0116 : IRegistro
    {
	    #region Fields
	    /// <summary>
	    /// Not exposed as such; UtilizarOperacao turns false into "5" and true into "6". An
	    /// instance fresh from Criar therefore reports "5".
	    /// </summary>
	    private bool _interestadual;
	    /// <summary>
	    /// Not exposed as such; BaseCalculoST turns false into "M" and true into "P", so the
	    /// default is "M".
	    /// </summary>
	    private bool _modalidadePauta;
	    #endregion
		
		#region Constructors
        private Registro0116() { }
		private Registro0116(bool interestarual, bool modalidadePauta, decimal percentualmva, decimal valorunitariopauta)
		{
            _interestadual = interestarual;
            _modalidadePauta = modalidadePauta;
            PercentualMVA = percentualmva;
			ValorUnitarioPauta = valorunitariopauta;
        }
		#endregion
		
		#region Properties
        public string Tipo
        {
            get { return "0116"; }
        }

        public string UtilizarOperacao
        {
            get { return _interestadual == false ? "5" : "6"; }
        }

        public string BaseCalculoST
        {
            get { return _modalidadePauta == false ? "M" : "P"; }
        }

        public decimal PercentualMVA { get; protected set; }
        public decimal ValorUnitarioPauta { get; protected set; }
        #endregion

        #region Methods
        /// <summary>
        /// Copies all four values, including both private flags, into a new object; each Com method
        /// returns this copy instead of this.
        /// </summary>
        protected Registro0116 Build()
		{			
			return new Registro0116(
				_interestadual,
				_modalidadePauta,
				PercentualMVA,
				ValorUnitarioPauta);
		}

		public static Registro0116 Criar()
		{
			return new Registro0116();
		}
		
		public Registro0116 ComInterestadual(bool interestadual)
		{
			_interestadual = interestadual;
			return Build();
		}
		
		public Registro0116 ComModalidadeBaseCalculoSTPauta(bool modalidadePauta)
		{
			_modalidadePauta = modalidadePauta;
			return Build();
		}

		 public Registro0116 ComPercentualMVA(decimal percentualmva)
        {
            PercentualMVA = percentualmva;
            return Build();
        }

        public Registro0116 ComValorUnitarioPauta(decimal valorunitariopauta)
        {
            ValorUnitarioPauta = valorunitariopauta;
            return Build();
        }

        public string ObterLinha()
        {
            // The concatenation order fixes the column order of the line; the two amounts go
            // through FormatarNumerico with 2 as the second argument.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(UtilizarOperacao, 0) +
                Formatos.FormatarAlfanumerico(BaseCalculoST, 0) +
                Formatos.FormatarNumerico(PercentualMVA, 2) +
                Formatos.FormatarNumerico(ValorUnitarioPauta, 2) +
                Formatos.Delimitador;
        }
		#endregion
    }
}
