/*
 * Holds one BVC record (a settlement date, fifteen decimal amounts and an Rvc collection) and
 * renders it as one text line. Callers start from Criar, which returns an instance with every
 * field at its default, and then chain Com* calls. Each Com* call sets its value on the current
 * instance and returns a new Bvc that Build creates from all current values, so every earlier
 * value is carried forward along the chain. ObterLinha then joins the type code with each field
 * formatted by Formatos, in a fixed order that defines the line layout.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor {
	using System;
	using System.Collections.Generic;
	using Interfaces;

	public class Bvc : IRegistro {
		/// <summary>
		/// Takes every field by position, and Build must pass them in this same order: most are
		/// decimals, so two swapped arguments would still compile and silently exchange values.
		/// </summary>
		private Bvc(DateTime databaixa, decimal valorbaixa, decimal valormulta, decimal valorjuros, decimal valorcofinsretido
			, decimal valorpisretido, decimal valorcslretido, decimal valortotal, decimal valordesconto, decimal valorirpjretido
			, decimal receitatributavelcs1, decimal receitatributavelcs2, decimal receitatributavelirpj1, decimal receitatributavelirpj2
			, decimal receitatributavelirpj3, decimal receitatributavelirpj4, IEnumerable<Rvc> rvc) {
			DataBaixa = databaixa;
			ValorBaixa = valorbaixa;
			ValorMulta = valormulta;
			ValorJuros = valorjuros;
			ValorCofinsRetido = valorcofinsretido;
			ValorPisRetido = valorpisretido;
			ValorCslRetido = valorcslretido;
			ValorTotal = valortotal;
			ValorDesconto = valordesconto;
			ValorIrpjRetido = valorirpjretido;
			ReceitaTributavelCs1 = receitatributavelcs1;
			ReceitaTributavelCs2 = receitatributavelcs2;
			ReceitaTributavelIrpj1 = receitatributavelirpj1;
			ReceitaTributavelIrpj2 = receitatributavelirpj2;
			ReceitaTributavelIrpj3 = receitatributavelirpj3;
			ReceitaTributavelIrpj4 = receitatributavelirpj4;
			Rvc = rvc;
		}

		/// <summary>
		/// Private, so instances come only from Criar or Build; all decimals start at 0, DataBaixa
		/// at DateTime.MinValue and Rvc at null.
		/// </summary>
		private Bvc() { }

		public string Tipo {
			// Fixed code that ObterLinha writes at the start of the line.
			get { return "BVC"; }
		}

		public DateTime DataBaixa { get; protected set; }
		public decimal ValorBaixa { get; protected set; }
		public decimal ValorMulta { get; protected set; }
		public decimal ValorJuros { get; protected set; }
		public decimal ValorCofinsRetido { get; protected set; }
		public decimal ValorPisRetido { get; protected set; }
		public decimal ValorCslRetido { get; protected set; }
		public decimal ValorTotal { get; protected set; }
		public decimal ValorDesconto { get; protected set; }
		public decimal ValorIrpjRetido { get; protected set; }
		public decimal ReceitaTributavelCs1 { get; protected set; }
		public decimal ReceitaTributavelCs2 { get; protected set; }
		public decimal ReceitaTributavelIrpj1 { get; protected set; }
		public decimal ReceitaTributavelIrpj2 { get; protected set; }
		public decimal ReceitaTributavelIrpj3 { get; protected set; }
		public decimal ReceitaTributavelIrpj4 { get; protected set; }
		/// <summary>
		/// Build passes this reference on, so every returned Bvc shares the enumerable the caller
		/// gave; ObterLinha does not write it.
		/// </summary>
		public IEnumerable<Rvc> Rvc { get; protected set; }

		/// <summary>
		/// Values are appended in declaration order, date first, and every amount goes through
		/// FormatarNumerico with 2; moving any of these calls changes the line layout.
		/// </summary>
		public string ObterLinha() {
			return Tipo
			       + Formatos.FormatarData(DataBaixa)
			       + Formatos.FormatarNumerico(ValorBaixa, 2)
			       + Formatos.FormatarNumerico(ValorMulta, 2)
			       + Formatos.FormatarNumerico(ValorJuros, 2)
			       + Formatos.FormatarNumerico(ValorCofinsRetido, 2)
			       + Formatos.FormatarNumerico(ValorPisRetido, 2)
			       + Formatos.FormatarNumerico(ValorCslRetido, 2)
			       + Formatos.FormatarNumerico(ValorTotal, 2)
			       + Formatos.FormatarNumerico(ValorDesconto, 2)
			       + Formatos.FormatarNumerico(ValorIrpjRetido, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelCs1, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelCs2, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2);
		}

		/// <summary>
		/// Copies the current values into a new instance, and every Com* method ends here. A field
		/// added to the class must also be added to this call and to the constructor, or each
		/// returned copy drops it.
		/// </summary>
		protected Bvc Build() {
			return new Bvc(DataBaixa, ValorBaixa, ValorMulta, ValorJuros,
				ValorCofinsRetido, ValorPisRetido, ValorCslRetido,
				ValorTotal, ValorDesconto, ValorIrpjRetido,
				ReceitaTributavelCs1, ReceitaTributavelCs2, ReceitaTributavelIrpj1,
				ReceitaTributavelIrpj2, ReceitaTributavelIrpj3, ReceitaTributavelIrpj4, Rvc);
		}

		/// <summary>
		/// The returned instance still holds defaults, so an amount that is never set reaches
		/// ObterLinha as 0.
		/// </summary>
		public static Bvc Criar() {
			return new Bvc();
		}

		/// <summary>
		/// Assigns on this instance as well as on the copy, so calling another Com* on an earlier
		/// reference in the chain changes that object too.
		/// </summary>
		public Bvc ComDataBaixa(DateTime databaixa) {
			DataBaixa = databaixa;
			return Build();
		}

		public Bvc ComValorBaixa(decimal valorbaixa) {
			ValorBaixa = valorbaixa;
			return Build();
		}

		public Bvc ComValorMulta(decimal valormulta) {
			ValorMulta = valormulta;
			return Build();
		}

		public Bvc ComValorJuros(decimal valorjuros) {
			ValorJuros = valorjuros;
			return Build();
		}

		public Bvc ComValorCofinsRetido(decimal valorcofinsretido) {
			ValorCofinsRetido = valorcofinsretido;
			return Build();
		}

		public Bvc ComValorPisRetido(decimal valorpisretido) {
			ValorPisRetido = valorpisretido;
			return Build();
		}

		public Bvc ComValorCslRetido(decimal valorcslretido) {
			ValorCslRetido = valorcslretido;
			return Build();
		}

		public Bvc ComValorTotal(decimal valortotal) {
			ValorTotal = valortotal;
			return Build();
		}

		public Bvc ComValorDesconto(decimal valordesconto) {
			ValorDesconto = valordesconto;
			return Build();
		}

		public Bvc ComValorIrpjRetido(decimal valorirpjretido) {
			ValorIrpjRetido = valorirpjretido;
			return Build();
		}

		public Bvc ComReceitaTributavelCs1(decimal receitatributavelcs1) {
			ReceitaTributavelCs1 = receitatributavelcs1;
			return Build();
		}

		public Bvc ComReceitaTributavelCs2(decimal receitatributavelcs2) {
			ReceitaTributavelCs2 = receitatributavelcs2;
			return Build();
		}

		public Bvc ComReceitaTributavelIrpj1(decimal receitatributavelirpj1) {
			ReceitaTributavelIrpj1 = receitatributavelirpj1;
			return Build();
		}

		public Bvc ComReceitaTributavelIrpj2(decimal receitatributavelirpj2) {
			ReceitaTributavelIrpj2 = receitatributavelirpj2;
			return Build();
		}

		public Bvc ComReceitaTributavelIrpj3(decimal receitatributavelirpj3) {
			ReceitaTributavelIrpj3 = receitatributavelirpj3;
			return Build();
		}

		public Bvc ComReceitaTributavelIrpj4(decimal receitatributavelirpj4) {
			ReceitaTributavelIrpj4 = receitatributavelirpj4;
			return Build();
		}

		/// <summary>
		/// Sets the Rvc collection; the enumerable is stored as given, null included.
		/// </summary>
		public Bvc ComRtd(IEnumerable<Rvc> rvc) {
			Rvc = rvc;
			return Build();
		}
	}
}
