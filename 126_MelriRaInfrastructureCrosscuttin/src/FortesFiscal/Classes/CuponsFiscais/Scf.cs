/*
 * Builds one SCF record of the Fortes Fiscal accounting file and renders it as a single text line
 * through ObterLinha. Callers start from Criar and chain Com* methods. Each Com* method stores its
 * value on the current instance, then returns a fresh copy made by Build. Several output fields
 * are computed only when they are read: the ISS taxation code comes from HelperTributacoes, the
 * six PIS/COFINS fields are blanked unless _geraPisCofins holds, and the service code depends on a
 * municipality lookup. Because those values are derived at read time, the order of the Com* calls
 * does not change the resulting line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    public class Scf : IRegistro
    {
        /// <summary>
        /// IBGE code of the company's municipality; Tributacao reads it, and CodigoServico uses it
        /// to look up the municipality's state.
        /// </summary>
        private int _municipioEmpresa;
        private NaturezaTributacaoIss _naturezaTributacaoIss;
        private TipoTributacaoIss _tipoTributacaoIss;
        private RegimeTributacaoArquivoFortesFiscal _regimeTributario;
        private int _cstCofins;
        private int _cstPis;
        private int _naturezaReceitaPis;
        private int _naturezaReceitaCofins;
        private decimal _baseCalculoCofins;
        /// <summary>
        /// When true, _geraPisCofins becomes false and every PIS/COFINS output of the line is
        /// written as an empty string.
        /// </summary>
        private bool _cancelado;
        private decimal _baseCalculoPis;
        private string _codigoServico;

        /// <summary>
        /// True only when the record is not cancelled and the regime is CumulativoSimples or
        /// NaoCumulativo. For example, NaoCumulativo with _cancelado false gives true, so the CST,
        /// base and nature fields are filled. NaoCumulativo with _cancelado true, or any other
        /// regime, gives false and blanks all six of them.
        /// </summary>
        private bool _geraPisCofins => (!_cancelado && (_regimeTributario == RegimeTributacaoArquivoFortesFiscal.CumulativoSimples || _regimeTributario == RegimeTributacaoArquivoFortesFiscal.NaoCumulativo));

        /// <summary>
        /// Reachable only through Criar. Every field keeps its default (numbers 0, strings null,
        /// _cancelado false) until a Com* call sets it.
        /// </summary>
        private Scf()
        {

        }

        /// <summary>
        /// Called only by Build. Many neighbouring parameters share a type (int, decimal, string),
        /// so an argument in the wrong position in Build still compiles and silently moves a value
        /// into another field.
        /// </summary>
        private Scf(
            int municipioEmpresa,
            NaturezaTributacaoIss naturezaTributacaoIss,
            TipoTributacaoIss tipoTributacaoIss,
            RegimeTributacaoArquivoFortesFiscal regimeTributario,
            int cstCofins,
            int cstPis,
            int naturezaReceitaPis,
            int naturezaReceitaCofins,
            decimal subtotal,
            string atividade,
            decimal servicos,
            decimal aliquota,
            string uf,
            string municipio,
            string naturezaServicos,
            decimal baseCalculoCofins,
            decimal baseCalculoPis,
            decimal reducaoIss,
            string codigoServico,
            string codigoContabil,
            bool cancelado)
        {
            _municipioEmpresa = municipioEmpresa;
            _naturezaTributacaoIss = naturezaTributacaoIss;
            _tipoTributacaoIss = tipoTributacaoIss;
            _regimeTributario = regimeTributario;
            _cstCofins = cstCofins;
            _cstPis = cstPis;
            _naturezaReceitaPis = naturezaReceitaPis;
            _naturezaReceitaCofins = naturezaReceitaCofins;
            Subtotal = subtotal;
            Atividade = atividade;
            Servicos = servicos;
            Aliquota = aliquota;
            Uf = uf;
            Municipio = municipio;
            NaturezaServicos = naturezaServicos;
            _baseCalculoCofins = baseCalculoCofins;
            _baseCalculoPis = baseCalculoPis;
            _cancelado = cancelado;
            ReducaoIss = reducaoIss;
            _codigoServico = codigoServico;
            CodigoContabil = codigoContabil;
        }

        /// <summary>
        /// Record type prefix; it is always the first text of the line built by ObterLinha.
        /// </summary>
        public string Tipo => "SCF";

        public decimal Subtotal { get; protected set; }

        public string Atividade { get; protected set; }

        /// <summary>
        /// Recomputed on every read from the two ISS enums and the company municipality, so it
        /// reflects the values set before ObterLinha runs.
        /// </summary>
        public string Tributacao => HelperTributacoes.ObterTributacaoIss(_tipoTributacaoIss, _naturezaTributacaoIss, _municipioEmpresa);

        public decimal Servicos { get; protected set; }

        public decimal Aliquota { get; protected set; }

        public string Uf { get; protected set; }

        public string Municipio { get; protected set; }

        public string NaturezaServicos { get; protected set; }

        /// <summary>
        /// Empty when _geraPisCofins is false; otherwise _cstCofins is formatted by
        /// ToStringLeftZero with 2.
        /// </summary>
        public string CstCofins
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return _cstCofins.ToStringLeftZero(2);
            }
        }

        /// <summary>
        /// Follows the same rule as CstCofins: empty unless _geraPisCofins holds, otherwise the
        /// stored base goes through DecimalToString with 2.
        /// </summary>
        public string BaseCalculoCofins
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return _baseCalculoCofins.DecimalToString(2);
            }
        }

        /// <summary>
        /// PIS counterpart of CstCofins, gated by the same _geraPisCofins flag.
        /// </summary>
        public string CstPis
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return _cstPis.ToStringLeftZero(2);
            }
        }

        /// <summary>
        /// PIS counterpart of BaseCalculoCofins; it is blanked under the same conditions.
        /// </summary>
        public string BaseCalculoPis
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return _baseCalculoPis.DecimalToString(2);
            }
        }

        /// <summary>
        /// The code comes from both the revenue nature and the COFINS CST, so changing _cstCofins
        /// alone also changes this output.
        /// </summary>
        public string NaturezaReceitaCofins
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins);
            }
        }

        /// <summary>
        /// Pairs _naturezaReceitaPis with _cstPis and is blanked by the same flag as the other
        /// PIS/COFINS fields.
        /// </summary>
        public string NaturezaReceitaPis
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }
                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis);
            }
        }

        public decimal ReducaoIss { get; protected set; }

        /// <summary>
        /// Looks up the company municipality by IBGE code on every read. The stored code is
        /// returned only when that municipality's UF abbreviation is "PE"; for any other state, the
        /// result is null and is passed to FormatarAlfanumerico. Calling ComCodigoServico therefore
        /// has no visible effect unless ComMunicipioEmpresa points to a municipality in that state.
        /// </summary>
        public string CodigoServico
        {
            get
            {
                var municipioEmpresa = MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(_municipioEmpresa);

                if (municipioEmpresa.Uf.Sigla != "PE")
                {
                    return null;
                }

                return _codigoServico;
            }
        }

        public string CodigoContabil { get; protected set; }

        /// <summary>
        /// Concatenates the type prefix and every field in a fixed order. That order, together with
        /// the numbers passed to each formatter, defines the layout, so moving one term shifts
        /// every later field. Reading Tributacao, the PIS/COFINS properties and CodigoServico here
        /// triggers their computations, including the municipality lookup.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo + Formatos.FormatarNumerico(Subtotal, 2) +
                   Formatos.FormatarAlfanumerico(Atividade, 9) + Formatos.FormatarAlfanumerico(Tributacao, 2) +
                   Formatos.FormatarNumerico(Servicos, 2) + Formatos.FormatarNumerico(Aliquota, 2) +
                   Formatos.FormatarAlfanumerico(Uf, 2) + Formatos.FormatarAlfanumerico(Municipio, 5) +
                   Formatos.FormatarAlfanumerico(NaturezaServicos, 30) +
                   Formatos.FormatarAlfanumerico(CstCofins, 2) + Formatos.FormatarAlfanumerico(BaseCalculoCofins, 15) +
                   Formatos.FormatarAlfanumerico(CstPis, 2) + Formatos.FormatarAlfanumerico(BaseCalculoPis, 15) +
                   Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 3) + Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 3) + Formatos.FormatarNumerico(ReducaoIss, 2) +
                   Formatos.FormatarAlfanumerico(CodigoServico, 6) + Formatos.FormatarAlfanumerico(CodigoContabil, 15);
        }

        /// <summary>
        /// Copies every field, the private ones included, into a new instance through the private
        /// constructor. A field added to the class must also be added here and to the constructor,
        /// or the next Com* call drops it.
        /// </summary>
        protected Scf Build()
        {
            return new Scf(_municipioEmpresa, _naturezaTributacaoIss, _tipoTributacaoIss, _regimeTributario, _cstCofins, _cstPis,
                _naturezaReceitaPis, _naturezaReceitaCofins, Subtotal, Atividade, Servicos, Aliquota, Uf, Municipio, NaturezaServicos, _baseCalculoCofins, _baseCalculoPis, ReducaoIss, _codigoServico, CodigoContabil, _cancelado);
        }

        /// <summary>
        /// Entry point of the chain; returns an instance with all defaults.
        /// </summary>
        public static Scf Criar()
        {
            return new Scf();
        }

        /// <summary>
        /// Like every Com* method, it assigns the value on this instance and then returns a copy.
        /// The instance it was called on keeps the change as well.
        /// </summary>
        public Scf ComTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            _tipoTributacaoIss = tipoTributacaoIss;
            return Build();
        }

        public Scf ComNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            _naturezaTributacaoIss = naturezaTributacaoIss;
            return Build();
        }

        /// <summary>
        /// Feeds both Tributacao and the state check in CodigoServico.
        /// </summary>
        public Scf ComMunicipioEmpresa(int municipioEmpresa)
        {
            _municipioEmpresa = municipioEmpresa;
            return Build();
        }

        /// <summary>
        /// Together with _cancelado, decides whether the PIS/COFINS fields are written or left
        /// empty.
        /// </summary>
        public Scf ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return Build();
        }

        public Scf ComSubtotal(decimal subtotal)
        {
            Subtotal = subtotal;
            return Build();
        }

        public Scf ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        public Scf ComServicos(decimal servicos)
        {
            Servicos = servicos;
            return Build();
        }

        public Scf ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Scf ComUf(string uf)
        {
            Uf = uf;
            return Build();
        }

        /// <summary>
        /// The local variable named Municipio shadows the property, which is why the assignment
        /// uses this.Municipio. The number is turned into its decimal text and passed through
        /// CopiarTexto(2, 5, true) before it is stored; ObterLinha writes it in a field of width 5.
        /// </summary>
        public Scf ComMunicipio(int municipio)
        {
            var Municipio = municipio.ToString().CopiarTexto(2, 5, true);
            this.Municipio = Municipio;
            return Build();
        }

        public Scf ComNaturezaServicos(string naturezaservicos)
        {
            NaturezaServicos = naturezaservicos;
            return Build();
        }

        public Scf ComCstCofins(int cstcofins)
        {
            _cstCofins = cstcofins;
            return Build();
        }

        public Scf ComBaseCalculoCofins(decimal basecalculocofins)
        {
            _baseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Scf ComCstPis(int cstpis)
        {
            _cstPis = cstpis;
            return Build();
        }

        public Scf ComBaseCalculoPis(decimal basecalculopis)
        {
            _baseCalculoPis = basecalculopis;
            return Build();
        }

        public Scf ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            _naturezaReceitaCofins = naturezareceitacofins;
            return Build();
        }

        public Scf ComNaturezaReceitaPis(int naturezareceitapis)
        {
            _naturezaReceitaPis = naturezareceitapis;
            return Build();
        }

        public Scf ComReducaoIss(decimal reducaoiss)
        {
            ReducaoIss = reducaoiss;
            return Build();
        }

        public Scf ComCodigoServico(string codigoservico)
        {
            _codigoServico = codigoservico;
            return Build();
        }

        public Scf ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        /// <summary>
        /// Setting true blanks only the PIS/COFINS outputs; all other fields are still written to
        /// the line.
        /// </summary>
        public Scf ComCancelado(bool cancelado)
        {
            _cancelado = cancelado;
            return Build();
        }
    }
}
