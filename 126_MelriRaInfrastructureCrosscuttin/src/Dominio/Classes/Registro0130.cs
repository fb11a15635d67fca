/*
 * Describes one component of a product: code, quantity, unit, loss percentage and a validity
 * period, written out as a 0130 line. Criar gives an empty object, and each Com method stores one
 * value and returns a fresh copy from Build, so calls can be chained in any order. The start of
 * validity is a DateTime, written as dd/MM/yyyy. The end of validity is a string that is passed
 * through as given. ObterLinha joins the seven fields and the delimiter.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
	public class Registro0130 : IRegistro
	{
		#region Constructors
		private Registro0130() { }
		private Registro0130(string codigoproduto, decimal quantidade, string siglaunidademedida, decimal percentualperda, System.DateTime datainiciovigencia, string datafimvigencia)
		{
			CodigoProduto = codigoproduto;
			Quantidade = quantidade;
			SiglaUnidadeMedida = siglaunidademedida;
			PercentualPerda = percentualperda;
			// If ComDataInicioVigencia is never called, this stays DateTime.MinValue and is still
			// formatted into the line.
			DataInicioVigencia = datainiciovigencia;
			// Kept as text, so an empty or open end date can be passed as whatever string the
			// caller chooses.
			DataFimVigencia = datafimvigencia;
		}
		#endregion
		
		#region Properties
        public string Tipo
        {
            get { return "0130"; }
        }
        public string CodigoProduto { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public string SiglaUnidadeMedida { get; protected set; }
        public decimal PercentualPerda { get; protected set; }
        public System.DateTime DataInicioVigencia { get; protected set; }
        public string DataFimVigencia { get; protected set; }
        #endregion
		
		#region Methods

        /// <summary>
        /// Argument order must match the constructor; CodigoProduto and SiglaUnidadeMedida are both
        /// strings, so swapping them would still compile.
        /// </summary>
        protected Registro0130 Build()
		{			
			return new Registro0130(
				CodigoProduto,
				Quantidade,
				SiglaUnidadeMedida,
				PercentualPerda,
				DataInicioVigencia,
				DataFimVigencia);
		}

		public static Registro0130 Criar()
		{
			return new Registro0130();
		}
		
		public Registro0130 ComCodigoProduto(string codigoproduto)
		{
			CodigoProduto = codigoproduto;
			return Build();
		}
		
		public Registro0130 ComQuantidade(decimal quantidade)
		{
			Quantidade = quantidade;
			return Build();
		}
		
		public Registro0130 ComSiglaUnidadeMedida(string siglaunidademedida)
		{
			SiglaUnidadeMedida = siglaunidademedida;
			return Build();
		}
		
		public Registro0130 ComPercentualPerda(decimal percentualperda)
		{
			PercentualPerda = percentualperda;
			return Build();
		}
		
		public Registro0130 ComDataInicioVigencia(System.DateTime datainiciovigencia)
		{
			DataInicioVigencia = datainiciovigencia;
			return Build();
		}
		
		public Registro0130 ComDataFimVigencia(string datafimvigencia)
		{
			DataFimVigencia = datafimvigencia;
			return Build();
		}

		public string ObterLinha()
		{
			// Quantity is formatted with 3 and the loss percentage with 2; the start date uses the
			// pattern dd/MM/yyyy, while the end date is treated as plain text.
			return Formatos.FormatarAlfanumerico(Tipo, 0) +
				   Formatos.FormatarAlfanumerico(CodigoProduto, 0) +
				   Formatos.FormatarNumerico(Quantidade, 3) +
				   Formatos.FormatarAlfanumerico(SiglaUnidadeMedida, 0) +
				   Formatos.FormatarNumerico(PercentualPerda, 2) +
				   Formatos.FormatarData(DataInicioVigencia, "dd/MM/yyyy") +
				   Formatos.FormatarAlfanumerico(DataFimVigencia, 0) +
				   Formatos.Delimitador;
		}
		#endregion
    }
}
