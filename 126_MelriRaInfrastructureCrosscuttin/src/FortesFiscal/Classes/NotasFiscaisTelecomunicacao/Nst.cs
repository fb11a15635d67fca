using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao
{
   /// <summary>Registro de ICMS para telecomunicação</summary>
   public class Nst : IRegistro
   {
      /// <summary>
      /// These values are kept in private fields because their output form depends on other fields,
      /// mainly the Simples Nacional flag, and is computed in the getters below.
      /// </summary>
      private long _numero;
      private bool _simplesNacional;
      private int _cstb;
      private int _csosn;
      private decimal _baseCalculoCofinsPisNaoCumulativos;
      private bool _substituicaoIcms;
      private int _codigoInformacaoComplementar;


      /// <summary>Construtor</summary>
      private Nst()
      {
      }

      /// <summary>Construtor</summary>
      private Nst(long numero, bool simplesNacional, int cstb, int csosn, decimal baseCalculoCofinsPisNaoCumulativos, bool substituicaoIcms,
         string estabelecimento, string aidf, string serie, string subserie, string formulario, System.DateTime dataEmissao, System.DateTime dataEntrada, int prestadorTomador,
         string ddd, string fone, System.DateTime dataVencimento, string classe, decimal servicos,
         decimal outrasDespesas, decimal abatimentosDeducoes, decimal valorTotal, int cfop, decimal baseCalculoIcms, decimal aliquotaIcms, decimal icms, decimal isentas,
         string observacao, string ufColeta, string municipioColeta, int codigoInformacaoComplementar, string fatura, IEnumerable<Stl> stl, IEnumerable<Ovl> ovl, Fst fst, IEnumerable<Pra> pra)
      {
         _numero = numero;
         _simplesNacional = simplesNacional;
         _cstb = cstb;
         _csosn = csosn;
         _baseCalculoCofinsPisNaoCumulativos = baseCalculoCofinsPisNaoCumulativos;
         _substituicaoIcms = substituicaoIcms;
         Estabelecimento = estabelecimento;
         Aidf = aidf;
         Serie = serie;
         Subserie = subserie;
         Formulario = formulario;
         DataEmissao = dataEmissao;
         DataEntrada = dataEntrada;
         PrestadorTomador = prestadorTomador;
         Ddd = ddd;
         Fone = fone;
         DataVencimento = dataVencimento;
         Classe = classe;
         Servicos = servicos;
         OutrasDespesas = outrasDespesas;
         AbatimentosDeducoes = abatimentosDeducoes;
         ValorTotal = valorTotal;
         Cfop = cfop;
         BaseCalculoIcms = baseCalculoIcms;
         AliquotaIcms = aliquotaIcms;
         Icms = icms;
         Isentas = isentas;
         Observacao = observacao;
         UfColeta = ufColeta;
         MunicipioColeta = municipioColeta;
         _codigoInformacaoComplementar = codigoInformacaoComplementar;
         Fatura = fatura;
         Stl = stl;
         Ovl = ovl;
         Fst = fst;
         Pra = pra;
      }

      /// <summary>Tipo de registro</summary>
      public string Tipo { get { return "NST"; } }
      /// <summary>Estabelecimento</summary>
      public string Estabelecimento { get; protected set; }
      /// <summary>Operação</summary>
      public string Operacao { get { return "E"; } }
      /// <summary>Número da autorização de impressão</summary>
      public string Aidf { get; protected set; }
      /// <summary>Série</summary>
      public string Serie { get; protected set; }
      /// <summary>Subsérie</summary>
      public string Subserie { get; protected set; }
      /// <summary>Número do documento</summary>
      public string Numero { get { return _numero.ToString(); } }
      /// <summary>Formulário do documento fiscal</summary>
      public string Formulario { get; protected set; }
      /// <summary>Data da emissão</summary>
      public System.DateTime DataEmissao { get; protected set; }
      /// <summary>Cancelado ( S ou N )</summary>
      public string Cancelado { get { return string.Empty; } }
      /// <summary>Data de entrada</summary>
      public System.DateTime DataEntrada { get; protected set; }
      /// <summary>Prestador ou Tomador (P ou T)</summary>
      public int PrestadorTomador { get; protected set; }
      /// <summary>Receita</summary>
      public string Receita { get { return string.Empty; } }
      /// <summary>Ddd do tomador</summary>
      public string Ddd { get; protected set; }
      /// <summary>Telefone do Tomador</summary>
      public string Fone { get; protected set; }
      /// <summary>Mês e ano da competência na forma MMAAAA</summary>
      public string MesAno { get { return DataEmissao.ToString("MMyyyy"); } }
      /// <summary>Data do vencimento</summary>
      public System.DateTime DataVencimento { get; protected set; }
      /// <summary>Classe do serviço</summary>
      public string Classe { get; protected set; }
      /// <summary>Valor dos serviços</summary>
      public decimal Servicos { get; protected set; }
      /// <summary>Outras despesas acessórias</summary>
      public decimal OutrasDespesas { get; protected set; }
      /// <summary>Descontos / Abatimentos</summary>
      public decimal AbatimentosDeducoes { get; protected set; }
      /// <summary>Valor total</summary>
      public decimal ValorTotal { get; protected set; }
      /// <summary>CFOP</summary>
      public int Cfop { get; protected set; }
      /// <summary>Base do ICMS</summary>
      public decimal BaseCalculoIcms { get; protected set; }
      /// <summary>Alíquota do ICMS</summary>
      public decimal AliquotaIcms { get; protected set; }
      /// <summary>Valor do ICMS</summary>
      public decimal Icms { get; protected set; }
      /// <summary>Isentas</summary>
      public decimal Isentas { get; protected set; }
      /// <summary>Outras</summary>
      public decimal Outras { get { return ValorTotal - BaseCalculoIcms - Isentas; } }
      /// <summary>Receita tributável do COFINS</summary>
      public string ReceitaTributavelCofins { get { return string.Empty; } }
      /// <summary>Receita tributável do Pis</summary>
      public string ReceitaTributavelPis { get { return string.Empty; } }
      /// <summary>Receita tributável do Contribuição Social 1</summary>
      public string ReceitaTributavelCsl1 { get { return string.Empty; } }
      /// <summary>Receita tributável do Contribuição Social 2</summary>
      public string ReceitaTributavelCsl2 { get { return string.Empty; } }
      /// <summary>Receita tributável do IRPJ 1</summary>
      public string ReceitaTributavelIrpj1 { get { return string.Empty; } }
      /// <summary>Receita tributável do IRPJ 2</summary>
      public string ReceitaTributavelIrpj2 { get { return string.Empty; } }
      /// <summary>Receita tributável do IRPJ 3</summary>
      public string ReceitaTributavelIrpj3 { get { return string.Empty; } }
      /// <summary>Receita tributável do IRPJ 4</summary>
      public string ReceitaTributavelIrpj4 { get { return string.Empty; } }
      /// <summary>Cofins retido na fonte</summary>
      public string CofinsRetidoFonte { get { return string.Empty; } }
      /// <summary>Pis retido na fonte</summary>
      public string PisRetidoFonte { get { return string.Empty; } }
      /// <summary>Csl retido na fonte</summary>
      public string CslRetidoFonte { get { return string.Empty; } }
      /// <summary>Irpj retido na fonte</summary>
      public string IrpjRetidoFonte { get { return string.Empty; } }
      /// <summary>Observação</summary>
      public string Observacao { get; protected set; }
      /// <summary>CSTB</summary>
      public string Cstb { get { return _simplesNacional ? string.Empty : HelperInteger.ToStringLeftZero(_cstb, 2); } }
      /// <summary>UF da coleta</summary>
      public string UfColeta { get; protected set; }
      /// <summary>Municipio da coleta</summary>
      public string MunicipioColeta { get; protected set; }
      /// <summary>Tipo do assinante(1 Normal, 2 Emergência, 3 Empresa pública, 4 Empresa não pública)</summary>
      public int TipoAssinante { get { return 1; } }
      /// <summary>Código da informação complementar</summary>
      public string CodigoInformacaoComplementar { get { return _codigoInformacaoComplementar <= 0 ? string.Empty : _codigoInformacaoComplementar.ToString(); } }
      /// <summary>Base de cálculo das contribuições de PIS e COFINS não cumulativos</summary>
      public string BaseCalculoCofinsPisNaoCumulativos { get { return _baseCalculoCofinsPisNaoCumulativos > 0 ? Formatos.DecimalToString(_baseCalculoCofinsPisNaoCumulativos, 2) : string.Empty; } }
      /// <summary>Fatura ou Conta</summary>
      public string Fatura { get; protected set; }
      /// <summary>CSOSN</summary>
      public string Csosn { get { return _simplesNacional ? HelperInteger.ToStringLeftZero(_csosn, 3) : string.Empty; } }
      /// <summary>Substituição de ICMS</summary>
      public string SubstituicaoIcms { get { return _simplesNacional ? _substituicaoIcms ? "S" : "N" : string.Empty; } }
      /// <summary>Lista de registros de local da prestação</summary>
      public IEnumerable<Stl> Stl { get; protected set; }
      /// <summary>Lista de registros de obrigações acessórias da nota fiscal</summary>
      public IEnumerable<Ovl> Ovl { get; protected set; }
      /// <summary>Registro de fatura de prestação de serviço telecom</summary>
      public Fst Fst { get; protected set; }
      /// <summary>Lista de registros de serviços de adesões de pontos adicionais</summary>
      public IEnumerable<Pra> Pra { get; protected set; }

      public string ObterLinha()
      {
         // Observacao is passed a width of 0, so its rendered length depends entirely on how
         // FormatarAlfanumerico treats that width; every field after it moves with it.
         return Tipo + Formatos.FormatarAlfanumerico(Estabelecimento, 4) + Formatos.FormatarAlfanumerico(Operacao, 1) + Formatos.FormatarAlfanumerico(Aidf, 25)
         + Formatos.FormatarAlfanumerico(Serie, 3) + Formatos.FormatarAlfanumerico(Subserie, 3) + Formatos.FormatarAlfanumerico(Numero, 9) + Formatos.FormatarAlfanumerico(Formulario, 9)
         + Formatos.FormatarData(DataEmissao) + Formatos.FormatarAlfanumerico(Cancelado, 1) + Formatos.FormatarData(DataEntrada) + Formatos.FormatarInteiro(PrestadorTomador) + Formatos.FormatarAlfanumerico(Receita, 1)
         + Formatos.FormatarAlfanumerico(Ddd, 3) + Formatos.FormatarAlfanumerico(Fone, 9) + Formatos.FormatarAlfanumerico(MesAno, 6) + Formatos.FormatarData(DataVencimento) + Formatos.FormatarAlfanumerico(Classe, 2) + Formatos.FormatarNumerico(Servicos, 2)
         + Formatos.FormatarNumerico(OutrasDespesas, 2) + Formatos.FormatarNumerico(AbatimentosDeducoes, 2) + Formatos.FormatarNumerico(ValorTotal, 2) + Formatos.FormatarInteiro(Cfop) + Formatos.FormatarNumerico(BaseCalculoIcms, 2)
         + Formatos.FormatarNumerico(AliquotaIcms, 2) + Formatos.FormatarNumerico(Icms, 2) + Formatos.FormatarNumerico(Isentas, 2) + Formatos.FormatarNumerico(Outras, 2)
         + Formatos.FormatarAlfanumerico(ReceitaTributavelCofins, 15) + Formatos.FormatarAlfanumerico(ReceitaTributavelPis, 15) + Formatos.FormatarAlfanumerico(ReceitaTributavelCsl1, 15) + Formatos.FormatarAlfanumerico(ReceitaTributavelCsl2, 15)
         + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj1, 15) + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj2, 15) + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj3, 15) + Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj4, 15)
         + Formatos.FormatarAlfanumerico(CofinsRetidoFonte, 15) + Formatos.FormatarAlfanumerico(PisRetidoFonte, 15) + Formatos.FormatarAlfanumerico(CslRetidoFonte, 15) + Formatos.FormatarAlfanumerico(IrpjRetidoFonte, 15)
         + Formatos.FormatarAlfanumerico(Observacao, 0) + Formatos.FormatarAlfanumerico(Cstb, 2) + Formatos.FormatarAlfanumerico(UfColeta, 2) + Formatos.FormatarAlfanumerico(MunicipioColeta, 5) + Formatos.FormatarInteiro(TipoAssinante)
         + Formatos.FormatarAlfanumerico(CodigoInformacaoComplementar, 6) + Formatos.FormatarAlfanumerico(BaseCalculoCofinsPisNaoCumulativos, 15) + Formatos.FormatarAlfanumerico(Fatura, 1) + Formatos.FormatarAlfanumerico(Csosn, 3) + Formatos.FormatarAlfanumerico(SubstituicaoIcms, 1);
      }

      /// <summary>Cria um novo objeto NST</summary>
      public static Nst Criar()
      {
         return new Nst();
      }

      /// <summary>Constrói o objeto NST</summary>
      private Nst Build()
      {
         // Every field, including the private ones, must be passed on or the copy returned by each
         // setter silently loses it; a new field needs adding here and to the constructor.
         return new Nst(_numero, _simplesNacional, _cstb, _csosn, _baseCalculoCofinsPisNaoCumulativos, _substituicaoIcms, Estabelecimento, Aidf, Serie, Subserie, Formulario, DataEmissao, DataEntrada, PrestadorTomador, Ddd, Fone,
            DataVencimento, Classe, Servicos, OutrasDespesas, AbatimentosDeducoes, ValorTotal, Cfop, BaseCalculoIcms, AliquotaIcms, Icms, Isentas, Observacao, UfColeta, MunicipioColeta, _codigoInformacaoComplementar, Fatura, Stl, Ovl, Fst, Pra);
      }

      /// <summary>Estabelecimento</summary>
      public Nst ComEstabelecimento(string estabelecimento)
      {
         Estabelecimento = estabelecimento;
         return Build();
      }

      /// <summary>Número da autorização de impressão</summary>
      public Nst ComAidf(string aidf)
      {
         Aidf = aidf;
         return Build();
      }

      /// <summary>Série</summary>
      public Nst ComSerie(string serie)
      {
         Serie = serie;
         return Build();
      }

      /// <summary>Subsérie</summary>
      public Nst ComSubserie(string subserie)
      {
         Subserie = subserie;
         return Build();
      }

      /// <summary>Número do documento</summary>
      public Nst ComNumero(long numero)
      {
         _numero = numero;
         return Build();
      }

      /// <summary>Formulário do documento fiscal</summary>
      public Nst ComFormulario(string formulario)
      {
         Formulario = formulario;
         return Build();
      }

      /// <summary>Data da emissão</summary>
      public Nst ComDataEmissao(System.DateTime dataemissao)
      {
         DataEmissao = dataemissao;
         return Build();
      }

      /// <summary>Data de entrada</summary>
      public Nst ComDataEntrada(System.DateTime dataentrada)
      {
         DataEntrada = dataentrada;
         return Build();
      }

      /// <summary>Prestador ou Tomador (P ou T)</summary>
      public Nst ComPrestadorTomador(int prestadortomador)
      {
         // Stored and rendered as an integer even though the field is documented as P or T.
         PrestadorTomador = prestadortomador;
         return Build();
      }

      /// <summary>Ddd do tomador</summary>
      public Nst ComDdd(string ddd)
      {
         Ddd = ddd;
         return Build();
      }

      /// <summary>Telefone do Tomador</summary>
      public Nst ComFone(string fone)
      {
         Fone = fone;
         return Build();
      }

      /// <summary>Data do vencimento</summary>
      public Nst ComDataVencimento(System.DateTime datavencimento)
      {
         DataVencimento = datavencimento;
         return Build();
      }

      /// <summary>Classe do serviço</summary>
      public Nst ComClasse(string classe)
      {
         Classe = classe;
         return Build();
      }

      /// <summary>Valor dos serviços</summary>
      public Nst ComServicos(decimal servicos)
      {
         Servicos = servicos;
         return Build();
      }

      /// <summary>Outras despesas acessórias</summary>
      public Nst ComOutrasDespesas(decimal outrasdespesas)
      {
         OutrasDespesas = outrasdespesas;
         return Build();
      }

      /// <summary>Descontos / Abatimentos</summary>
      public Nst ComAbatimentosDeducoes(decimal abatimentosdeducoes)
      {
         AbatimentosDeducoes = abatimentosdeducoes;
         return Build();
      }

      /// <summary>Valor total</summary>
      public Nst ComValorTotal(decimal valortotal)
      {
         ValorTotal = valortotal;
         return Build();
      }

      /// <summary>CFOP</summary>
      public Nst ComCfop(int cfop)
      {
         Cfop = cfop;
         return Build();
      }

      /// <summary>Base do ICMS</summary>
      public Nst ComBaseCalculoIcms(decimal basecalculoicms)
      {
         BaseCalculoIcms = basecalculoicms;
         return Build();
      }

      /// <summary>Alíquota do ICMS</summary>
      public Nst ComAliquotaIcms(decimal aliquotaicms)
      {
         AliquotaIcms = aliquotaicms;
         return Build();
      }

      /// <summary>Valor do ICMS</summary>
      public Nst ComIcms(decimal icms)
      {
         Icms = icms;
         return Build();
      }

      /// <summary>Isentas</summary>
      public Nst ComIsentas(decimal isentas)
      {
         Isentas = isentas;
         return Build();
      }

      /// <summary>Observação</summary>
      public Nst ComObservacao(string observacao)
      {
         Observacao = observacao;
         return Build();
      }

      /// <summary>CSTB</summary>
      public Nst ComCstb(int cstb)
      {
         _cstb = cstb;
         return Build();
      }

      /// <summary>UF da coleta</summary>
      public Nst ComUfColeta(string ufcoleta)
      {
         UfColeta = ufcoleta;
         return Build();
      }

      /// <summary>Municipio da coleta</summary>
      public Nst ComMunicipioColeta(int codigoMunicipioColeta)
      {
         // Same slicing as the other municipality fields: digits taken from the int's text to fill
         // the five-character collection municipality.
         var codigomunicipioformatado = HelperString.CopiarTexto(codigoMunicipioColeta.ToString(), 2, 5, true);
         MunicipioColeta = codigomunicipioformatado;
         return Build();
      }

      /// <summary>Código da informação complementar</summary>
      public Nst ComCodigoInformacaoComplementar(int codigoinformacaocomplementar)
      {
         _codigoInformacaoComplementar = codigoinformacaocomplementar;
         return Build();
      }

      /// <summary>Base de cálculo das contribuições de PIS e COFINS não cumulativos</summary>
      public Nst ComBaseCalculoCofinsPisNaoCumulativos(decimal basecalculocofinspisnaocumulativos)
      {
         _baseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;
         return Build();
      }

      /// <summary>Fatura ou Conta</summary>
      public Nst ComFatura(TipoFatura fatura)
      {
         // Stores the enum's description text rather than its name or number, and that text is
         // what gets written.
         Fatura = HelperEnum.RetornarDescricao(fatura);
         return Build();
      }

      /// <summary>CSOSN</summary>
      public Nst ComCsosn(int csosn)
      {
         _csosn = csosn;
         return Build();
      }

      /// <summary>Substituição de ICMS</summary>
      public Nst ComSubstituicaoIcms(bool substituicaoicms)
      {
         _substituicaoIcms = substituicaoicms;
         return Build();
      }

      /// <summary>Lista de registros de local da prestação</summary>
      public Nst ComStl(IEnumerable<Stl> stl)
      {
         Stl = stl;
         return Build();
      }

      /// <summary>Lista de registros de obrigações acessórias da nota fiscal</summary>
      public Nst ComOvl(IEnumerable<Ovl> ovl)
      {
         Ovl = ovl;
         return Build();
      }

      /// <summary>Registro de fatura de prestação de serviço telecom</summary>
      public Nst ComFst(Fst fst)
      {
         Fst = fst;
         return Build();
      }

      /// <summary>Lista de registros de serviços de adesões de pontos adicionais</summary>
      public Nst ComPra(IEnumerable<Pra> pra)
      {
         Pra = pra;
         return Build();
      }

      /// <summary>
      /// Switches which of CSTB or CSOSN, and whether the ICMS substitution flag, is rendered; it
      /// can be set in any order, since the switch only takes effect in the getters.
      /// </summary>
      public Nst ComSimplesNacional(bool simplesNacional)
      {
         _simplesNacional = simplesNacional;
         return Build();
      }
   }
}
