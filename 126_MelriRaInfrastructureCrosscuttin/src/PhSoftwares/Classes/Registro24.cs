/*
 * Builds the text line for a type "24" record about one piece of equipment. It holds the equipment
 * number, serial and model, the Z-reduction and restart counters, gross and final-day values,
 * tax-category, cancellation, discount and surcharge amounts, ISS and non-fiscal variants, start
 * and end numbers and IOF. Criar returns an instance with numbers at zero and strings null. Each
 * Com method sets a value on the receiver and returns a copy made by Build, so a chain accumulates
 * values. ObterLinha formats them in a fixed order, with one Formatos overload for integer fields
 * and another for decimal amounts.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
	/// <summary>
	/// Tipo "24" is the only record code here, and this type implements IRegistro like the type 23
	/// records.
	/// </summary>
	public class Registro24 : IRegistro
	{
		/// <summary>
		/// Reached only through Criar. It starts every int, long and decimal at 0 and NumeroSerie
		/// and ModeloEquipamento at null, which is what ObterLinha formats for any field left
		/// unset.
		/// </summary>
		private Registro24() { }
		/// <summary>
		/// Used only by Build. The parameters mix int, string, decimal and long, but long runs of
		/// decimals remain where a reordering would compile and shift values between fields, so
		/// keep this list aligned with Build.
		/// </summary>
		private Registro24(int numeroequipamento, string numeroserie, int contadorreducaoz, decimal vendabruta, int contadorreiniciooperacao, decimal valortotalfinaldia, decimal operacoessubstituicaotributaria, decimal operacoesisentas, decimal operacoesnaoincidencia, decimal cancelamentos, decimal descontos, decimal issqn, long numeroinicial, long numerofinal, decimal valoravista, string modeloequipamento, decimal acrescimos, decimal cancelamentosiss, decimal descontosiss, decimal acrescimosiss, decimal operacoesnaofiscais, decimal cancelamentosnaofiscais, decimal descontosnaofiscais, decimal acrescimosnaofiscais, decimal iof)
		{
			NumeroEquipamento = numeroequipamento;
			NumeroSerie = numeroserie;
			ContadorReducaoZ = contadorreducaoz;
			VendaBruta = vendabruta;
			ContadorReinicioOperacao = contadorreiniciooperacao;
			ValorTotalFinalDia = valortotalfinaldia;
			OperacoesSubstituicaoTributaria = operacoessubstituicaotributaria;
			OperacoesIsentas = operacoesisentas;
			OperacoesNaoIncidencia = operacoesnaoincidencia;
			Cancelamentos = cancelamentos;
			Descontos = descontos;
			Issqn = issqn;
			NumeroInicial = numeroinicial;
			NumeroFinal = numerofinal;
			ValorAVista = valoravista;
			ModeloEquipamento = modeloequipamento;
			Acrescimos = acrescimos;
			CancelamentosIss = cancelamentosiss;
			DescontosIss = descontosiss;
			AcrescimosIss = acrescimosiss;
			OperacoesNaoFiscais = operacoesnaofiscais;
			CancelamentosNaoFiscais = cancelamentosnaofiscais;
			DescontosNaoFiscais = descontosnaofiscais;
			AcrescimosNaoFiscais = acrescimosnaofiscais;
			Iof = iof;
		}
		public string Tipo => "24";
		/// <summary>
		/// NumeroEquipamento, ContadorReducaoZ and ContadorReinicioOperacao are int, and
		/// NumeroInicial and NumeroFinal are long. ObterLinha sends all five through the
		/// FormatarNumerico overload that takes a count, a bool and a char, not the one used for
		/// decimals.
		/// </summary>
		public int NumeroEquipamento { get; protected set; }
		public string NumeroSerie { get; protected set; }
		public int ContadorReducaoZ { get; protected set; }
		public decimal VendaBruta { get; protected set; }
		public int ContadorReinicioOperacao { get; protected set; }
		public decimal ValorTotalFinalDia { get; protected set; }
		public decimal OperacoesSubstituicaoTributaria { get; protected set; }
		public decimal OperacoesIsentas { get; protected set; }
		public decimal OperacoesNaoIncidencia { get; protected set; }
		public decimal Cancelamentos { get; protected set; }
		public decimal Descontos { get; protected set; }
		public decimal Issqn { get; protected set; }
		public long NumeroInicial { get; protected set; }
		public long NumeroFinal { get; protected set; }
		public decimal ValorAVista { get; protected set; }
		public string ModeloEquipamento { get; protected set; }
		public decimal Acrescimos { get; protected set; }
		public decimal CancelamentosIss { get; protected set; }
		public decimal DescontosIss { get; protected set; }
		public decimal AcrescimosIss { get; protected set; }
		public decimal OperacoesNaoFiscais { get; protected set; }
		public decimal CancelamentosNaoFiscais { get; protected set; }
		public decimal DescontosNaoFiscais { get; protected set; }
		public decimal AcrescimosNaoFiscais { get; protected set; }
		public decimal Iof { get; protected set; }
		public static Registro24 Criar() => new Registro24();
		/// <summary>
		/// Copies all 25 current values into a new instance. A property added to the class must
		/// also go here and in the constructor, or every Com call drops it from the copy.
		/// </summary>
		protected Registro24 Build() => new Registro24(NumeroEquipamento, NumeroSerie, ContadorReducaoZ, VendaBruta, ContadorReinicioOperacao, ValorTotalFinalDia, OperacoesSubstituicaoTributaria, OperacoesIsentas, OperacoesNaoIncidencia, Cancelamentos, Descontos, Issqn, NumeroInicial, NumeroFinal, ValorAVista, ModeloEquipamento, Acrescimos, CancelamentosIss, DescontosIss, AcrescimosIss, OperacoesNaoFiscais, CancelamentosNaoFiscais, DescontosNaoFiscais, AcrescimosNaoFiscais, Iof);
		/// <summary>
		/// Sets the value on the receiver and returns a new copy, so both carry it afterwards.
		/// Every Com method below follows the same pattern.
		/// </summary>
		public Registro24 ComNumeroEquipamento(int numeroequipamento)
		{
			NumeroEquipamento = numeroequipamento;
			return Build();
		}

		/// <summary>
		/// The serial's length and content are not checked here. It goes to FormatarAlfanumerico
		/// with 20 when the line is built, as ModeloEquipamento does.
		/// </summary>
		public Registro24 ComNumeroSerie(string numeroserie)
		{
			NumeroSerie = numeroserie;
			return Build();
		}

		public Registro24 ComContadorReducaoZ(int contadorreducaoz)
		{
			ContadorReducaoZ = contadorreducaoz;
			return Build();
		}

		public Registro24 ComVendaBruta(decimal vendabruta)
		{
			VendaBruta = vendabruta;
			return Build();
		}

		public Registro24 ComContadorReinicioOperacao(int contadorreiniciooperacao)
		{
			ContadorReinicioOperacao = contadorreiniciooperacao;
			return Build();
		}

		public Registro24 ComValorTotalFinalDia(decimal valortotalfinaldia)
		{
			ValorTotalFinalDia = valortotalfinaldia;
			return Build();
		}

		public Registro24 ComOperacoesSubstituicaoTributaria(decimal operacoessubstituicaotributaria)
		{
			OperacoesSubstituicaoTributaria = operacoessubstituicaotributaria;
			return Build();
		}

		public Registro24 ComOperacoesIsentas(decimal operacoesisentas)
		{
			OperacoesIsentas = operacoesisentas;
			return Build();
		}

		public Registro24 ComOperacoesNaoIncidencia(decimal operacoesnaoincidencia)
		{
			OperacoesNaoIncidencia = operacoesnaoincidencia;
			return Build();
		}

		public Registro24 ComCancelamentos(decimal cancelamentos)
		{
			Cancelamentos = cancelamentos;
			return Build();
		}

		public Registro24 ComDescontos(decimal descontos)
		{
			Descontos = descontos;
			return Build();
		}

		public Registro24 ComIssqn(decimal issqn)
		{
			Issqn = issqn;
			return Build();
		}

		/// <summary>
		/// NumeroInicial and NumeroFinal are set independently, with no check that the start number
		/// does not exceed the end number.
		/// </summary>
		public Registro24 ComNumeroInicial(long numeroinicial)
		{
			NumeroInicial = numeroinicial;
			return Build();
		}

		public Registro24 ComNumeroFinal(long numerofinal)
		{
			NumeroFinal = numerofinal;
			return Build();
		}

		public Registro24 ComValorAVista(decimal valoravista)
		{
			ValorAVista = valoravista;
			return Build();
		}

		public Registro24 ComModeloEquipamento(string modeloequipamento)
		{
			ModeloEquipamento = modeloequipamento;
			return Build();
		}

		public Registro24 ComAcrescimos(decimal acrescimos)
		{
			Acrescimos = acrescimos;
			return Build();
		}

		public Registro24 ComCancelamentosIss(decimal cancelamentosiss)
		{
			CancelamentosIss = cancelamentosiss;
			return Build();
		}

		public Registro24 ComDescontosIss(decimal descontosiss)
		{
			DescontosIss = descontosiss;
			return Build();
		}

		public Registro24 ComAcrescimosIss(decimal acrescimosiss)
		{
			AcrescimosIss = acrescimosiss;
			return Build();
		}

		public Registro24 ComOperacoesNaoFiscais(decimal operacoesnaofiscais)
		{
			OperacoesNaoFiscais = operacoesnaofiscais;
			return Build();
		}

		public Registro24 ComCancelamentosNaoFiscais(decimal cancelamentosnaofiscais)
		{
			CancelamentosNaoFiscais = cancelamentosnaofiscais;
			return Build();
		}

		public Registro24 ComDescontosNaoFiscais(decimal descontosnaofiscais)
		{
			DescontosNaoFiscais = descontosnaofiscais;
			return Build();
		}

		public Registro24 ComAcrescimosNaoFiscais(decimal acrescimosnaofiscais)
		{
			AcrescimosNaoFiscais = acrescimosnaofiscais;
			return Build();
		}

		public Registro24 ComIof(decimal iof)
		{
			Iof = iof;
			return Build();
		}

		/// <summary>
		/// Concatenates Tipo and 25 fields in a fixed order that sets each field's position.
		/// Integer fields pass 3 (equipment number, restart counter) or 6 (Z counter, start and end
		/// numbers). VendaBruta and ValorTotalFinalDia pass 16 as the third argument, the six
		/// amounts between them and NumeroInicial plus ValorAVista pass 12, and the nine amounts
		/// from Acrescimos to Iof pass 8. The line ends with FormatarAlfanumerico on an empty
		/// string with 2.
		/// </summary>
		public string ObterLinha() => string.Empty
			+ Tipo
			+ Formatos.FormatarNumerico(NumeroEquipamento, 3, true, ' ')
			+ Formatos.FormatarAlfanumerico(NumeroSerie, 20, true, ' ')
			+ Formatos.FormatarNumerico(ContadorReducaoZ, 6, true, ' ')
			+ Formatos.FormatarNumerico(VendaBruta, 2, 16)
			+ Formatos.FormatarNumerico(ContadorReinicioOperacao, 3, true, ' ')
			+ Formatos.FormatarNumerico(ValorTotalFinalDia, 2, 16)
			+ Formatos.FormatarNumerico(OperacoesSubstituicaoTributaria, 2, 12)
			+ Formatos.FormatarNumerico(OperacoesIsentas, 2, 12)
			+ Formatos.FormatarNumerico(OperacoesNaoIncidencia, 2, 12)
			+ Formatos.FormatarNumerico(Cancelamentos, 2, 12)
			+ Formatos.FormatarNumerico(Descontos, 2, 12)
			+ Formatos.FormatarNumerico(Issqn, 2, 12)
			+ Formatos.FormatarNumerico(NumeroInicial, 6, true, ' ')
			+ Formatos.FormatarNumerico(NumeroFinal, 6, true, ' ')
			+ Formatos.FormatarNumerico(ValorAVista, 2, 12)
			+ Formatos.FormatarAlfanumerico(ModeloEquipamento, 20, true, ' ')
			+ Formatos.FormatarNumerico(Acrescimos, 2, 8)
			+ Formatos.FormatarNumerico(CancelamentosIss, 2, 8)
			+ Formatos.FormatarNumerico(DescontosIss, 2, 8)
			+ Formatos.FormatarNumerico(AcrescimosIss, 2, 8)
			+ Formatos.FormatarNumerico(OperacoesNaoFiscais, 2, 8)
			+ Formatos.FormatarNumerico(CancelamentosNaoFiscais, 2, 8)
			+ Formatos.FormatarNumerico(DescontosNaoFiscais, 2, 8)
			+ Formatos.FormatarNumerico(AcrescimosNaoFiscais, 2, 8)
			+ Formatos.FormatarNumerico(Iof, 2, 8)
			+ Formatos.FormatarAlfanumerico(string.Empty, 2, true, ' ');
	}
}
