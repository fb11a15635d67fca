/*
 * Builds one "NTC" record of the Fortes Fiscal accounting file and renders it as a single text
 * line through ObterLinha. An instance starts empty from Criar and is filled by chained Com*
 * calls. Each of these calls sets a value on the receiver, then Build copies every value into a
 * new Ntc, which is returned. ObterLinha joins the "NTC" prefix with every field in a fixed order,
 * formatting each through Formatos. Several fields are fixed constants, and a few are derived from
 * private backing values and the Simples Nacional flag.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    /// <summary>
    /// Record for the fiscal file, exposed to the rest of the export through IRegistro. Its only
    /// constructors are private, so instances come from Criar or from the Com* methods.
    /// </summary>
    public class Ntc : IRegistro
    {
        /// <summary>
        /// Raw values for fields whose text output follows a rule rather than the stored value.
        /// They are kept private and reach ObterLinha only through the string properties further
        /// below.
        /// </summary>
        private int _codigoInformacaoComplementar;
        private decimal _baseCalculoCofinsPisNaoCumulativos;
        /// <summary>
        /// Selects the tax regime output. When true, Cstb gives null while Csosn and
        /// SubstituicaoIcms carry values. When false, the opposite holds. It defaults to false
        /// until ComSimplesNacional is called.
        /// </summary>
        private bool _simplesNacional;
        /// <summary>
        /// These are stored as integers and left-zero formatted only when read, through Cstb (width
        /// 2) and Csosn (width 3).
        /// </summary>
        private int _cstb;
        private int _csosn;
        private bool _substituicaoIcms;

        /// <summary>
        /// Empty instance returned by Criar. Strings start as null, numbers as zero, dates as
        /// DateTime.MinValue and the flags as false.
        /// </summary>
        private Ntc() { }

        /// <summary>
        /// Full-copy constructor used only by Build. Its parameter order must match the argument
        /// list in Build exactly. Several parameters share a type, so a swap between them would
        /// compile and silently move values.
        /// </summary>
        private Ntc(
            string estabelecimento,
            string aidf,
            string serie,
            string subserie,
            string numero,
            string formulario,
            DateTime dataemissao,
            DateTime dataentrada,
            int tomadorprestador,
            int cfop,
            decimal valortotal,
            decimal basecalculoicms,
            decimal aliquotaicms,
            decimal icms,
            decimal isentas,
            int quantidadeitens,
            string observacao,
            string tipofrete,
            string placaveiculo,
            string ufplacaveiculo,
            int codigoinformacaocomplementar,
            decimal basecalculocofinspisnaocumulativos,
            string codigocontabil,
            string fatura,
            int cstb,
            int csosn,
            bool substituicaoicms,
            IEnumerable<Snt> snt,
            IEnumerable<Ovs> ovs,
            Fdt fdt,
            IEnumerable<Prn> prn,
            bool simplesNacional
            )
        {
            this.Estabelecimento = estabelecimento;
            this.Aidf = aidf;
            this.Serie = serie;
            this.Subserie = subserie;
            this.Numero = numero;
            this.Formulario = formulario;
            this.DataEmissao = dataemissao;
            this.DataEntrada = dataentrada;
            this.TomadorPrestador = tomadorprestador;
            this.Cfop = cfop;
            this.ValorTotal = valortotal;
            this.BaseCalculoIcms = basecalculoicms;
            this.AliquotaIcms = aliquotaicms;
            this.Icms = icms;
            this.Isentas = isentas;
            this.QuantidadeItens = quantidadeitens;
            this.Observacao = observacao;
            this.TipoFrete = tipofrete;
            this.PlacaVeiculo = placaveiculo;
            this.UfPlacaVeiculo = ufplacaveiculo;
            // These go into the private fields, so the derived string properties recompute from
            // them on the new copy.
            this._codigoInformacaoComplementar = codigoinformacaocomplementar;
            this._baseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;
            this.CodigoContabil = codigocontabil;
            this.Fatura = fatura;
            this._cstb = cstb;
            this._csosn = csosn;
            this._substituicaoIcms = substituicaoicms;
            this._simplesNacional = simplesNacional;
            // The collections and Fdt are copied as references, so the old and new records share
            // the same objects.
            this.Snt = snt;
            this.Ovs = ovs;
            this.Fdt = fdt;
            this.Prn = prn;
        }

        /// <summary>
        /// Constant fields are written as-is on every line. Tipo is the line prefix and is
        /// concatenated without going through Formatos.
        /// </summary>
        public string Tipo { get { return "NTC"; } }
        public string Estabelecimento { get; protected set; }
        public string Operacao { get { return "E"; } }
        public string Aidf { get; protected set; }
        public string Serie { get; protected set; }
        public string Subserie { get; protected set; }
        public string Numero { get; protected set; }
        public string Formulario { get; protected set; }
        public DateTime DataEmissao { get; protected set; }
        public string Cancelado { get { return "0"; } }
        public DateTime DataEntrada { get; protected set; }
        public int TomadorPrestador { get; protected set; }
        public int Cfop { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public decimal BaseCalculoIcms { get; protected set; }
        public decimal AliquotaIcms { get; protected set; }
        public decimal Icms { get; protected set; }
        public decimal Isentas { get; protected set; }
        /// <summary>
        /// Derived rather than stored, so it always follows the current total, base and exempt
        /// values. For example, ValorTotal 100, BaseCalculoIcms 60 and Isentas 10 give 30. It turns
        /// negative when the base plus the exempt amount exceeds the total.
        /// </summary>
        public decimal Outras { get { return (this.ValorTotal - this.BaseCalculoIcms - this.Isentas); } }
        public int QuantidadeItens { get; protected set; }
        /// <summary>
        /// These always return empty strings, so their positions in the line hold only what
        /// FormatarAlfanumerico produces for an empty value.
        /// </summary>
        public string ReceitaTributavelCofins { get { return string.Empty; } }
        public string ReceitaTributavelPis { get { return string.Empty; } }
        public string ReceitaTributavelCsl1 { get { return string.Empty; } }
        public string ReceitaTributavelCsl2 { get { return string.Empty; } }
        public string ReceitaTributavelIrpj1 { get { return string.Empty; } }
        public string ReceitaTributavelIrpj2 { get { return string.Empty; } }
        public string ReceitaTributavelIrpj3 { get { return string.Empty; } }
        public string ReceitaTributavelIrpj4 { get { return string.Empty; } }
        public string CofinsRetidoFonte { get { return string.Empty; } }
        public string PisRetidoFonte { get { return string.Empty; } }
        public string CslRetidoFonte { get { return string.Empty; } }
        public string IrpjRetidoFonte { get { return string.Empty; } }
        public string Observacao { get; protected set; }
        public string UfColeta { get { return string.Empty; } }
        public string MunicipioColeta { get { return string.Empty; } }
        public string InssRetidoFonte { get { return string.Empty; } }
        public string TipoFrete { get; protected set; }
        public string PlacaVeiculo { get; protected set; }
        public string UfPlacaVeiculo { get; protected set; }
        public string UfDestino { get { return string.Empty; } }
        public string MunicipioDestino { get { return string.Empty; } }
        public string CodigoInformacaoComplementar
        {
            get
            {
                // Zero or negative means no code, so the field is written empty. For example, 0
                // gives "" and 12 gives "12".
                return (this._codigoInformacaoComplementar <= 0 ? string.Empty : this._codigoInformacaoComplementar.ToString());
            }
        }
        public string NaturezaFrete { get { return "9"; } }
        public string BaseCalculoCofinsPisNaoCumulativos
        {
            get
            {
                // Only positive amounts are written, formatted with two decimals through
                // Formatos.DecimalToString. Zero, including the default when the setter was never
                // called, and negative values give an empty string.
                return (this._baseCalculoCofinsPisNaoCumulativos > 0 ? Formatos.DecimalToString(this._baseCalculoCofinsPisNaoCumulativos, 2) : string.Empty);
            }
        }
        public string CodigoContabil { get; protected set; }
        public string Fatura { get; protected set; }
        public string Cstb
        {
            // Under Simples Nacional this returns null rather than an empty string, even if
            // ComCstb was called. Otherwise the stored code is formatted with ToStringLeftZero(2).
            get { return (_simplesNacional ? null : this._cstb.ToStringLeftZero(2)); }
        }
        public string Csosn
        {
            get
            {
                // Mirror of Cstb: outside Simples Nacional it gives an empty string even if
                // ComCsosn was set. Inside, the code is formatted with ToStringLeftZero(3).
                if (!_simplesNacional)
                    return string.Empty;
                return this._csosn.ToStringLeftZero(3);
            }
        }
        public string Especie { get { return "NFST"; } }
        public string ChaveEletronica { get { return string.Empty; } }
        public string PrestadorServicosObraConstrucaoCivil { get { return "0"; } }
        public string Cno { get { return string.Empty; } }
        public string SubstituicaoIcms
        {
            get 
            {
                // Written only under Simples Nacional, as "S" or "N". Outside it, the field is
                // empty whatever ComSubstituicaoIcms received.
                if (!_simplesNacional)
                    return string.Empty;
                return (this._substituicaoIcms ? "S" : "N");
            }
        }

        /// <summary>
        /// Child records carried along with the note. ObterLinha does not write them; they are only
        /// passed from copy to copy by Build.
        /// </summary>
        public IEnumerable<Snt> Snt { get; protected set; }
        public IEnumerable<Ovs> Ovs { get; protected set; }
        public Fdt Fdt { get; protected set; }
        public IEnumerable<Prn> Prn { get; protected set; }
        
        /// <summary>
        /// Produces the whole record as one string. Each value is formatted by Formatos with the
        /// width argument shown beside it. The concatenation order is the field order of the line,
        /// so adding or moving a field means changing its place here.
        /// </summary>
        public string ObterLinha()
        {
            // Dates go through FormatarData, integers through FormatarInteiro and amounts through
            // FormatarNumerico with two decimals. Text and derived fields go through
            // FormatarAlfanumerico.
            return this.Tipo + Formatos.FormatarAlfanumerico(this.Estabelecimento, 4)
                + Formatos.FormatarAlfanumerico(this.Operacao, 1)
                + Formatos.FormatarAlfanumerico(this.Aidf, 25)
                + Formatos.FormatarAlfanumerico(this.Serie, 3)
                + Formatos.FormatarAlfanumerico(this.Subserie, 3)
                + Formatos.FormatarAlfanumerico(this.Numero, 9)
                + Formatos.FormatarAlfanumerico(this.Formulario, 9)
                + Formatos.FormatarData(this.DataEmissao)
                + Formatos.FormatarAlfanumerico(this.Cancelado, 1)
                + Formatos.FormatarData(this.DataEntrada)
                + Formatos.FormatarInteiro(this.TomadorPrestador)
                + Formatos.FormatarInteiro(this.Cfop)
                + Formatos.FormatarNumerico(this.ValorTotal, 2)
                + Formatos.FormatarNumerico(this.BaseCalculoIcms, 2)
                + Formatos.FormatarNumerico(this.AliquotaIcms, 2)
                + Formatos.FormatarNumerico(this.Icms, 2)
                + Formatos.FormatarNumerico(this.Isentas, 2)
                + Formatos.FormatarNumerico(this.Outras, 2)
                + Formatos.FormatarInteiro(this.QuantidadeItens)
                + Formatos.FormatarAlfanumerico(this.ReceitaTributavelCofins, 15)
                + Formatos.FormatarAlfanumerico(this.ReceitaTributavelPis, 15)
                + Formatos.FormatarAlfanumerico(this.ReceitaTributavelCsl1, 15)
                + Formatos.FormatarAlfanumerico(this.ReceitaTributavelCsl2, 15)
                + Formatos.FormatarAlfanumerico(this.ReceitaTributavelIrpj1, 15)
                + Formatos.FormatarAlfanumerico(this.ReceitaTributavelIrpj2, 15)
                + Formatos.FormatarAlfanumerico(this.ReceitaTributavelIrpj3, 15)
                + Formatos.FormatarAlfanumerico(this.ReceitaTributavelIrpj4, 15)
                + Formatos.FormatarAlfanumerico(this.CofinsRetidoFonte, 15)
                + Formatos.FormatarAlfanumerico(this.PisRetidoFonte, 15)
                + Formatos.FormatarAlfanumerico(this.CslRetidoFonte, 15)
                + Formatos.FormatarAlfanumerico(this.IrpjRetidoFonte, 15)
                + Formatos.FormatarAlfanumerico(this.Observacao, 0)
                + Formatos.FormatarAlfanumerico(this.UfColeta, 2)
                + Formatos.FormatarAlfanumerico(this.MunicipioColeta, 5)
                + Formatos.FormatarAlfanumerico(this.InssRetidoFonte, 15)
                + Formatos.FormatarAlfanumerico(this.TipoFrete, 1)
                + Formatos.FormatarAlfanumerico(this.PlacaVeiculo, 7)
                + Formatos.FormatarAlfanumerico(this.UfPlacaVeiculo, 2)
                + Formatos.FormatarAlfanumerico(this.UfDestino, 2)
                + Formatos.FormatarAlfanumerico(this.MunicipioDestino, 5)
                + Formatos.FormatarAlfanumerico(this.CodigoInformacaoComplementar, 6)
                + Formatos.FormatarAlfanumerico(this.NaturezaFrete, 1)
                + Formatos.FormatarAlfanumerico(this.BaseCalculoCofinsPisNaoCumulativos, 15)
                + Formatos.FormatarAlfanumerico(this.CodigoContabil, 15)
                + Formatos.FormatarAlfanumerico(this.Fatura, 1)
                + Formatos.FormatarAlfanumerico(this.Cstb, 2)
                + Formatos.FormatarAlfanumerico(this.Csosn, 3)
                + Formatos.FormatarAlfanumerico(this.Especie, 5)
                + Formatos.FormatarAlfanumerico(this.ChaveEletronica, 44)
                + Formatos.FormatarAlfanumerico(this.PrestadorServicosObraConstrucaoCivil, 1)
                + Formatos.FormatarAlfanumerico(this.Cno, 20)
                + Formatos.FormatarAlfanumerico(this.SubstituicaoIcms, 1);
        }

        /// <summary>
        /// Entry point for building a record; chain Com* calls on the result and keep the value
        /// each call returns.
        /// </summary>
        public static Ntc Criar()
        {
            return new Ntc();
        }

        /// <summary>
        /// Copies the current state, backing fields included, into a new Ntc. Every Com* method
        /// ends here, so each call in a chain allocates a new instance.
        /// </summary>
        protected Ntc Build()
        {
            return new Ntc(
                this.Estabelecimento,
                this.Aidf,
                this.Serie,
                this.Subserie,
                this.Numero,
                this.Formulario,
                this.DataEmissao,
                this.DataEntrada,
                this.TomadorPrestador,
                this.Cfop,
                this.ValorTotal,
                this.BaseCalculoIcms,
                this.AliquotaIcms,
                this.Icms,
                this.Isentas,
                this.QuantidadeItens,
                this.Observacao,
                this.TipoFrete,
                this.PlacaVeiculo,
                this.UfPlacaVeiculo,
                this._codigoInformacaoComplementar,
                this._baseCalculoCofinsPisNaoCumulativos,
                this.CodigoContabil,
                this.Fatura,
                this._cstb,
                this._csosn,
                this._substituicaoIcms,
                this.Snt,
                this.Ovs,
                this.Fdt,
                this.Prn,
                this._simplesNacional
            );
        }

        /// <summary>
        /// Pattern shared by every Com* method: assign on the receiver, then return a copy. The
        /// receiver keeps the change too. Two chains started from the same instance therefore
        /// affect each other's base, though copies already returned stay unchanged.
        /// </summary>
        public Ntc ComEstabelecimento(string estabelecimento)
        {
            this.Estabelecimento = estabelecimento;
            return this.Build();
        }
        public Ntc ComAidf(string aidf)
        {
            this.Aidf = aidf;
            return this.Build();
        }
        public Ntc ComSerie(string serie)
        {
            this.Serie = serie;
            return this.Build();
        }
        public Ntc ComSubserie(string subserie)
        {
            this.Subserie = subserie;
            return this.Build();
        }
        /// <summary>
        /// Takes a number and stores its decimal text, so no leading zeros are added here. For
        /// example, 42 is stored as "42".
        /// </summary>
        public Ntc ComNumero(long numero)
        {
            this.Numero = numero.ToString();
            return this.Build();
        }
        public Ntc ComFormulario(string formulario)
        {
            this.Formulario = formulario;
            return this.Build();
        }
        public Ntc ComDataEmissao(DateTime dataemissao)
        {
            this.DataEmissao = dataemissao;
            return this.Build();
        }
        public Ntc ComDataEntrada(DateTime dataentrada)
        {
            this.DataEntrada = dataentrada;
            return this.Build();
        }
        public Ntc ComTomadorPrestador(int tomadorprestador)
        {
            this.TomadorPrestador = tomadorprestador;
            return this.Build();
        }
        public Ntc ComCfop(int cfop)
        {
            this.Cfop = cfop;
            return this.Build();
        }
        public Ntc ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;
            return this.Build();
        }
        public Ntc ComBaseCalculoIcms(decimal basecalculoicms)
        {
            this.BaseCalculoIcms = basecalculoicms;
            return this.Build();
        }
        public Ntc ComAliquotaIcms(decimal aliquotaicms)
        {
            this.AliquotaIcms = aliquotaicms;
            return this.Build();
        }
        public Ntc ComIcms(decimal icms)
        {
            this.Icms = icms;
            return this.Build();
        }
        public Ntc ComIsentas(decimal isentas)
        {
            this.Isentas = isentas;
            return this.Build();
        }
        public Ntc ComQuantidadeItens(int quantidadeitens)
        {
            this.QuantidadeItens = quantidadeitens;
            return this.Build();
        }
        public Ntc ComObservacao(string observacao)
        {
            this.Observacao = observacao;
            return this.Build();
        }
        /// <summary>
        /// The numeric freight type is stored as text. ObterLinha writes it with width 1, so it
        /// expects a single-digit value.
        /// </summary>
        public Ntc ComTipoFrete(int tipofrete)
        {
            this.TipoFrete = tipofrete.ToString();
            return this.Build();
        }
        public Ntc ComPlacaVeiculo(string placaveiculo)
        {
            this.PlacaVeiculo = placaveiculo;
            return this.Build();
        }
        public Ntc ComUfPlacaVeiculo(string ufplacaveiculo)
        {
            this.UfPlacaVeiculo = ufplacaveiculo;
            return this.Build();
        }
        /// <summary>
        /// Stores the raw integer; zero or below is later written as empty by
        /// CodigoInformacaoComplementar.
        /// </summary>
        public Ntc ComCodigoInformacaoComplementar(int codigoinformacaocomplementar)
        {
            this._codigoInformacaoComplementar = codigoinformacaocomplementar;
            return this.Build();
        }
        /// <summary>
        /// Stores the raw amount; only a positive value reaches the line, with two decimals.
        /// </summary>
        public Ntc ComBaseCalculoCofinsPisNaoCumulativos(decimal basecalculocofinspisnaocumulativos)
        {
            this._baseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;
            return this.Build();
        }
        public Ntc ComCodigoContabil(string codigocontabil)
        {
            this.CodigoContabil = codigocontabil;
            return this.Build();
        }
        /// <summary>
        /// Stores the description that RetornarDescricao returns for the enum value. This text is
        /// what ObterLinha writes, with width 1.
        /// </summary>
        public Ntc ComFatura(TipoFatura fatura)
        {
            this.Fatura = fatura.RetornarDescricao();
            return this.Build();
        }
        /// <summary>
        /// CST and CSOSN can both be set, but the Simples Nacional flag decides which one appears
        /// in the line.
        /// </summary>
        public Ntc ComCstb(int cstb)
        {
            this._cstb = cstb;
            return this.Build();
        }
        public Ntc ComCsosn(int csosn)
        {
            this._csosn = csosn;
            return this.Build();
        }
        /// <summary>
        /// Affects the output only when the record is marked as Simples Nacional.
        /// </summary>
        public Ntc ComSubstituicaoIcms(bool substituicaoicms)
        {
            this._substituicaoIcms = substituicaoicms;
            return this.Build();
        }
        /// <summary>
        /// The sequence is stored as given, without enumerating or copying it. Later changes to the
        /// source collection are visible through every copy.
        /// </summary>
        public Ntc ComSnt(IEnumerable<Snt> snt)
        {
            this.Snt = snt;
            return this.Build();
        }
        public Ntc ComOvs(IEnumerable<Ovs> ovs)
        {
            this.Ovs = ovs;
            return this.Build();
        }
        /// <summary>
        /// A single Fdt, unlike the collections around it, stored and shared by reference.
        /// </summary>
        public Ntc ComFdt(Fdt fdt)
        {
            this.Fdt = fdt;
            return this.Build();
        }
        public Ntc ComPrn(IEnumerable<Prn> prn)
        {
            this.Prn = prn;
            return this.Build();
        }
        /// <summary>
        /// Can be called at any point in the chain. Cstb, Csosn and SubstituicaoIcms read the flag
        /// when accessed, so previously set codes switch output without being set again.
        /// </summary>
        public Ntc ComSimplesNacional(bool simplesNacional)
        {
            this._simplesNacional = simplesNacional;
            return this.Build();
        }
    }
}
