using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ResumosMovimentoDiario
{
	/// <summary>
	/// One RMD line of the fiscal export. Each Com method copies the current values into a new
	/// instance and returns it, so the instance returned by Criar is only a scratch builder and
	/// every step must be chained on the returned object.
	/// </summary>
	[Serializable]
	public class Rmd : IRegistro
	{
		#region Variaveis

		/// <summary>
		/// Left at the enum default unless ComRegimeTributario is called, and it decides whether
		/// the CST and natureza fields below are emitted at all.
		/// </summary>
		private RegimeTributacaoArquivoFortesFiscal _regimeTributario;

		/// <summary>
		/// Kept as ints and only turned into text on read, so the regime check in the getters can
		/// suppress them.
		/// </summary>
		private int _cstCofins;
		private int _cstPis;

		/// <summary>
		/// Raw natureza codes; the exported text is derived together with the matching CST on read.
		/// </summary>
		private int _naturezaReceitaPis;
		private int _naturezaReceitaCofins;

		#endregion

		#region Propriedades

		/// <inheritdoc />
		public string Tipo
		{
			get { return "RMD"; }
		}

		/// <summary>
		/// Campo 02 - @nEstabelecimento@ - Numero do estabelecimento cadastrado no Arquivo de Origem<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|4@
		/// </summary>
		public string Estabelecimento { get; protected set; }

		/// <summary>
		/// Campo 03 - @cAIDF@ - Numero da AIDF&nbsp;<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|25@
		/// </summary>
		public string Aidf { get; protected set; }

		/// <summary>
		/// Campo 04 - @cSerie@ - Serie do documento fiscal&nbsp;<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|3@
		/// </summary>
		public string Serie { get; protected set; }

		/// <summary>
		/// Campo 05 - @cSubSer@ - Subserie do documento fiscal&nbsp;<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|3@
		/// </summary>
		public string Subserie { get; protected set; }

		/// <summary>
		/// Campo 06 - @nNumero@ - Numero do documento fiscal&nbsp;<br/>
		/// texto|int -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|6@
		/// </summary>
		public string Numero { get; protected set; }

		/// <summary>
		/// Campo 07 - @cFormulario@ - Formulario utilizado no documento fiscal&nbsp;<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|6@
		/// </summary>
		public string Formulario { get; protected set; }

		/// <summary>
		/// Campo 08 - @dDtEmissao@ - Data da emissao do documento fiscal&nbsp;<br/>
		/// data -> @Obrigatorio-Sim@ @Tamanho-Data|DDMMAAAA@
		/// </summary>
		public DateTime DataEmissao { get; protected set; }

		/// <summary>
		/// Campo 09 - @lCancelado@ - Indica se o documento esta cancelado&nbsp;<br/>
		/// booleano -> @Obrigatorio-Nao@
		/// </summary>
		public bool Cancelado { get; protected set; }

		/// <summary>
		/// Campo 10 - @cObservacao@ - Observacao do documento fiscal. Esta informacao que nacessariamente deve ser armazenada nos arquivos.<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|silimite@
		/// </summary>
		public string Observacao { get; protected set; }

		/// <summary>
		/// Campo 11 - @nValor@ - Valor contabil do documento fiscal&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Sim@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal Valor { get; protected set; }

		/// <summary>
		/// Campo 12 - @cCFOP@ - CFOP mais utilizado no documento&nbsp;<br/>
		/// texto -> @Obrigatorio-Sim@ @Tamanho-Alfanumerico|4@
		/// </summary>
		public int Cfop { get; protected set; }

		/// <summary>
		/// Campo 13 - @nBCICMS@ - Base do ICMS do documento&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal BaseCalculoIcms { get; protected set; }

		/// <summary>
		/// Campo 14 - @nAliquota@ - Aliquota do ICMS do documento&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|5.2@
		/// </summary>
		public decimal AliquotaIcms { get; protected set; }

		/// <summary>
		/// Campo 15 - @nValorICMS@ - Valor do ICMS&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal ValorIcms { get; protected set; }

		/// <summary>
		/// Campo 16 - @nIsentasICMS@ - Valor de isentos do ICMS&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal IsentasIcms { get; protected set; }

		/// <summary>
		/// Campo 17 - @nOutrasICMS@ - Valor de outras do ICMS&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal OutrasIcms { get; protected set; }

		/// <summary>
		/// Campo 18 - @nParticipante@ - Cliente ou fornecedor do documento. O participante deve estar cadastrado no arquivo&nbsp;<br/>
		/// numerico_inteiro -> @Obrigatorio-Nao@ @Tamanho-Numericointeiro|15@
		/// </summary>
		public int Participante { get; protected set; }

		/// <summary>
		/// Campo 19 - @nCOFINS@ - Receita tributada mensal, tributado pela COFINS para empresas que apuram pelo lucro presumido e lucro real&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal ReceitaTributavelCofins { get; protected set; }

		/// <summary>
		/// Campo 20 - @nPIS@ - Receita tributada mensal, tributado pelo PIS para empresas que apuram pelo lucro presumido e lucro real&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal ReceitaTributavelPis { get; protected set; }

		/// <summary>
		/// Campo 21 - @nCSL1@ - Receita tributada mensal, tributado pela CSL para empresas que apuram pelo lucro presumido e lucro real&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal ReceitaTributavelCsl1 { get; protected set; }

		/// <summary>
		/// Campo 22 - @nCSL2@ - Receita tributada mensal, tributado pela CSL para empresas que apuram pelo lucro presumido e lucro real&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal ReceitaTributavelCsl2 { get; protected set; }

		/// <summary>
		/// Campo 23 - @nIRPJ@ - Receita tributada mensal, tributado pelo IRPJ para empresas que apuram pelo lucro presumido e lucro real&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal ReceitaTributavelIrpj1 { get; protected set; }

		/// <summary>
		/// Campo 24 - @nIRPJ2@ - Receita tributada mensal, tributado pelo IRPJ para empresas que apuram pelo lucro presumido e lucro real&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal ReceitaTributavelIrpj2 { get; protected set; }

		/// <summary>
		/// Campo 25 - @nIRPJ3@ - Receita tributada mensal, tributado pelo IRPJ para empresas que apuram pelo lucro presumido e lucro real&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal ReceitaTributavelIrpj3 { get; protected set; }

		/// <summary>
		/// Campo 26 - @nIRPJ4@ - Receita tributada mensal, tributado pelo IRPJ para empresas que apuram pelo lucro presumido e lucro real&nbsp;<br/>
		/// numerico_decimal -> @Obrigatorio-Nao@ @Tamanho-Numericodecimal|15.2@
		/// </summary>
		public decimal ReceitaTributavelIrpj4 { get; protected set; }

		/// <summary>
		/// Campo 27 - @cSitTribCOFINS@ - CST utilizado quando apura a COFINS pelo lucro presumido e lucro real<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|2@
		/// </summary>
		public string CstCofins
		{
			get
			{
				// Outside lucro presumido and lucro real the CST is null, which also blanks the
				// dependent natureza field.
				if (_regimeTributario != RegimeTributacaoArquivoFortesFiscal.LucroPresumido
					&& _regimeTributario != RegimeTributacaoArquivoFortesFiscal.LucroReal)
					return null;

				// Two digits with a leading zero, so CST 1 is written as "01" and fills the
				// 2-character slot exactly.
				return _cstCofins.ToString("00");
			}
		}

		/// <summary>
		/// Campo 28 - @cSitTribPIS@ - CST utilizado quando apura a PIS pelo lucro presumido e lucro real<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|2@
		/// </summary>
		public string CstPis
		{
			get
			{
				// Same regime rule as CstCofins; the two must stay in step because
				// NaturezaReceitaPis reads this one.
				if (_regimeTributario != RegimeTributacaoArquivoFortesFiscal.LucroPresumido
					&& _regimeTributario != RegimeTributacaoArquivoFortesFiscal.LucroReal)
					return null;

				// Two-digit format, for example 6 becomes "06".
				return _cstPis.ToString("00");
			}
		}

		/// <summary>
		/// Campo 29 - @cCodigoContabil@ - Codigo contabil da nota<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|15@
		/// </summary>
		public string CodigoContabil { get; protected set; }

		/// <summary>
		/// Campo 30 - @cQuantidadePassageirosTributados@ - Apenas para empresas de transporte coletivo de passageiors (Onibus)<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|9@
		/// </summary>
		public string QuantidadePassageirosTributados { get; protected set; }

		/// <summary>
		/// Campo 31 - @cQuantidadePassageirosIsentos@ - Apenas para empresas de transporte coletivo de passageiors (Onibus)<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|9@
		/// </summary>
		public string QuantidadePassageirosIsentos { get; protected set; }

		/// <summary>
		/// Campo 32 - @cQuantidadePassageirosOutros@ - Apenas para empresas de transporte coletivo de passageiors (Onibus)<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|9@
		/// </summary>
		public string QuantidadePassageirosOutros { get; protected set; }

		/// <summary>
		/// Campo 33 - @cIndicadorContribuicaoPrevidenciaria@ - Indicador referente a contribuição previdenciaria<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|1@
		/// </summary>
		public string CodigoIndicadorContribuicaoPrevidenciaria { get; protected set; }

		/// <summary>
		/// Campo 35 - @cNaturezaReceitaCofins@ - Natureza da Receita Cofins<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|3@
		/// </summary>
		public string NaturezaReceitaCofins
		{
			get
			{
				// A null CST means the regime does not apply, so no natureza is produced either.
				if (String.IsNullOrEmpty(CstCofins))
					return null;

				// The code passed is the integer CST, not the formatted text, together with the
				// natureza value.
				return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins);
			}
		}

		/// <summary>
		/// Campo 36 - @cNaturezaReceitaPis@ - Natureza da Receita Pis<br/>
		/// texto -> @Obrigatorio-Nao@ @Tamanho-Alfanumerico|3@
		/// </summary>
		public string NaturezaReceitaPis
		{
			get
			{
				// Mirrors the COFINS branch: no PIS CST, no PIS natureza.
				if (String.IsNullOrEmpty(CstPis))
					return null;

				return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis);
			}
		}

		/// <summary>
		/// Campo 37 - @cInformaValoresRMD@ - Opcao que indica se existe informação de RRM por estado e municipio no registro<br/>
		/// booleano -> @Obrigatorio-Nao@
		/// </summary>
		public bool InformaValoresRmd { get; protected set; }

		/// <summary>
		/// Registro RRM - Registro que identifica os valores das operacoes nos estados no qual a empresa atua<br/>
		/// </summary>
		public IEnumerable<Rrm> Rrm { get; protected set; }

		/// <summary>
		/// Registro PMD - Parcelas do Movimento Diario<br/>
		/// </summary>
		public IEnumerable<Pmd> Pmd { get; protected set; }
		#endregion

		#region Metodos

		/// <summary>
		/// Field order and widths follow the campo numbers in the property comments; moving or
		/// resizing any part shifts every later column of the line.
		/// </summary>
		public string ObterLinha()
		{
			// CodigoIndicadorContribuicaoPrevidenciaria (campo 33) is held but not written here,
			// and Rrm and Pmd are separate records that this line does not include.
			return Tipo
			       + Formatos.FormatarAlfanumerico(Estabelecimento, 4)
			       + Formatos.FormatarAlfanumerico(Aidf, 25)
			       + Formatos.FormatarAlfanumerico(Serie, 3)
			       + Formatos.FormatarAlfanumerico(Subserie, 3)
			       + Formatos.FormatarAlfanumerico(Numero, 6)
			       + Formatos.FormatarAlfanumerico(Formulario, 6)
			       + Formatos.FormatarData(DataEmissao)
			       + Formatos.FormatarBoleano(Cancelado)
			       + Formatos.FormatarAlfanumerico(Observacao, 0)
			       + Formatos.FormatarNumerico(Valor, 2)
			       + Formatos.FormatarInteiro(Cfop)
			       + Formatos.FormatarNumerico(BaseCalculoIcms, 2)
			       + Formatos.FormatarNumerico(AliquotaIcms, 2)
			       + Formatos.FormatarNumerico(ValorIcms, 2)
			       + Formatos.FormatarNumerico(IsentasIcms, 2)
			       + Formatos.FormatarNumerico(OutrasIcms, 2)
			       + Formatos.FormatarInteiro(Participante)
			       + Formatos.FormatarNumerico(ReceitaTributavelCofins, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelPis, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelCsl1, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelCsl2, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2)
			       + Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2)
			       + Formatos.FormatarAlfanumerico(CstCofins, 2)
			       + Formatos.FormatarAlfanumerico(CstPis, 2)
			       + Formatos.FormatarAlfanumerico(CodigoContabil, 15)
			       + Formatos.FormatarAlfanumerico(QuantidadePassageirosTributados, 9)
			       + Formatos.FormatarAlfanumerico(QuantidadePassageirosIsentos, 9)
			       + Formatos.FormatarAlfanumerico(QuantidadePassageirosOutros, 9)
			       + Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 3)
			       + Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 3)
			       + Formatos.FormatarBoleano(InformaValoresRmd);
		}

		#endregion

		#region Construtores

		/// <summary>
		/// Empty instance used only as the starting point for the builder chain.
		/// </summary>
		private Rmd(){}

		/// <summary>
		/// Takes every field, the private ones included, so Build can carry over regime, CST and
		/// natureza values that have no public setter.
		/// </summary>
		private Rmd(RegimeTributacaoArquivoFortesFiscal regimeTributario, int cstCofins, int cstPis, int naturezaReceitaPis, int naturezaReceitaCofins, string estabelecimento, string aidf, string serie, string subserie, string numero, string formulario, DateTime dataEmissao, bool cancelado, string observacao, decimal valor, int cfop, decimal baseCalculoIcms, decimal aliquotaIcms, decimal valorIcms, decimal isentasIcms, decimal outrasIcms, int participante, decimal receitaTributavelCofins, decimal receitaTributavelPis, decimal receitaTributavelCsl1, decimal receitaTributavelCsl2, decimal receitaTributavelIrpj1, decimal receitaTributavelIrpj2, decimal receitaTributavelIrpj3, decimal receitaTributavelIrpj4, string codigoContabil, string quantidadePassageirosTributados, string quantidadePassageirosIsentos, string quantidadePassageirosOutros, string codigoIndicadorContribuicaoPrevidenciaria, bool informaValoresRmd, IEnumerable<Rrm> rrm, IEnumerable<Pmd> pmd)
		{
			_regimeTributario = regimeTributario;
			_cstCofins = cstCofins;
			_cstPis = cstPis;
			_naturezaReceitaPis = naturezaReceitaPis;
			_naturezaReceitaCofins = naturezaReceitaCofins;
			Estabelecimento = estabelecimento;
			Aidf = aidf;
			Serie = serie;
			Subserie = subserie;
			Numero = numero;
			Formulario = formulario;
			DataEmissao = dataEmissao;
			Cancelado = cancelado;
			Observacao = observacao;
			Valor = valor;
			Cfop = cfop;
			BaseCalculoIcms = baseCalculoIcms;
			AliquotaIcms = aliquotaIcms;
			ValorIcms = valorIcms;
			IsentasIcms = isentasIcms;
			OutrasIcms = outrasIcms;
			Participante = participante;
			ReceitaTributavelCofins = receitaTributavelCofins;
			ReceitaTributavelPis = receitaTributavelPis;
			ReceitaTributavelCsl1 = receitaTributavelCsl1;
			ReceitaTributavelCsl2 = receitaTributavelCsl2;
			ReceitaTributavelIrpj1 = receitaTributavelIrpj1;
			ReceitaTributavelIrpj2 = receitaTributavelIrpj2;
			ReceitaTributavelIrpj3 = receitaTributavelIrpj3;
			ReceitaTributavelIrpj4 = receitaTributavelIrpj4;
			CodigoContabil = codigoContabil;
			QuantidadePassageirosTributados = quantidadePassageirosTributados;
			QuantidadePassageirosIsentos = quantidadePassageirosIsentos;
			QuantidadePassageirosOutros = quantidadePassageirosOutros;
			CodigoIndicadorContribuicaoPrevidenciaria = codigoIndicadorContribuicaoPrevidenciaria;
			InformaValoresRmd = informaValoresRmd;
			Rrm = rrm;
			Pmd = pmd;
		}

		#endregion

		#region Builder

		/// <summary>
		/// Constroi o objeto builder.
		/// </summary>
		protected Rmd Build()
		{
			// Argument order must match the constructor signature exactly; several neighbours
			// share a type, so a swap would still compile.
			return new Rmd(_regimeTributario, _cstCofins, _cstPis, _naturezaReceitaPis, _naturezaReceitaCofins, Estabelecimento, Aidf, Serie, Subserie, Numero, Formulario, DataEmissao, Cancelado, Observacao, Valor, Cfop, BaseCalculoIcms, AliquotaIcms, ValorIcms, IsentasIcms, OutrasIcms, Participante, ReceitaTributavelCofins, ReceitaTributavelPis, ReceitaTributavelCsl1, ReceitaTributavelCsl2, ReceitaTributavelIrpj1, ReceitaTributavelIrpj2, ReceitaTributavelIrpj3, ReceitaTributavelIrpj4, CodigoContabil, QuantidadePassageirosTributados, QuantidadePassageirosIsentos, QuantidadePassageirosOutros, CodigoIndicadorContribuicaoPrevidenciaria, InformaValoresRmd, Rrm, Pmd);
		}

		/// <summary>
		/// Inicia a criacao do builder.
		/// </summary>
		public static Rmd Criar()
		{
			// Starts with default values: empty dates, zero amounts and null text.
			return new Rmd();
		}

		public Rmd ComEstabelecimento(string estabelecimento)
		{
			Estabelecimento = estabelecimento;
			return Build();
		}

		public Rmd ComAidf(string aidf)
		{
			Aidf = aidf;
			return Build();
		}

		public Rmd ComSerie(string serie)
		{
			Serie = serie;
			return Build();
		}

		public Rmd ComSubserie(string subserie)
		{
			Subserie = subserie;
			return Build();
		}

		public Rmd ComNumero(string numero)
		{
			Numero = numero;
			return Build();
		}

		public Rmd ComFormulario(string formulario)
		{
			Formulario = formulario;
			return Build();
		}

		public Rmd ComDataEmissao(DateTime dataemissao)
		{
			DataEmissao = dataemissao;
			return Build();
		}

		public Rmd ComCancelado(bool cancelado)
		{
			Cancelado = cancelado;
			return Build();
		}

		public Rmd ComObservacao(string observacao)
		{
			Observacao = observacao;
			return Build();
		}

		public Rmd ComValor(decimal valor)
		{
			Valor = valor;
			return Build();
		}

		public Rmd ComCfop(int cfop)
		{
			Cfop = cfop;
			return Build();
		}

		public Rmd ComBaseCalculoIcms(decimal basecalculoicms)
		{
			BaseCalculoIcms = basecalculoicms;
			return Build();
		}

		public Rmd ComAliquotaIcms(decimal aliquotaicms)
		{
			AliquotaIcms = aliquotaicms;
			return Build();
		}

		public Rmd ComValorIcms(decimal valoricms)
		{
			ValorIcms = valoricms;
			return Build();
		}

		public Rmd ComIsentasIcms(decimal isentasicms)
		{
			IsentasIcms = isentasicms;
			return Build();
		}

		public Rmd ComOutrasIcms(decimal outrasicms)
		{
			OutrasIcms = outrasicms;
			return Build();
		}

		public Rmd ComParticipante(int participante)
		{
			Participante = participante;
			return Build();
		}

		public Rmd ComReceitaTributavelCofins(decimal receitatributavelcofins)
		{
			ReceitaTributavelCofins = receitatributavelcofins;
			return Build();
		}

		public Rmd ComReceitaTributavelPis(decimal receitatributavelpis)
		{
			ReceitaTributavelPis = receitatributavelpis;
			return Build();
		}

		public Rmd ComReceitaTributavelCsl1(decimal receitatributavelcsl1)
		{
			ReceitaTributavelCsl1 = receitatributavelcsl1;
			return Build();
		}

		public Rmd ComReceitaTributavelCsl2(decimal receitatributavelcsl2)
		{
			ReceitaTributavelCsl2 = receitatributavelcsl2;
			return Build();
		}

		public Rmd ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
		{
			ReceitaTributavelIrpj1 = receitatributavelirpj1;
			return Build();
		}

		public Rmd ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
		{
			ReceitaTributavelIrpj2 = receitatributavelirpj2;
			return Build();
		}

		public Rmd ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
		{
			ReceitaTributavelIrpj3 = receitatributavelirpj3;
			return Build();
		}

		public Rmd ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
		{
			ReceitaTributavelIrpj4 = receitatributavelirpj4;
			return Build();
		}

		/// <summary>
		/// Stored as an int; it appears in the line only when the regime is lucro presumido or
		/// lucro real.
		/// </summary>
		public Rmd ComCstCofins(int cstcofins)
		{
			_cstCofins = cstcofins;
			return Build();
		}

		public Rmd ComCstPis(int cstpis)
		{
			_cstPis = cstpis;
			return Build();
		}

		public Rmd ComCodigoContabil(string codigocontabil)
		{
			CodigoContabil = codigocontabil;
			return Build();
		}

		public Rmd ComQuantidadePassageirosTributados(string quantidadepassageirostributados)
		{
			QuantidadePassageirosTributados = quantidadepassageirostributados;
			return Build();
		}

		public Rmd ComQuantidadePassageirosIsentos(string quantidadepassageirosisentos)
		{
			QuantidadePassageirosIsentos = quantidadepassageirosisentos;
			return Build();
		}

		public Rmd ComQuantidadePassageirosOutros(string quantidadepassageirosoutros)
		{
			QuantidadePassageirosOutros = quantidadepassageirosoutros;
			return Build();
		}

		public Rmd ComCodigoIndicadorContribuicaoPrevidenciaria(string codigoindicadorcontribuicaoprevidenciaria)
		{
			CodigoIndicadorContribuicaoPrevidenciaria = codigoindicadorcontribuicaoprevidenciaria;
			return Build();
		}

		/// <summary>
		/// Has no visible effect unless a CST applies, since the natureza getters return null
		/// without one.
		/// </summary>
		public Rmd ComNaturezaReceitaCofins(int naturezareceitacofins)
		{
			_naturezaReceitaCofins = naturezareceitacofins;
			return Build();
		}

		public Rmd ComNaturezaReceitaPis(int naturezareceitapis)
		{
			_naturezaReceitaPis = naturezareceitapis;
			return Build();
		}

		public Rmd ComInformaValoresRmd(bool informavaloresrmd)
		{
			InformaValoresRmd = informavaloresrmd;
			return Build();
		}

		public Rmd ComRrm(IEnumerable<Rrm> rrm)
		{
			Rrm = rrm;
			return Build();
		}

		public Rmd ComPmd(IEnumerable<Pmd> pmd)
		{
			Pmd = pmd;
			return Build();
		}

		/// <summary>
		/// Can be set at any point in the chain because the CST and natureza getters read it only
		/// when the line is built.
		/// </summary>
		public Rmd ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
		{
			_regimeTributario = regimeTributario;
			return Build();
		}
		#endregion
	}
}
