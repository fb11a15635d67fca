/*
 * Builds one fixed-layout "PCE" line for a tax accounting file, describing a single item of an
 * electronic fiscal coupon. A caller starts with Criar() and chains Com* calls; each call stores
 * one value and returns a full copy made by Build. ObterLinha is called last and joins every field
 * in a fixed order. The tax regime, the Simples Nacional flag and the specific-rate flag are
 * stored as plain fields. They are read only when a getter runs, so the order of the Com* calls
 * does not change the output.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    /// <summary>
    /// The public getters return values already shaped for the line: some strings are empty or
    /// null, depending on the flags. ObterLinha passes each one to Formatos with a fixed width or
    /// decimal count.
    /// </summary>
    public class Pce : IRegistro
    {
        /// <summary>
        /// Holds the enum's default value until ComRegimeTributario sets it. The field only feeds
        /// _geraPisCofins.
        /// </summary>
        RegimeTributacaoArquivoFortesFiscal _regimeTributario;

        private int _cstCofins;
        private int _cstPis;

        private int _naturezaReceitaPis;
        private int _naturezaReceitaCofins;

        /// <summary>
        /// Chooses which tax-situation pair appears on the line: when true, Csosna and Csosnb; when
        /// false, Csta and Cstb. The other pair is returned as empty.
        /// </summary>
        private bool _simplesNacional;

        private int _csosna;
        private int _csosnb;
        private int _csta;
        private int _cstb;

        private decimal _aliquotaCofinsPercentual;
        private decimal _aliquotaCofinsReais;
        private decimal _aliquotaPisPercentual;
        private decimal _aliquotaPisReais;

        private decimal _valorPis;
        private decimal _valorCofins;

        /// <summary>
        /// When true, TipoCalculoCofins and TipoCalculoPis become "2". The rate and value fields of
        /// both taxes are also returned as null.
        /// </summary>
        private bool _geraAliquotasEspecificas = false;

        /// <summary>
        /// True only for LUCRO_PRESUMIDO and LUCRO_REAL. Every PIS and COFINS getter except
        /// TipoCalculo and the BaseCalculo properties is blanked when it is false. The value is
        /// worked out again on each read, so a later ComRegimeTributario call takes effect on the
        /// next ObterLinha.
        /// </summary>
        private bool _geraPisCofins
        {
            get
            {
                return _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LUCRO_PRESUMIDO || _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LUCRO_REAL;
            }
        }

        /// <summary>
        /// Used only by Criar. Numbers start at zero, strings at null and both flags at false.
        /// </summary>
        private Pce()
        {
        }

        /// <summary>
        /// Called only from Build with every field of the source instance. A new field must be
        /// added both here and in Build, or each Com* call would drop it from the copy.
        /// </summary>
        private Pce(int produto, decimal quantidade, string unidademedida, int cfop, decimal valorbruto, decimal valordesconto, decimal outrasdespesas, decimal acrescimo, int csosna, int csosnb, int csta, int cstb, decimal basecalculo, decimal aliquota, int cstcofins, decimal basecalculocofins, decimal aliquotacofinspercentual, decimal valorcofins, int naturezareceitacofins, int cstpis, decimal basecalculopis, decimal aliquotapispercentual, decimal valorpis, int naturezareceitapis, string codigocontabil, RegimeTributacaoArquivoFortesFiscal regimeTributario, bool simplesNacional, decimal aliquotaCofinsReais, decimal aliquotaPisReais, bool geraAliquotasEspecificas)
        {
            _regimeTributario = regimeTributario;
            _simplesNacional = simplesNacional;
            _aliquotaCofinsReais = aliquotaCofinsReais;
            _aliquotaPisReais = aliquotaPisReais;
            this.Produto = produto;
            this.Quantidade = quantidade;
            this.UnidadeMedida = unidademedida;
            this.Cfop = cfop;
            this.ValorBruto = valorbruto;
            this.ValorDesconto = valordesconto;
            this.OutrasDespesas = outrasdespesas;
            this.Acrescimo = acrescimo;
            this._csosna = csosna;
            this._csosnb = csosnb;
            this._csta = csta; ;
            this._cstb = cstb;
            this.BaseCalculo = basecalculo;
            this.Aliquota = aliquota;
            this._cstCofins = cstcofins;
            this.BaseCalculoCofins = basecalculocofins;
            this._aliquotaCofinsPercentual = aliquotacofinspercentual;
            this._valorCofins = valorcofins;
            this._naturezaReceitaCofins = naturezareceitacofins;
            this._cstPis = cstpis;
            this.BaseCalculoPis = basecalculopis;
            this._aliquotaPisPercentual = aliquotapispercentual;
            this._valorPis = valorpis;
            this._naturezaReceitaPis = naturezareceitapis;
            this.CodigoContabil = codigocontabil;
            this._geraAliquotasEspecificas = geraAliquotasEspecificas;
        }

        //TAMANHO FIXO: 3
        public string Tipo
        {
            get { return "PCE"; }
        }

        //INTEIRO NORMAL: 14 (incluindo o dígito verificador)
        public int Produto { get; protected set; }

        //DECIMAL: 10.2
        public decimal Quantidade { get; protected set; }

        //TAMANHO VARIÁVEL ATÉ: 6
        public string UnidadeMedida { get; protected set; }

        //INTEIRO: 4
        public int Cfop { get; protected set; }

        //DECIMAL: 10.2
        public decimal ValorBruto { get; protected set; }

        //DECIMAL: 10.2
        public decimal ValorDesconto { get; protected set; }

        //DECIMAL: 10.2
        public decimal OutrasDespesas { get; protected set; }

        //DECIMAL: 10.2
        public decimal Acrescimo { get; protected set; }

        //TAMANHO FIXO: 1
        public string Csosna
        {
            get
            {
                // Outside Simples Nacional the field is written as blank, whatever value _csosna
                // holds.
                if (!this._simplesNacional)
                {
                    return String.Empty;
                }
                return this._csosna.ToString();

            }
        }

        //TAMANHO FIXO: 3 CARACTERES * COM ZEROS A ESQUERDA *
        public string Csosnb
        {
            get
            {
                if (!this._simplesNacional)
                {
                    return String.Empty;
                }

                // Zero-filled to width 3, as the layout comment for this field asks.
                return HelperInteger.ToStringLeftZero(this._csosnb, 3);
            }
        }

        //TAMANHO FIXO: 1
        public string Csta
        {
            get
            {
                // This is the mirror of Csosna: the CST pair is written only outside Simples
                // Nacional, so exactly one pair is ever filled.
                if (this._simplesNacional)
                {
                    return String.Empty;
                }

                return this._csta.ToString();
            }
        }

        //TAMANHO FIXO: 2
        public string Cstb
        {
            get
            {
                if (this._simplesNacional)
                {
                    return String.Empty;
                }

                return HelperInteger.ToStringLeftZero(this._cstb, 2);
            }
        }

        //DECIMAL: 10.2
        public decimal BaseCalculo { get; protected set; }

        //DECIMAL: 10.2
        public decimal Aliquota { get; protected set; }

        //TAMANHO FIXO: 2 COM ZEROS A ESQUERDA
        public string CstCofins
        {
            get
            {
                // Under any other regime, the COFINS CST column is left empty. Otherwise the code
                // is zero-filled to 2 digits.
                if (!this._geraPisCofins)
                {
                    return String.Empty;
                }
                return HelperInteger.ToStringLeftZero(this._cstCofins, 2);
            }
        }

        //TAMANHO FIXO: 1
        public string TipoCalculoCofins
        {
            get
            {
                // This is not gated by _geraPisCofins, so "1" is still written when the rest of
                // the COFINS columns are blank.
                if (this._geraAliquotasEspecificas)
                {
                    return "2";
                }
                else
                {
                    return "1";
                }
            }
        }

        //DECIMAL: 10.2
        public decimal BaseCalculoCofins { get; protected set; }

        //DECIMAL: 5.2
        public string AliquotaCofinsPercentual
        {
            get
            {
                // In specific-rate mode, the percentage rate is omitted together with the
                // amount-per-unit rate. Only TipoCalculo "2" marks that mode on the line.
                if (!this._geraPisCofins || this._geraAliquotasEspecificas)
                {
                    return null;
                }

                return Formatos.FormatarNumerico(_aliquotaCofinsPercentual, 2);
            }
        }

        //DECIMAL: 5.2
        public string AliquotaCofinsReais
        {

            get
            {
                // The same condition as AliquotaCofinsPercentual applies, so the two rate columns
                // are always filled or empty together.
                if (!this._geraPisCofins || this._geraAliquotasEspecificas)
                {
                    return null;
                }

                return Formatos.FormatarNumerico(_aliquotaCofinsReais, 2);
            }
        }

        //DECIMAL: 13.2
        public string ValorCofins
        {
            get
            {
                // Besides the regime and the rate mode, CST 4, 6 or 73 also blanks the value.
                // Example under LUCRO_REAL with the flag off: _cstCofins 1 gives the value at 2
                // decimals, while _cstCofins 6 gives null.
                if (!this._geraPisCofins || this._geraAliquotasEspecificas || HelperBool.In(this._cstCofins, 4, 6, 73))
                {
                    return null;
                }

                return Formatos.FormatarNumerico(_valorCofins, 2);
            }
        }

        //TAMANHO FIXO: 3
        public string NaturezaReceitaCofins
        {
            get
            {
                if (!this._geraPisCofins)
                {
                    return String.Empty;
                }

                // The three-character code comes from the helper, which is given both the stored
                // nature code and the COFINS CST.
                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaReceitaCofins, this._cstCofins);
            }
        }

        //TAMANHO FIXO: 2 COM ZEROS A ESQUERDA
        public string CstPis
        {
            get
            {
                if (!this._geraPisCofins)
                {
                    return String.Empty;
                }
                // This is the same rule as CstCofins: it is empty unless the regime is
                // LUCRO_PRESUMIDO or LUCRO_REAL, and otherwise 2 digits zero-filled.
                return HelperInteger.ToStringLeftZero(this._cstPis, 2);
            }
        }

        //TAMANHO FIXO: 1
        public string TipoCalculoPis
        {
            get
            {
                if (this._geraAliquotasEspecificas)
                {
                    return "2";
                }
                else
                {
                    return "1";
                }
            }
        }

        //DECIMAL: 10.2
        public decimal BaseCalculoPis { get; protected set; }

        //DECIMAL: 5.2
        public string AliquotaPisPercentual
        {
            get
            {
                if (!this._geraPisCofins || this._geraAliquotasEspecificas)
                {
                    return null;
                }

                return Formatos.FormatarNumerico(_aliquotaPisPercentual, 2);
            }
        }

        //DECIMAL: 5.2
        public string AliquotaPisReais
        {

            get
            {
                if (!this._geraPisCofins || this._geraAliquotasEspecificas)
                {
                    return null;
                }

                return Formatos.FormatarNumerico(_aliquotaPisReais, 2);
            }
        }

        //DECIMAL: 13.2
        public string ValorPis
        {
            get
            {
                // This matches ValorCofins, but the check uses the PIS CST: 4, 6 or 73 leave the
                // column null.
                if (!this._geraPisCofins || this._geraAliquotasEspecificas || HelperBool.In(this._cstPis, 4, 6, 73))
                {
                    return null;
                }

                return Formatos.FormatarNumerico(_valorPis, 2);
            }
        }

        //TAMANHO FIXO: 3
        public string NaturezaReceitaPis
        {
            get
            {
                if (!this._geraPisCofins)
                {
                    return String.Empty;
                }

                // Uses the same helper as COFINS, with the PIS nature code and the PIS CST.
                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(this._naturezaReceitaPis, this._cstPis);
            }
        }

        //TAMANHO VARIÁVEL ATÉ: 15
        public string CodigoContabil { get; protected set; }

        /// <summary>
        /// The line has no separators, so the order of this concatenation fixes every column
        /// position. It must follow the field order in the layout comments above. Text fields go
        /// through FormatarAlfanumerico with a width, decimals through FormatarNumerico with 2
        /// places, and Produto and Cfop through FormatarInteiro. The result always starts with
        /// "PCE".
        /// </summary>
        public string ObterLinha()
        {
            return  this.Tipo +
                    Formatos.FormatarInteiro(this.Produto) +
                    Formatos.FormatarNumerico(this.Quantidade, 2) +
                    Formatos.FormatarAlfanumerico(this.UnidadeMedida, 6) +
                    Formatos.FormatarInteiro(this.Cfop) +
                    Formatos.FormatarNumerico(this.ValorBruto, 2) +
                    Formatos.FormatarNumerico(this.ValorDesconto, 2) +
                    Formatos.FormatarNumerico(this.OutrasDespesas, 2) +
                    Formatos.FormatarNumerico(this.Acrescimo, 2) +
                    Formatos.FormatarAlfanumerico(this.Csosna, 1) +
                    Formatos.FormatarAlfanumerico(this.Csosnb, 3) +
                    Formatos.FormatarAlfanumerico(this.Csta, 1) +
                    Formatos.FormatarAlfanumerico(this.Cstb, 2) +
                    Formatos.FormatarNumerico(this.BaseCalculo, 2) +
                    Formatos.FormatarNumerico(this.Aliquota, 2) +
                    Formatos.FormatarAlfanumerico(this.CstCofins, 2) +
                    Formatos.FormatarNumerico(this.BaseCalculoCofins, 2) +
                    Formatos.FormatarAlfanumerico(this.TipoCalculoCofins, 1) +
                    Formatos.FormatarAlfanumerico(this.AliquotaCofinsPercentual, 5) +
                    Formatos.FormatarAlfanumerico(this.AliquotaCofinsReais, 5) +
                    Formatos.FormatarAlfanumerico(this.ValorCofins, 15) +
                    Formatos.FormatarAlfanumerico(this.NaturezaReceitaCofins, 3) +
                    Formatos.FormatarAlfanumerico(this.CstPis, 2) +
                    Formatos.FormatarNumerico(this.BaseCalculoPis, 2) +
                    Formatos.FormatarAlfanumerico(this.TipoCalculoPis, 1) +
                    Formatos.FormatarAlfanumerico(this.AliquotaPisPercentual, 5) +
                    Formatos.FormatarAlfanumerico(this.AliquotaPisReais, 5) +
                    Formatos.FormatarAlfanumerico(this.ValorPis, 15) +
                    Formatos.FormatarAlfanumerico(this.NaturezaReceitaPis, 3) +
                    Formatos.FormatarAlfanumerico(this.CodigoContabil, 15);
        }

        /// <summary>
        /// Copies every private field and property into a new instance through the full
        /// constructor. The Com* method that called it has already changed the current instance
        /// too, so both the old reference and the returned one hold the new value.
        /// </summary>
        protected Pce Build()
        {
            return new Pce(this.Produto,
                           this.Quantidade,
                           this.UnidadeMedida,
                           this.Cfop,
                           this.ValorBruto,
                           this.ValorDesconto,
                           this.OutrasDespesas,
                           this.Acrescimo,
                           this._csosna,
                           this._csosnb,
                           this._csta,
                           this._cstb,
                           this.BaseCalculo,
                           this.Aliquota,
                           this._cstCofins,
                           this.BaseCalculoCofins,
                           this._aliquotaCofinsPercentual,
                           this._valorCofins,
                           this._naturezaReceitaCofins,
                           this._cstPis,
                           this.BaseCalculoPis,
                           this._aliquotaPisPercentual,
                           this._valorPis,
                           this._naturezaReceitaPis,
                           this.CodigoContabil,
                           this._regimeTributario,
                           this._simplesNacional,
                           this._aliquotaCofinsReais,
                           this._aliquotaPisReais,
                           this._geraAliquotasEspecificas
                );
        }

        /// <summary>
        /// This is the only public way to get an instance. Fields stay at their defaults until the
        /// Com* calls fill them.
        /// </summary>
        public static Pce Criar()
        {
            return new Pce();
        }
        public Pce ComProduto(int produto)
        {
            // Each Com* method follows this pattern: set one value on this instance, then return a
            // complete copy from Build.
            this.Produto = produto;
            return this.Build();
        }
        public Pce ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return this.Build();
        }
        public Pce ComUnidadeMedida(string unidademedida)
        {
            this.UnidadeMedida = unidademedida;
            return this.Build();
        }
        public Pce ComCfop(int cfop)
        {
            this.Cfop = cfop;
            return this.Build();
        }
        public Pce ComValorBruto(decimal valorbruto)
        {
            this.ValorBruto = valorbruto;
            return this.Build();
        }
        public Pce ComValorDesconto(decimal valordesconto)
        {
            this.ValorDesconto = valordesconto;
            return this.Build();
        }
        public Pce ComOutrasDespesas(decimal outrasdespesas)
        {
            this.OutrasDespesas = outrasdespesas;
            return this.Build();
        }
        public Pce ComAcrescimo(decimal acrescimo)
        {
            this.Acrescimo = acrescimo;
            return this.Build();
        }
        public Pce ComCsosna(int csosna)
        {
            this._csosna = csosna;
            return this.Build();
        }
        public Pce ComCsosnb(int csosnb)
        {
            this._csosnb = csosnb;
            return this.Build();
        }
        public Pce ComCsta(int csta)
        {
            this._csta = csta;
            return this.Build();
        }
        public Pce ComCstb(int cstb)
        {
            this._cstb = cstb;
            return this.Build();
        }
        public Pce ComBaseCalculo(decimal basecalculo)
        {
            this.BaseCalculo = basecalculo;
            return this.Build();
        }
        public Pce ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;
            return this.Build();
        }
        public Pce ComCstCofins(int cstcofins)
        {
            this._cstCofins = cstcofins;
            return this.Build();
        }
        public Pce ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;
            return this.Build();
        }
        public Pce ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            this._aliquotaCofinsPercentual = aliquotacofinspercentual;
            return this.Build();
        }

        public Pce ComAliquotaCofinsReais(decimal aliquotacofinsReais)
        {
            this._aliquotaCofinsReais = aliquotacofinsReais;
            return this.Build();
        }

        public Pce ComValorCofins(decimal valorcofins)
        {
            this._valorCofins = valorcofins;
            return this.Build();
        }
        public Pce ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            this._naturezaReceitaCofins = naturezareceitacofins;
            return this.Build();
        }
        public Pce ComCstPis(int cstpis)
        {
            this._cstPis = cstpis;
            return this.Build();
        }
        public Pce ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;
            return this.Build();
        }
        public Pce ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            this._aliquotaPisPercentual = aliquotapispercentual;
            return this.Build();
        }

        public Pce ComAliquotaPisReais(decimal aliquotapisReais)
        {
            this._aliquotaPisReais = aliquotapisReais;
            return this.Build();
        }

        public Pce ComValorPis(decimal valorpis)
        {
            this._valorPis = valorpis;
            return this.Build();
        }
        public Pce ComNaturezaReceitaPis(int naturezareceitapis)
        {
            this._naturezaReceitaPis = naturezareceitapis;
            return this.Build();
        }
        public Pce ComCodigoContabil(string codigocontabil)
        {
            this.CodigoContabil = codigocontabil;
            return this.Build();
        }

        public Pce ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            // The regime is stored as-is. It is checked only when a PIS or COFINS getter runs.
            _regimeTributario = regimeTributario;

            return this.Build();
        }

        public Pce ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;
            // Unlike the other Com* methods, this returns the same instance rather than a Build
            // copy. The flag is still carried by any later Com* call, because Build copies it.
            return this;
        }

        public Pce ComRegimeAliquotasEspecificas(bool regimeAliquotasEspecificas)
        {
            // This flag switches both taxes at once: TipoCalculo, the rate columns and the value
            // columns of PIS and COFINS.
            _geraAliquotasEspecificas = regimeAliquotasEspecificas;

            return this.Build();
        }

    }
}
