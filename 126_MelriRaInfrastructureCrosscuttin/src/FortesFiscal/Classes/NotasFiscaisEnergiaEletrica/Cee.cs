/*
 * Models a CEE electricity invoice record and renders it as one fixed-width text line. Instances
 * start empty through Criar and are filled by a fluent chain of Com* methods. Each Com* call
 * writes one value into the current object and then returns a fresh copy from Build, so the chain
 * always carries every value set so far. ObterLinha reads the plain properties and the computed
 * ones (Classe, Outras, Cstb, Csosn and the rest) in a fixed order. Each value is padded through
 * the Formatos helpers, and the results are concatenated into the record line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using System;
using System.Collections.Generic;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperInteger;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;
using static MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Formatos;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisEnergiaEletrica
{
    public class Cee : Interfaces.IRegistro
    {
        /// <summary>
        /// These backing fields are never exposed directly. They feed computed properties that turn
        /// them into output text: Numero, Classe, Cstb, CreditoCofinsPis, Csosn and
        /// CodigoInformacaoComplementar.
        /// </summary>
        private long _numero;
        private bool _industria;
        private bool _simplesNacional;
        private int _cstb;
        private decimal _creditoCofinsPis;
        private int _csosn;
        private int _codigoInformacaoComplementar;

        /// <summary>
        /// Reached only through Criar, so every member starts at its default: numbers are zero,
        /// strings and references are null, and dates are DateTime.MinValue. With these defaults
        /// Classe yields "3", Cstb is filled and Csosn is empty.
        /// </summary>
        private Cee()
        {
        }

        /// <summary>
        /// Copies every argument into its field or property without validation or defensive copies.
        /// Build depends on this to clone an instance, so the parameter order here must match the
        /// argument order in Build.
        /// </summary>
        public Cee(long numero, bool industria, bool simplesNacional, int cstb, decimal creditoCofinsPis, int csosn, string estabelecimento,
            string aidf, string serie, string subserie, string formularioInicial, DateTime dataEmissao, DateTime dataEntrada, int remetenteDestinatario, DateTime dataVencimento, string numeroCliente,
            string inscricao, decimal consumo, string tarifa, decimal valorConsumo, decimal taxaIluminacao, decimal outrasDespesas, decimal abatimentosDeducoes, decimal valorTotal, int cfop, decimal baseCalculoIcms, decimal aliquotaIcms, decimal icms, decimal isentas,
            string observacao,  string ufColeta, string municipioColeta, int codigoInformacaoComplementar, string cstCofinsPis, string fatura, IEnumerable<Ice> ice, Fee fee, IEnumerable<Prl> prl)
        {
            _numero = numero;
            _industria = industria;
            _simplesNacional = simplesNacional;
            _cstb = cstb;
            _creditoCofinsPis = creditoCofinsPis;
            _csosn = csosn;
            Estabelecimento = estabelecimento;
            Aidf = aidf;
            Serie = serie;
            Subserie = subserie;
            FormularioInicial = formularioInicial;
            DataEmissao = dataEmissao;
            DataEntrada = dataEntrada;
            RemetenteDestinatario = remetenteDestinatario;
            DataVencimento = dataVencimento;
            NumeroCliente = numeroCliente;
            Inscricao = inscricao;
            Consumo = consumo;
            Tarifa = tarifa;
            ValorConsumo = valorConsumo;
            TaxaIluminacao = taxaIluminacao;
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
            CstCofinsPis = cstCofinsPis;
            Fatura = fatura;
            this.Ice = ice;
            this.Fee = fee;
            this.Prl = prl;
        }

        public string Tipo => "CEE";
        public string Estabelecimento { get; protected set; }
        public string Operacao => "E";
        public string Aidf { get; protected set; }
        public string Serie { get; protected set; }
        public string Subserie { get; protected set; }
        /// <summary>
        /// Uses the long's default ToString, so a number such as 1234 becomes "1234", which
        /// ObterLinha then formats to a width of 9.
        /// </summary>
        public string Numero => _numero.ToString();
        public string FormularioInicial { get; protected set; }
        public DateTime DataEmissao { get; protected set; }
        public string Cancelado => string.Empty;
        public DateTime DataEntrada { get; protected set; }
        public int RemetenteDestinatario { get; protected set; }
        /// <summary>
        /// Derived from DataEmissao with the "MMyyyy" pattern, giving a two-digit month followed by
        /// a four-digit year. Changing DataEmissao also changes this value.
        /// </summary>
        public string MesAno => DataEmissao.ToString("MMyyyy");
        public DateTime DataVencimento { get; protected set; }
        public string NumeroCliente { get; protected set; }
        /// <summary>
        /// Maps the industry flag to a class code: false gives "3" and true gives "4".
        /// </summary>
        public string Classe => !_industria ? "3" : "4";
        public string Inscricao { get; protected set; }
        public decimal Consumo { get; protected set; }
        public string Tarifa { get; protected set; }
        public decimal ValorConsumo { get; protected set; }
        public decimal TaxaIluminacao { get; protected set; }
        public decimal OutrasDespesas { get; protected set; }
        public decimal AbatimentosDeducoes { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public int Cfop { get; protected set; }
        public decimal BaseCalculoIcms { get; protected set; }
        public decimal AliquotaIcms { get; protected set; }
        public decimal Icms { get; protected set; }
        public decimal Isentas { get; protected set; }
        /// <summary>
        /// Computed on every read rather than stored. For example, ValorTotal 150, BaseCalculoIcms
        /// 100 and Isentas 20 give 30. Nothing clamps the result, so it goes negative when the base
        /// plus exempt amounts exceed the total.
        /// </summary>
        public decimal Outras => ValorTotal - BaseCalculoIcms - Isentas;
        /// <summary>
        /// This property and the tax-revenue and withheld-tax properties below are constant empty
        /// strings. ObterLinha still emits each one as a padded width-15 slot, which keeps the
        /// later fields at their positions.
        /// </summary>
        public string ReceitaTributavelCofins => string.Empty;
        public string ReceitaTributavelPis => string.Empty;
        public string ReceitaTributavelCsl1 => string.Empty;
        public string ReceitaTributavelCsl2 => string.Empty;
        public string ReceitaTributavelIrpj1 => string.Empty;
        public string ReceitaTributavelIrpj2 => string.Empty;
        public string ReceitaTributavelIrpj3 => string.Empty;
        public string ReceitaTributavelIrpj4 => string.Empty;
        public string CofinsRetidoFonte => string.Empty;
        public string PisRetidoFonte => string.Empty;
        public string CslRetidoFonte => string.Empty;
        public string IrpjRetidoFonte => string.Empty;
        public string Observacao { get; protected set; }
        /// <summary>
        /// Filled only outside Simples Nacional, via ToStringLeftZero with width 2. Csosn uses the
        /// opposite condition, so at least one of the two is always empty.
        /// </summary>
        public string Cstb => _simplesNacional ? string.Empty : _cstb.ToStringLeftZero(2);
        public string UfColeta { get; protected set; }
        public string MunicipioColeta { get; protected set; }
        public string TipoLigacao => string.Empty;
        public string GrupoTensao => string.Empty;
        /// <summary>
        /// Zero or negative codes produce an empty string. Positive codes use the plain integer
        /// text.
        /// </summary>
        public string CodigoInformacaoComplementar => _codigoInformacaoComplementar <= 0 ? string.Empty : _codigoInformacaoComplementar.ToString();
        public string CstCofinsPis { get; protected set; }
        /// <summary>
        /// Only positive credits are written, through Formatos.DecimalToString with 2 decimals.
        /// Zero or negative credits give an empty slot.
        /// </summary>
        public string CreditoCofinsPis => _creditoCofinsPis > 0 ? Formatos.DecimalToString(_creditoCofinsPis, 2) : string.Empty;
        /// <summary>
        /// Filled only when _simplesNacional is true, via ToStringLeftZero with width 3.
        /// </summary>
        public string Csosn => !_simplesNacional ? string.Empty : _csosn.ToStringLeftZero(3);
        public string Fatura { get; protected set; }
        /// <summary>
        /// Ice, Fee and Prl travel with the record through Build, but ObterLinha does not write
        /// them. The same references are passed along, not copies of the collections.
        /// </summary>
        public IEnumerable<Ice> Ice { get; protected set; }
        public Fee Fee { get; protected set; }
        public IEnumerable<Prl> Prl { get; protected set; }

        /// <summary>
        /// The concatenation order is the record layout itself. The numeric argument given to each
        /// FormatarAlfanumerico or FormatarNumerico call sets that field's size or decimals, so
        /// moving, adding or resizing a term shifts every field after it. Dates and integers use
        /// their own formatters without a width argument here.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Estabelecimento.FormatarAlfanumerico(4) +
                Operacao.FormatarAlfanumerico(1) +
                Aidf.FormatarAlfanumerico(25) +
                Serie.FormatarAlfanumerico(3) +
                Subserie.FormatarAlfanumerico(3) +
                Numero.FormatarAlfanumerico(9) +
                FormularioInicial.FormatarAlfanumerico(9) +
                DataEmissao.FormatarData() +
                Cancelado.FormatarAlfanumerico(1) +
                DataEntrada.FormatarData() +
                RemetenteDestinatario.FormatarInteiro() +
                MesAno.FormatarAlfanumerico(6) +
                DataVencimento.FormatarData() +
                NumeroCliente.FormatarAlfanumerico(15) +
                Classe.FormatarAlfanumerico(2) +
                Inscricao.FormatarAlfanumerico(10) +
                Consumo.FormatarNumerico(2) +
                Tarifa.FormatarAlfanumerico(6) +
                ValorConsumo.FormatarNumerico(2) +
                TaxaIluminacao.FormatarNumerico(2) +
                OutrasDespesas.FormatarNumerico(2) +
                AbatimentosDeducoes.FormatarNumerico(2) +
                ValorTotal.FormatarNumerico(2) +
                Cfop.FormatarInteiro() +
                BaseCalculoIcms.FormatarNumerico(2) +
                AliquotaIcms.FormatarNumerico(2) +
                Icms.FormatarNumerico(2) +
                Isentas.FormatarNumerico(2) +
                Outras.FormatarNumerico(2) +
                ReceitaTributavelCofins.FormatarAlfanumerico(15) +
                ReceitaTributavelPis.FormatarAlfanumerico(15) +
                ReceitaTributavelCsl1.FormatarAlfanumerico(15) +
                ReceitaTributavelCsl2.FormatarAlfanumerico(15) +
                ReceitaTributavelIrpj1.FormatarAlfanumerico(15) +
                ReceitaTributavelIrpj2.FormatarAlfanumerico(15) +
                ReceitaTributavelIrpj3.FormatarAlfanumerico(15) +
                ReceitaTributavelIrpj4.FormatarAlfanumerico(15) +
                CofinsRetidoFonte.FormatarAlfanumerico(15) +
                PisRetidoFonte.FormatarAlfanumerico(15) +
                CslRetidoFonte.FormatarAlfanumerico(15) +
                IrpjRetidoFonte.FormatarAlfanumerico(15) +
                Observacao.FormatarAlfanumerico(0) +
                Cstb.FormatarAlfanumerico(2) +
                UfColeta.FormatarAlfanumerico(2) +
                MunicipioColeta.FormatarAlfanumerico(5) +
                TipoLigacao.FormatarAlfanumerico(1) +
                GrupoTensao.FormatarAlfanumerico(2) +
                CodigoInformacaoComplementar.FormatarAlfanumerico(6) +
                CstCofinsPis.FormatarAlfanumerico(2) +
                CreditoCofinsPis.FormatarAlfanumerico(15) +
                Csosn.FormatarAlfanumerico(3) +
                Fatura.FormatarAlfanumerico(1);
        }

        /// <summary>
        /// Entry point for the fluent chain. It returns an instance with all defaults, which the
        /// caller then fills through the Com* methods.
        /// </summary>
        public static Cee Criar()
        {
            return new Cee();
        }

        /// <summary>
        /// Clones the current state by passing every field and property back into the public
        /// constructor. Any new field must be added both here and to the constructor, or the next
        /// Com* call will drop it.
        /// </summary>
        private Cee Build()
        {
            return new Cee(_numero, _industria, _simplesNacional, _cstb, _creditoCofinsPis, _csosn, Estabelecimento, Aidf, Serie, Subserie, FormularioInicial, DataEmissao,
                DataEntrada, RemetenteDestinatario, DataVencimento, NumeroCliente, Inscricao, Consumo, Tarifa, ValorConsumo, TaxaIluminacao, OutrasDespesas, AbatimentosDeducoes, ValorTotal,
                Cfop, BaseCalculoIcms, AliquotaIcms, Icms, Isentas, Observacao, UfColeta, MunicipioColeta, _codigoInformacaoComplementar, CstCofinsPis, Fatura, this.Ice, this.Fee, this.Prl);
        }

        /// <summary>
        /// Like every Com* method, this changes the receiver itself before returning a new copy.
        /// The object the call was made on therefore also holds the new value afterwards.
        /// </summary>
        public Cee ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;
            return Build();
        }

        public Cee ComAidf(string aidf)
        {
            Aidf = aidf;
            return Build();
        }

        public Cee ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public Cee ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        /// <summary>
        /// Sets the raw long. Its text form appears only when Numero is read in ObterLinha.
        /// </summary>
        public Cee ComNumero(long numero)
        {
            _numero = numero;
            return Build();
        }

        public Cee ComFormularioInicial(string formularioinicial)
        {
            FormularioInicial = formularioinicial;
            return Build();
        }

        public Cee ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;
            return Build();
        }

        public Cee ComDataEntrada(DateTime dataentrada)
        {
            DataEntrada = dataentrada;
            return Build();
        }

        public Cee ComRemetenteDestinatario(int remetentedestinatario)
        {
            RemetenteDestinatario = remetentedestinatario;
            return Build();
        }

        public Cee ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;
            return Build();
        }

        public Cee ComNumeroCliente(string numerocliente)
        {
            NumeroCliente = numerocliente;
            return Build();
        }

        public Cee ComInscricao(string inscricao)
        {
            Inscricao = inscricao;
            return Build();
        }

        public Cee ComConsumo(decimal consumo)
        {
            Consumo = consumo;
            return Build();
        }

        public Cee ComTarifa(string tarifa)
        {
            Tarifa = tarifa;
            return Build();
        }

        public Cee ComValorConsumo(decimal valorconsumo)
        {
            ValorConsumo = valorconsumo;
            return Build();
        }

        public Cee ComTaxaIluminacao(decimal taxailuminacao)
        {
            TaxaIluminacao = taxailuminacao;
            return Build();
        }

        public Cee ComOutrasDespesas(decimal outrasdespesas)
        {
            OutrasDespesas = outrasdespesas;
            return Build();
        }

        public Cee ComAbatimentosDeducoes(decimal abatimentosdeducoes)
        {
            AbatimentosDeducoes = abatimentosdeducoes;
            return Build();
        }

        public Cee ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Cee ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Cee ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;
            return Build();
        }

        public Cee ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;
            return Build();
        }

        public Cee ComIcms(decimal icms)
        {
            Icms = icms;
            return Build();
        }

        public Cee ComIsentas(decimal isentas)
        {
            Isentas = isentas;
            return Build();
        }

        public Cee ComObservacao(string observacao)
        {
            Observacao = observacao;
            return Build();
        }

        public Cee ComCstb(int cstb)
        {
            _cstb = cstb;
            return Build();
        }

        public Cee ComUfColeta(string ufcoleta)
        {
            UfColeta = ufcoleta;
            return Build();
        }

        /// <summary>
        /// Takes the municipality code as an integer. It passes the code's decimal text to
        /// CopiarTexto with the arguments 2, 5 and true, and stores that result as the collection
        /// municipality.
        /// </summary>
        public Cee ComMunicipioColeta(int codigoMunicipioColeta)
        {
            var municipioColeta = Helper.HelperString.CopiarTexto(codigoMunicipioColeta.ToString(), 2, 5, true);
            MunicipioColeta = municipioColeta;
            return Build();
        }

        public Cee ComCodigoInformacaoComplementar(int codigoinformacaocomplementar)
        {
            _codigoInformacaoComplementar = codigoinformacaocomplementar;
            return Build();
        }

        /// <summary>
        /// Unlike Cstb, this value is converted to text here, at set time, with ToStringLeftZero
        /// width 2. The property therefore already holds the final string.
        /// </summary>
        public Cee ComCstCofinsPis(int cstcofinspis)
        {
            CstCofinsPis = cstcofinspis.ToStringLeftZero(2);
            return Build();
        }

        /// <summary>
        /// The parameter is an int, so a credit set through this method has no fractional part even
        /// though the field is decimal and is printed with 2 decimals.
        /// </summary>
        public Cee ComCreditoCofinsPis(int creditocofinspis)
        {
            _creditoCofinsPis = creditocofinspis;
            return Build();
        }

        public Cee ComCsosn(int csosn)
        {
            _csosn = csosn;
            return Build();
        }

        /// <summary>
        /// Stores the enum's RetornarDescricao text, which ObterLinha then formats into a width-1
        /// slot.
        /// </summary>
        public Cee ComFatura(TipoFatura fatura)
        {
            Fatura = fatura.RetornarDescricao();
            return Build();
        }

        /// <summary>
        /// Keeps the given sequence reference as is. Later changes to a mutable source collection
        /// are visible through this record and through every copy Build makes from it.
        /// </summary>
        public Cee ComIce(IEnumerable<Ice> ice)
        {
            this.Ice = ice;
            return Build();
        }

        public Cee ComFee(Fee fee)
        {
            this.Fee = fee;
            return Build();
        }

        public Cee ComPrl(IEnumerable<Prl> prl)
        {
            this.Prl = prl;
            return Build();
        }

        /// <summary>
        /// Affects only Classe, which switches from "3" to "4" when this is true.
        /// </summary>
        public Cee ComIndustria(bool industria)
        {
            _industria = industria;
            return Build();
        }

        /// <summary>
        /// Decides which of Cstb and Csosn is filled when the line is written. The stored _cstb and
        /// _csosn values are kept either way, so switching the flag later shows the other code.
        /// </summary>
        public Cee ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;
            return Build();
        }
    }
}
