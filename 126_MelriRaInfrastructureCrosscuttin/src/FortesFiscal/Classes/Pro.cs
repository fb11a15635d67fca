/*
 * Collects a product's registration data for a PRO record and renders it as one text line through
 * ObterLinha. Criar returns an empty instance, and each Com method assigns one value on the
 * instance it is called on and returns a new copy made by Build, so a chain accumulates every
 * earlier value. A few inputs are held in private fields and exposed only as derived strings (the
 * ANP code, the specific-product kind and the medicine type), next to unit and fuel codes looked
 * up through helpers on each read. ObterLinha concatenates the tag and every value in a fixed
 * order; the Oum and Pco collections travel with each copy but are not written on this line.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
	public class Pro : IRegistro
	{
		/// <summary>
		/// Raw inputs kept private because their public properties return derived strings; Build
		/// must pass these fields, not the properties, or the copies would lose the original
		/// values.
		/// </summary>
		private ProdutoEspecifico _produtoEspecifico;
		private TipoMedicamento _tipoMedicamento;
		private int _codigoAnp;

		private Pro() { }

		/// <summary>
		/// Reached only through Build, whose argument list must match this order exactly; many
		/// neighbouring parameters are strings or bools, so a swap would still compile and move
		/// data between fields.
		/// </summary>
		private Pro(int codigo,
			string descricao,
			string codigoutilizadoestabelecimento,
			string ncm,
			string unidademedidapadrao,
			string classificacao,
			string grupo,
			string genero,
			string codigobarras,
			decimal reducao,
			string codigogam57,
			string csticms,
			string cstipi,
			string cstcofins,
			string cstpis,
			int codigoanp,
			string csticmssimplesnacional,
			string csosn,
			ProdutoEspecifico produtoespecifico,
			TipoMedicamento tipomedicamento,
			bool desativado,
			string codigoindicadorcontribuicaoprevidenciaria,
			string tipotributacaodia,
			string codificacaonve,
			string indicadorespecial,
			string codigoapuracao,
			string codigotipi,
			decimal percentualincentivo,
			string prazofruicao,
			string indicadorespecialincentivo,
			string percentualcsl,
			string percentualirpj,
			decimal aliquotaicmsinterna,
			string codigoreceitacofins,
			string codigoreceitapis,
			string codigocest,
			decimal custoaquisicao,
			bool substituicaoicms,
			bool substituicaoipi,
			bool substituicaocofins,
			bool substituicaopispasep,
			bool tributacaomonofasicacofins,
			bool tributacaomonofasicapis,
			string apuracaopiscofins,
			IEnumerable<Oum> oum,
			IEnumerable<Pco> pco)
		{
			Codigo = codigo;
			Descricao = descricao;
			CodigoUtilizadoEstabelecimento = codigoutilizadoestabelecimento;
			Ncm = ncm;
			UnidadeMedidaPadrao = unidademedidapadrao;
			Classificacao = classificacao;
			Grupo = grupo;
			Genero = genero;
			CodigoBarras = codigobarras;
			Reducao = reducao;
			CodigoGam57 = codigogam57;
			CstIcms = csticms;
			CstIpi = cstipi;
			CstCofins = cstcofins;
			CstPis = cstpis;
			_codigoAnp = codigoanp;
			CstIcmsSimplesNacional = csticmssimplesnacional;
			Csosn = csosn;
			_produtoEspecifico = produtoespecifico;
			_tipoMedicamento = tipomedicamento;
			Desativado = desativado;
			CodigoIndicadorContribuicaoPrevidenciaria = codigoindicadorcontribuicaoprevidenciaria;
			TipoTributacaoDia = tipotributacaodia;
			CodificacaoNve = codificacaonve;
			IndicadorEspecial = indicadorespecial;
			CodigoApuracao = codigoapuracao;
			CodigoTipi = codigotipi;
			PercentualIncentivo = percentualincentivo;
			PrazoFruicao = prazofruicao;
			IndicadorEspecialIncentivo = indicadorespecialincentivo;
			PercentualCsl = percentualcsl;
			PercentualIrpj = percentualirpj;
			AliquotaIcmsInterna = aliquotaicmsinterna;
			CodigoReceitaCofins = codigoreceitacofins;
			CodigoReceitaPis = codigoreceitapis;
			CodigoCest = codigocest;
			CustoAquisicao = custoaquisicao;
			SubstituicaoIcms = substituicaoicms;
			SubstituicaoIpi = substituicaoipi;
			SubstituicaoCofins = substituicaocofins;
			SubstituicaoPisPasep = substituicaopispasep;
			TributacaoMonofasicaCofins = tributacaomonofasicacofins;
			TributacaoMonofasicaPis = tributacaomonofasicapis;
			ApuracaoPisCofins = apuracaopiscofins;
			Oum = oum;
			Pco = pco;
		}

		public string Tipo
		{
			get { return "PRO"; }
		}

		/// <summary>
		/// Properties never set keep their type defaults: null strings, 0 numbers, false flags and
		/// null Oum and Pco.
		/// </summary>
		public int Codigo { get; protected set; }

		public string Descricao { get; protected set; }

		public string CodigoUtilizadoEstabelecimento { get; protected set; }
		public string Ncm { get; protected set; }
		public string UnidadeMedidaPadrao { get; protected set; }

		/// <summary>
		/// Looked up again on every read from UnidadeMedidaPadrao, so it follows whatever standard
		/// unit the latest copy holds and has no setter of its own.
		/// </summary>
		public string UnidadeMedidaDief
		{
			get { return HelperTiposUnidadeMedida.ObterUnidadeMedidaDief(UnidadeMedidaPadrao); }
		}

		public string UnidadeMedidaCenfop
		{
			get { return HelperTiposUnidadeMedida.ObterUnidadeMedidaCenfop(UnidadeMedidaPadrao); }
		}

		public string Classificacao { get; protected set; }
		public string Grupo { get; protected set; }
		public string Genero { get; protected set; }
		public string CodigoBarras { get; protected set; }
		public decimal Reducao { get; protected set; }
		public string CodigoGam57 { get; protected set; }
		public string CstIcms { get; protected set; }
		public string CstIpi { get; protected set; }
		public string CstCofins { get; protected set; }
		public string CstPis { get; protected set; }

		/// <summary>
		/// Zero is treated as absent: a code of 0 yields an empty string, while 123 yields "123".
		/// </summary>
		public string CodigoAnp
		{
			get { return _codigoAnp == 0 ? string.Empty : _codigoAnp.ToString(); }
		}

		public string CstIcmsSimplesNacional { get; protected set; }
		public string Csosn { get; protected set; }

		/// <summary>
		/// The enum member with value 0 yields an empty string; any other member is written as its
		/// integer value, not its name.
		/// </summary>
		public string ProdutoEspecifico
		{
			get { return _produtoEspecifico == 0 ? string.Empty : ((int) _produtoEspecifico).ToString(); }
		}

		/// <summary>
		/// Written only when the product kind is Medicamento; for any other kind this is empty
		/// whatever ComTipoMedicamento stored, so the order of those two calls does not matter.
		/// </summary>
		public string TipoMedicamento
		{
			get
			{
				return _produtoEspecifico == Types.ProdutoEspecifico.Medicamento
					? ((int) _tipoMedicamento).ToString()
					: string.Empty;
			}
		}

		public bool Desativado { get; protected set; }
		public string CodigoIndicadorContribuicaoPrevidenciaria { get; protected set; }
		public string TipoTributacaoDia { get; protected set; }
		public string CodificacaoNve { get; protected set; }
		public string IndicadorEspecial { get; protected set; }
		public string CodigoApuracao { get; protected set; }
		public string CodigoTipi { get; protected set; }

		/// <summary>
		/// Computed from the raw ANP number, not from the CodigoAnp string, so a code of 0 reaches
		/// the helper as 0.
		/// </summary>
		public string CodigoCombustivelDief
		{
			get { return HelperTiposCombustivel.ObterCodigoCombustivelDief(_codigoAnp); }
		}

		public decimal PercentualIncentivo { get; protected set; }
		public string PrazoFruicao { get; protected set; }
		public string IndicadorEspecialIncentivo { get; protected set; }
		public string PercentualCsl { get; protected set; }
		public string PercentualIrpj { get; protected set; }
		public decimal AliquotaIcmsInterna { get; protected set; }
		/// <summary>
		/// True when at least one of the two revenue codes is non-empty; for example a COFINS code
		/// with no PIS code still gives true. Null and "" both count as empty.
		/// </summary>
		public bool CodigoReceita
		{
			get { return !string.IsNullOrEmpty(CodigoReceitaCofins) || !string.IsNullOrEmpty(CodigoReceitaPis); }
		}
		public string CodigoReceitaCofins { get; protected set; }
		public string CodigoReceitaPis { get; protected set; }
		public string CodigoCest { get; protected set; }
		public decimal CustoAquisicao { get; protected set; }
		public bool SubstituicaoIcms { get; protected set; }
		public bool SubstituicaoIpi { get; protected set; }
		public bool SubstituicaoCofins { get; protected set; }
		public bool SubstituicaoPisPasep { get; protected set; }
		public bool TributacaoMonofasicaCofins { get; protected set; }
		public bool TributacaoMonofasicaPis { get; protected set; }
		public string ApuracaoPisCofins { get; protected set; }
		/// <summary>
		/// Stored as given by ComOum and ComPco and passed on by Build; ObterLinha never reads
		/// them, so any output for them has to come from elsewhere.
		/// </summary>
		public IEnumerable<Oum> Oum { get; protected set; }
		public IEnumerable<Pco> Pco { get; protected set; }

		/// <summary>
		/// The tag comes first and each value follows in a fixed order with no separator added
		/// here. The derived properties are evaluated at this point, so their results always
		/// reflect the current raw values. Flags go through FormatarBoleano, amounts get 2 as the
		/// second argument, and text fields get a per-field number from 1 to 60. Inserting or
		/// reordering a term changes the position of every later field in the line.
		/// </summary>
		public string ObterLinha()
		{
			return Tipo
				+ Formatos.FormatarInteiro(Codigo)
				+ Formatos.FormatarAlfanumerico(Descricao, 60)
				+ Formatos.FormatarAlfanumerico(CodigoUtilizadoEstabelecimento, 60)
				+ Formatos.FormatarAlfanumerico(Ncm, 20)
				+ Formatos.FormatarAlfanumerico(UnidadeMedidaPadrao, 6)
				+ Formatos.FormatarAlfanumerico(UnidadeMedidaDief, 2)
				+ Formatos.FormatarAlfanumerico(UnidadeMedidaCenfop, 2)
				+ Formatos.FormatarAlfanumerico(Classificacao, 10)
				+ Formatos.FormatarAlfanumerico(Grupo, 9)
				+ Formatos.FormatarAlfanumerico(Genero, 2)
				+ Formatos.FormatarAlfanumerico(CodigoBarras, 20)
				+ Formatos.FormatarNumerico(Reducao, 2)
				+ Formatos.FormatarAlfanumerico(CodigoGam57, 5)
				+ Formatos.FormatarAlfanumerico(CstIcms, 3)
				+ Formatos.FormatarAlfanumerico(CstIpi, 2)
				+ Formatos.FormatarAlfanumerico(CstCofins, 2)
				+ Formatos.FormatarAlfanumerico(CstPis, 2)
				+ Formatos.FormatarAlfanumerico(CodigoAnp, 9)
				+ Formatos.FormatarAlfanumerico(CstIcmsSimplesNacional, 3)
				+ Formatos.FormatarAlfanumerico(Csosn, 4)
				+ Formatos.FormatarAlfanumerico(ProdutoEspecifico, 1)
				+ Formatos.FormatarAlfanumerico(TipoMedicamento, 1)
				+ Formatos.FormatarBoleano(Desativado)
				+ Formatos.FormatarAlfanumerico(CodigoIndicadorContribuicaoPrevidenciaria, 8)
				+ Formatos.FormatarAlfanumerico(TipoTributacaoDia, 4)
				+ Formatos.FormatarAlfanumerico(CodificacaoNve, 6)
				+ Formatos.FormatarAlfanumerico(IndicadorEspecial, 2)
				+ Formatos.FormatarAlfanumerico(CodigoApuracao, 2)
				+ Formatos.FormatarAlfanumerico(CodigoTipi, 3)
				+ Formatos.FormatarAlfanumerico(CodigoCombustivelDief, 1)
				+ Formatos.FormatarNumerico(PercentualIncentivo, 2)
				+ Formatos.FormatarAlfanumerico(PrazoFruicao, 4)
				+ Formatos.FormatarAlfanumerico(IndicadorEspecialIncentivo, 1)
				+ Formatos.FormatarAlfanumerico(PercentualCsl, 1)
				+ Formatos.FormatarAlfanumerico(PercentualIrpj, 1)
				+ Formatos.FormatarNumerico(AliquotaIcmsInterna, 2)
				+ Formatos.FormatarBoleano(CodigoReceita)
				+ Formatos.FormatarAlfanumerico(CodigoReceitaCofins, 6)
				+ Formatos.FormatarAlfanumerico(CodigoReceitaPis, 6)
				+ Formatos.FormatarAlfanumerico(CodigoCest, 7)
				+ Formatos.FormatarNumerico(CustoAquisicao, 2)
				+ Formatos.FormatarBoleano(SubstituicaoIcms)
				+ Formatos.FormatarBoleano(SubstituicaoIpi)
				+ Formatos.FormatarBoleano(SubstituicaoCofins)
				+ Formatos.FormatarBoleano(SubstituicaoPisPasep)
				+ Formatos.FormatarBoleano(TributacaoMonofasicaCofins)
				+ Formatos.FormatarBoleano(TributacaoMonofasicaPis)
				+ Formatos.FormatarAlfanumerico(ApuracaoPisCofins, 1);
		}

		/// <summary>
		/// Copies every value into a new instance, passing the private fields for the three derived
		/// inputs; the instance the Com method was called on keeps the change too.
		/// </summary>
		protected Pro Build()
		{
			return new Pro(Codigo,
				Descricao,
				CodigoUtilizadoEstabelecimento,
				Ncm,
				UnidadeMedidaPadrao,
				Classificacao,
				Grupo,
				Genero,
				CodigoBarras,
				Reducao,
				CodigoGam57,
				CstIcms,
				CstIpi,
				CstCofins,
				CstPis,
				_codigoAnp,
				CstIcmsSimplesNacional,
				Csosn,
				_produtoEspecifico,
				_tipoMedicamento,
				Desativado,
				CodigoIndicadorContribuicaoPrevidenciaria,
				TipoTributacaoDia,
				CodificacaoNve,
				IndicadorEspecial,
				CodigoApuracao,
				CodigoTipi,
				PercentualIncentivo,
				PrazoFruicao,
				IndicadorEspecialIncentivo,
				PercentualCsl,
				PercentualIrpj,
				AliquotaIcmsInterna,
				CodigoReceitaCofins,
				CodigoReceitaPis,
				CodigoCest,
				CustoAquisicao,
				SubstituicaoIcms,
				SubstituicaoIpi,
				SubstituicaoCofins,
				SubstituicaoPisPasep,
				TributacaoMonofasicaCofins,
				TributacaoMonofasicaPis,
				ApuracaoPisCofins,
				Oum,
				Pco);
		}

		/// <summary>
		/// Starts a chain from an instance with every value at its default.
		/// </summary>
		public static Pro Criar()
		{
			return new Pro();
		}

		/// <summary>
		/// Example: Criar().ComCodigo(5).ComNcm("x") returns copy A holding 5, then sets "x" on A
		/// and returns copy B holding both.
		/// </summary>
		public Pro ComCodigo(int codigo)
		{
			Codigo = codigo;

			return Build();
		}

		public Pro ComDescricao(string descricao)
		{
			Descricao = descricao;

			return Build();
		}

		public Pro ComCodigoUtilizadoEstabelecimento(string codigoutilizadoestabelecimento)
		{
			CodigoUtilizadoEstabelecimento = codigoutilizadoestabelecimento;

			return Build();
		}

		public Pro ComNcm(string ncm)
		{
			Ncm = ncm;

			return Build();
		}

		public Pro ComUnidadeMedidaPadrao(string unidademedidapadrao)
		{
			UnidadeMedidaPadrao = unidademedidapadrao;

			return Build();
		}

		public Pro ComClassificacao(string classificacao)
		{
			Classificacao = classificacao;

			return Build();
		}

		/// <summary>
		/// Takes an int but stores a string, with 0 meaning no group: ComGrupo(0) stores "" and
		/// ComGrupo(12) stores "12".
		/// </summary>
		public Pro ComGrupo(int grupo)
		{
			Grupo = grupo == 0 ? string.Empty : grupo.ToString();

			return Build();
		}

		public Pro ComGenero(string genero)
		{
			Genero = genero;

			return Build();
		}

		public Pro ComCodigoBarras(string codigobarras)
		{
			CodigoBarras = codigobarras;

			return Build();
		}

		public Pro ComReducao(decimal reducao)
		{
			Reducao = reducao;

			return Build();
		}

		public Pro ComCodigoGam57(string codigogam57)
		{
			CodigoGam57 = codigogam57;

			return Build();
		}

		public Pro ComCstIcms(string csticms)
		{
			CstIcms = csticms;

			return Build();
		}

		public Pro ComCstIpi(string cstipi)
		{
			CstIpi = cstipi;

			return Build();
		}

		public Pro ComCstCofins(string cstcofins)
		{
			CstCofins = cstcofins;

			return Build();
		}

		public Pro ComCstPis(string cstpis)
		{
			CstPis = cstpis;

			return Build();
		}

		/// <summary>
		/// Stores the raw number; the CodigoAnp and CodigoCombustivelDief properties derive their
		/// text from it on each read.
		/// </summary>
		public Pro ComCodigoAnp(int codigoanp)
		{
			_codigoAnp = codigoanp;

			return Build();
		}

		public Pro ComCstIcmsSimplesNacional(string csticmssimplesnacional)
		{
			CstIcmsSimplesNacional = csticmssimplesnacional;

			return Build();
		}

		public Pro ComCsosn(string csosn)
		{
			Csosn = csosn;

			return Build();
		}

		/// <summary>
		/// Also decides whether TipoMedicamento is written, since that property checks this kind on
		/// each read.
		/// </summary>
		public Pro ComProdutoEspecifico(ProdutoEspecifico produtoespecifico)
		{
			_produtoEspecifico = produtoespecifico;

			return Build();
		}

		/// <summary>
		/// Has no effect on the line unless the product kind is Medicamento when ObterLinha runs.
		/// </summary>
		public Pro ComTipoMedicamento(TipoMedicamento tipomedicamento)
		{
			_tipoMedicamento = tipomedicamento;

			return Build();
		}

		public Pro ComDesativado(bool desativado)
		{
			Desativado = desativado;

			return Build();
		}

		public Pro ComCodigoIndicadorContribuicaoPrevidenciaria(string codigoindicadorcontribuicaoprevidenciaria)
		{
			CodigoIndicadorContribuicaoPrevidenciaria = codigoindicadorcontribuicaoprevidenciaria;

			return Build();
		}

		public Pro ComTipoTributacaoDia(string tipotributacaodia)
		{
			TipoTributacaoDia = tipotributacaodia;

			return Build();
		}

		public Pro ComCodificacaoNve(string codificacaonve)
		{
			CodificacaoNve = codificacaonve;

			return Build();
		}

		public Pro ComIndicadorEspecial(string indicadorespecial)
		{
			IndicadorEspecial = indicadorespecial;

			return Build();
		}

		public Pro ComCodigoApuracao(string codigoapuracao)
		{
			CodigoApuracao = codigoapuracao;

			return Build();
		}

		public Pro ComCodigoTipi(string codigotipi)
		{
			CodigoTipi = codigotipi;

			return Build();
		}

		public Pro ComPercentualIncentivo(decimal percentualincentivo)
		{
			PercentualIncentivo = percentualincentivo;

			return Build();
		}

		public Pro ComPrazoFruicao(string prazofruicao)
		{
			PrazoFruicao = prazofruicao;

			return Build();
		}

		public Pro ComIndicadorEspecialIncentivo(string indicadorespecialincentivo)
		{
			IndicadorEspecialIncentivo = indicadorespecialincentivo;

			return Build();
		}

		public Pro ComPercentualCsl(string percentualcsl)
		{
			PercentualCsl = percentualcsl;

			return Build();
		}

		public Pro ComPercentualIrpj(string percentualirpj)
		{
			PercentualIrpj = percentualirpj;

			return Build();
		}

		public Pro ComAliquotaIcmsInterna(decimal aliquotaicmsinterna)
		{
			AliquotaIcmsInterna = aliquotaicmsinterna;

			return Build();
		}

		public Pro ComCodigoReceitaCofins(string codigoreceitacofins)
		{
			CodigoReceitaCofins = codigoreceitacofins;

			return Build();
		}

		public Pro ComCodigoReceitaPis(string codigoreceitapis)
		{
			CodigoReceitaPis = codigoreceitapis;

			return Build();
		}

		/// <summary>
		/// The value passes through HelperString.ApenasNumeros before it is stored, unlike every
		/// other text setter here, which stores its input as given.
		/// </summary>
		public Pro ComCodigoCest(string codigocest)
		{
			CodigoCest = HelperString.ApenasNumeros(codigocest);

			return Build();
		}

		public Pro ComCustoAquisicao(decimal custoaquisicao)
		{
			CustoAquisicao = custoaquisicao;

			return Build();
		}

		public Pro ComSubstituicaoIcms(bool substituicaoicms)
		{
			SubstituicaoIcms = substituicaoicms;

			return Build();
		}

		public Pro ComSubstituicaoIpi(bool substituicaoipi)
		{
			SubstituicaoIpi = substituicaoipi;

			return Build();
		}

		public Pro ComSubstituicaoCofins(bool substituicaocofins)
		{
			SubstituicaoCofins = substituicaocofins;

			return Build();
		}

		public Pro ComSubstituicaoPisPasep(bool substituicaopispasep)
		{
			SubstituicaoPisPasep = substituicaopispasep;

			return Build();
		}

		public Pro ComTributacaoMonofasicaCofins(bool tributacaomonofasicacofins)
		{
			TributacaoMonofasicaCofins = tributacaomonofasicacofins;

			return Build();
		}

		public Pro ComTributacaoMonofasicaPis(bool tributacaomonofasicapis)
		{
			TributacaoMonofasicaPis = tributacaomonofasicapis;

			return Build();
		}

		public Pro ComApuracaoPisCofins(string apuracaopiscofins)
		{
			ApuracaoPisCofins = apuracaopiscofins;

			return Build();
		}

		/// <summary>
		/// Because of params, ComOum() with no arguments stores an empty array, while never calling
		/// it leaves Oum null.
		/// </summary>
		public Pro ComOum(params Oum[] oum)
		{
			Oum = oum;

			return Build();
		}

		/// <summary>
		/// Same params rule as ComOum: no arguments store an empty array and never calling it
		/// leaves Pco null.
		/// </summary>
		public Pro ComPco(params Pco[] pco)
		{
			Pco = pco;

			return Build();
		}
	}
}
