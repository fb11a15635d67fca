/*
 * Holds one FVC record (an invoice number, two amounts and a Tvc collection), built through Criar
 * and chained Com* calls that each set a value and return a fresh copy from Build, and renders it
 * as one line with ObterLinha.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor {
	using System.Collections.Generic;
	using Interfaces;

	public class Fvc : IRegistro {

		private Fvc(string numerofatura, decimal valorfatura, decimal valordesconto, IEnumerable<Tvc> tvc) {
			NumeroFatura = numerofatura;
			ValorFatura = valorfatura;
			ValorDesconto = valordesconto;
			Tvc = tvc;
		}

		private Fvc() { }

		public string Tipo {
			get { return "FVC"; }
		}

		public string NumeroFatura { get; protected set; }
		/// <summary>
		/// These two are constants written on every line; no Com* method can change them, which is
		/// why they are not constructor parameters.
		/// </summary>
		public string TipoOperacao => "2";
		public string TipoDocumentoFatura => "1";
		public decimal ValorFatura { get; protected set; }
		public decimal ValorDesconto { get; protected set; }
		public IEnumerable<Tvc> Tvc { get; protected set; }

		public string ObterLinha() {
			// The 60, 1 and 6 passed to FormatarAlfanumerico, together with the field order,
			// define this record's layout; Tvc is not part of the line.
			return Tipo
			       + Formatos.FormatarAlfanumerico(NumeroFatura, 60)
			       + Formatos.FormatarAlfanumerico(TipoOperacao, 1)
			       + Formatos.FormatarAlfanumerico(TipoDocumentoFatura, 6)
			       + Formatos.FormatarNumerico(ValorFatura, 2)
			       + Formatos.FormatarNumerico(ValorDesconto, 2);
		}

		protected Fvc Build() {
			return new Fvc(NumeroFatura, ValorFatura, ValorDesconto, Tvc);
		}

		public static Fvc Criar() {
			return new Fvc();
		}

		public Fvc ComNumeroFatura(string numerofatura) {
			NumeroFatura = numerofatura;
			return Build();
		}

		public Fvc ComValorFatura(decimal valorfatura) {
			ValorFatura = valorfatura;
			return Build();
		}

		public Fvc ComValorDesconto(decimal valordesconto) {
			ValorDesconto = valordesconto;
			return Build();
		}

		public Fvc ComTvc(IEnumerable<Tvc> tvc) {
			Tvc = tvc;
			return Build();
		}
	}
}
