/*
 * Holds a commercial unit abbreviation and a conversion factor and renders them as a 0120 line.
 * Values are set by chaining Com calls from Criar; each call updates the current object and
 * returns a copy built from its state. ObterLinha emits the type, the abbreviation, the factor and
 * the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0120 : IRegistro
    {
	    #region Constructors
        private Registro0120() { }
		private Registro0120(string siglaunidadecomercializada, decimal fatorconversao)
		{
			SiglaUnidadeComercializada = siglaunidadecomercializada;
			FatorConversao = fatorconversao;
		}
		#endregion
		
		#region Properties
        public string Tipo
        {
            get { return "0120"; }
        }
        public string SiglaUnidadeComercializada { get; protected set; }
        public decimal FatorConversao { get; protected set; }
        #endregion
		
		#region "Methods"
        /// <summary>
        /// Returns a new object carrying both current values; the Com methods return this copy.
        /// </summary>
        protected Registro0120 Build()
		{			
			return new Registro0120(
				SiglaUnidadeComercializada,
				FatorConversao);
		}

		public static Registro0120 Criar()
		{
			return new Registro0120();
		}
		
		public Registro0120 ComSiglaUnidadeComercializada(string siglaunidadecomercializada)
		{
			SiglaUnidadeComercializada = siglaunidadecomercializada;
			return Build();
		}
		
		public Registro0120 ComFatorConversao(decimal fatorconversao)
		{
			FatorConversao = fatorconversao;
			return Build();
		}

		public string ObterLinha()
        {
            // The factor goes to FormatarNumerico with 3, unlike the 2 used for amounts in other
            // records. Reordering these terms changes the line layout.
            return Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(SiglaUnidadeComercializada, 0) +
                Formatos.FormatarNumerico(FatorConversao, 3) +
                Formatos.Delimitador;
        }
		#endregion
    }
}
