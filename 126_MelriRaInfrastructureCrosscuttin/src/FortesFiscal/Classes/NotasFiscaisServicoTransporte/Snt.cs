/*
 * Builds the SNT line of a fixed-width fiscal export: a service entry with quantity, total, ICMS,
 * PIS/COFINS and INSS figures. Criar returns an empty instance that chained Com* calls fill; each
 * call stores its value in the receiving instance and then returns a new Snt copied from it by
 * Build. ObterLinha joins the properties after the literal type code, so the order of terms in
 * that expression is the line layout. Some properties are derived when read: the Simples Nacional
 * flag chooses CSOSN or CSTB output, the tax regime gates the PIS/COFINS fields, and the credit
 * CST gates the non-cumulative base.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    /// <summary>
    /// Both constructors are private, so an instance can only come from Criar or from a Com* method
    /// going through Build.
    /// </summary>
    public class Snt : IRegistro
    {
        /// <summary>
        /// Switches the ICMS coding. When true, Cstb yields null, Csosn yields a three-digit code
        /// and TributacaoIcms is looked up from _csosn. When false it is the reverse, and Csosn is
        /// empty.
        /// </summary>
        bool _simplesNacional;
        /// <summary>
        /// _cstb, _csosn and the PIS/COFINS values below are kept as raw numbers and only formatted
        /// when their string properties are read. They can therefore be set in any order before
        /// ObterLinha.
        /// </summary>
        int _cstb;
        int _csosn;
        /// <summary>
        /// Read only through _gerarPisCofins; it has no effect on the ICMS or INSS fields.
        /// </summary>
        RegimeTributacaoArquivoFortesFiscal _regimeTributario;
        int _cstPis;
        int _cstCofins;
        decimal _baseCalculoCofins;
        decimal _baseCalculoPis;
        /// <summary>
        /// Values of zero or below mean no credit. CstCreditoCofinsPis and
        /// BaseCalculoCofinsPisNaoCumulativos then both come out empty, whatever
        /// _baseCalculoCofinsPisNaoCumulativos holds.
        /// </summary>
        int _cstCreditoCofinsPis;
        decimal _baseCalculoCofinsPisNaoCumulativos;

        /// <summary>
        /// True only for the non-cumulative and mixed regimes. Any other regime blanks CstCofins,
        /// BaseCalculoCofins, CstPis and BaseCalculoPis, even when their values were set.
        /// </summary>
        bool _gerarPisCofins
        {
            get
            {
                return _regimeTributario == RegimeTributacaoArquivoFortesFiscal.RegimeNaoCumulativo || _regimeTributario == RegimeTributacaoArquivoFortesFiscal.RegimeMisto;
            }
        }

        /// <summary>
        /// Used only by Criar. Every field keeps its default (false, 0, null) until a Com* call
        /// sets it.
        /// </summary>
        private Snt()
        {
        }

        /// <summary>
        /// Called only from Build. Arguments are matched by position and many share the decimal
        /// type, so a swapped pair in Build would still compile and would move values between
        /// fields of the line.
        /// </summary>
        private Snt(bool simplesNacional, int cstb, int csosn, RegimeTributacaoArquivoFortesFiscal regimeTributario, int cstPis, int cstCofins, decimal baseCalculoCofins, decimal baseCalculoPis, int cstCreditoCofinsPis, decimal baseCalculoCofinsPisNaoCumulativos, string servico, decimal quantidade, decimal valorTotal, decimal baseCalculoIcms, string codigoContabil, Decimal baseCalculoInss, Decimal aliquotaInss, Decimal inssRetido, Decimal inssRetidoSubcontratados, Decimal inssServicoPrestadoSeguradoEspecial15Anos, Decimal aliquotaServicoPrestadoSeguradoEspecial15Anos, Decimal valorAdicionalServicoPrestadoSeguradoEspecial15Anos, Decimal inssServicoPrestadoSeguradoEspecial20Anos, Decimal aliquotaServicoPrestadoSeguradoEspecial20Anos, Decimal valorAdicionalServicoPrestadoSeguradoEspecial20Anos, Decimal inssServicoPrestadoSeguradoEspecial25Anos, Decimal aliquotaServicoPrestadoSeguradoEspecial25Anos, Decimal valorAdicionalServicoPrestadoSeguradoEspecial25Anos, Decimal valorPrincipalNaoRetidoProcessoAdministrativoJudicial, Decimal valorAdicionalNaoRetidoProcessoAdministrativoJudicial, string codigoAjusteFiscal)
        {
            _simplesNacional = simplesNacional;
            _cstb = cstb;
            _csosn = csosn;
            _regimeTributario = regimeTributario;
            _cstPis = cstPis;
            _cstCofins = cstCofins;
            _baseCalculoCofins = baseCalculoCofins;
            _baseCalculoPis = baseCalculoPis;
            _cstCreditoCofinsPis = cstCreditoCofinsPis;
            _baseCalculoCofinsPisNaoCumulativos = baseCalculoCofinsPisNaoCumulativos;
            Servico = servico;
            Quantidade = quantidade;
            ValorTotal = valorTotal;
            BaseCalculoIcms = baseCalculoIcms;
            CodigoContabil = codigoContabil;
            BaseCalculoInss = baseCalculoInss;
            AliquotaInss = aliquotaInss;
            InssRetido = inssRetido;
            InssRetidoSubcontratados = inssRetidoSubcontratados;
            InssServicoPrestadoSeguradoEspecial15Anos = inssServicoPrestadoSeguradoEspecial15Anos;
            AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaServicoPrestadoSeguradoEspecial15Anos;
            ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valorAdicionalServicoPrestadoSeguradoEspecial15Anos;
            InssServicoPrestadoSeguradoEspecial20Anos = inssServicoPrestadoSeguradoEspecial20Anos;
            AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaServicoPrestadoSeguradoEspecial20Anos;
            ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valorAdicionalServicoPrestadoSeguradoEspecial20Anos;
            InssServicoPrestadoSeguradoEspecial25Anos = inssServicoPrestadoSeguradoEspecial25Anos;
            AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaServicoPrestadoSeguradoEspecial25Anos;
            ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valorAdicionalServicoPrestadoSeguradoEspecial25Anos;
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorPrincipalNaoRetidoProcessoAdministrativoJudicial;
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valorAdicionalNaoRetidoProcessoAdministrativoJudicial;
            CodigoAjusteFiscal = codigoAjusteFiscal;
        }

        /// <summary>
        /// Literal record code that opens every line returned by ObterLinha.
        /// </summary>
        public string Tipo { get { return "SNT"; } }

        public string Servico { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        /// <summary>
        /// Two-digit CST from _cstb when Simples Nacional is off. Under Simples Nacional it returns
        /// null rather than an empty string, and Csosn carries the code instead.
        /// </summary>
        public string Cstb
        {
            get
            {
                if (_simplesNacional)
                {
                    return null;
                }
                return HelperInteger.ToStringLeftZero(_cstb, 2);
            }
        }

        /// <summary>
        /// One-character ICMS taxation code, looked up from whichever code is active: _csosn under
        /// Simples Nacional, otherwise _cstb. Setting only the inactive code changes nothing here.
        /// </summary>
        public string TributacaoIcms
        {
            get
            {
                if (_simplesNacional)
                {
                    return HelperTributacoes.ObterTributacaoIcms(_csosn);
                }
                return HelperTributacoes.ObterTributacaoIcms(_cstb);
            }
        }

        public decimal BaseCalculoIcms { get; protected set; }

        /// <summary>
        /// This and the next three PIS/COFINS properties share one rule. Each is empty unless
        /// _gerarPisCofins holds; otherwise it gives the CST as two digits or the base as text with
        /// two decimals.
        /// </summary>
        public string CstCofins
        {
            get
            {
                if (!_gerarPisCofins)
                {
                    return string.Empty;
                }
                return HelperInteger.ToStringLeftZero(_cstCofins, 2);
            }
        }

        /// <summary>
        /// Returned as text already formatted by Formatos.DecimalToString. ObterLinha therefore
        /// writes it with FormatarAlfanumerico and 15, not with FormatarNumerico.
        /// </summary>
        public string BaseCalculoCofins
        {
            get
            {
                if (!_gerarPisCofins)
                {
                    return string.Empty;
                }
                return Formatos.DecimalToString(_baseCalculoCofins, 2);
            }
        }

        public string CstPis
        {
            get
            {
                if (!_gerarPisCofins)
                {
                    return string.Empty;
                }
                return HelperInteger.ToStringLeftZero(_cstPis, 2);
            }
        }

        public string BaseCalculoPis
        {
            get
            {
                if (!_gerarPisCofins)
                {
                    return string.Empty;
                }
                return Formatos.DecimalToString(_baseCalculoPis, 2);
            }
        }

        /// <summary>
        /// UfColeta, MunicipioColeta, UfDestino, MunicipioDestino and NaturezaCredito always return
        /// empty and have no setter. ObterLinha still passes each one to FormatarAlfanumerico with
        /// its slot size.
        /// </summary>
        public string UfColeta
        {
            get
            {
                return string.Empty;
            }
        }

        public string MunicipioColeta
        {
            get
            {
                return string.Empty;
            }
        }

        public string UfDestino
        {
            get
            {
                return string.Empty;
            }
        }

        public string MunicipioDestino
        {
            get
            {
                return string.Empty;
            }
        }

        public string NaturezaCredito
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Two-digit credit CST when _cstCreditoCofinsPis is positive; for 0 or -1 it returns
        /// empty. Unlike CstCofins, it does not depend on the tax regime.
        /// </summary>
        public string CstCreditoCofinsPis
        {
            get
            {
                if (_cstCreditoCofinsPis <= 0)
                {
                    return string.Empty;
                }
                return HelperInteger.ToStringLeftZero(_cstCreditoCofinsPis, 2);
            }
        }

        /// <summary>
        /// Gated by the credit CST, not by its own value. A base of 500 with credit CST 0 is
        /// written empty. The same base with CST 50 is written through DecimalToString with two
        /// decimals.
        /// </summary>
        public string BaseCalculoCofinsPisNaoCumulativos
        {
            get
            {
                if (_cstCreditoCofinsPis <= 0)
                {
                    return string.Empty;
                }
                return Formatos.DecimalToString(_baseCalculoCofinsPisNaoCumulativos, 2);
            }
        }

        public string CodigoContabil { get; protected set; }

        /// <summary>
        /// Both natureza-receita fields are always empty and have no setter.
        /// </summary>
        public string NaturezaReceitaCofins
        {
            get
            {
                return string.Empty;
            }
        }

        public string NaturezaReceitaPis
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Three digits, unlike the two of Cstb; empty outside Simples Nacional.
        /// </summary>
        public string Csosn
        {
            get
            {
                if (!_simplesNacional)
                {
                    return string.Empty;
                }
                return HelperInteger.ToStringLeftZero(_csosn, 3);
            }
        }

        /// <summary>
        /// The INSS values from here down to ValorAdicionalNaoRetidoProcessoAdministrativoJudicial
        /// are stored as given and written with FormatarNumerico. None is checked or derived,
        /// except ValorAdicionalInss.
        /// </summary>
        public Decimal BaseCalculoInss { get; protected set; }

        public Decimal AliquotaInss { get; protected set; }

        public Decimal InssRetido { get; protected set; }

        public Decimal InssRetidoSubcontratados { get; protected set; }

        public Decimal InssServicoPrestadoSeguradoEspecial15Anos { get; protected set; }
        public Decimal AliquotaServicoPrestadoSeguradoEspecial15Anos { get; protected set; }
        public Decimal ValorAdicionalServicoPrestadoSeguradoEspecial15Anos { get; protected set; }

        public Decimal InssServicoPrestadoSeguradoEspecial20Anos { get; protected set; }
        public Decimal AliquotaServicoPrestadoSeguradoEspecial20Anos { get; protected set; }
        public Decimal ValorAdicionalServicoPrestadoSeguradoEspecial20Anos { get; protected set; }

        public Decimal InssServicoPrestadoSeguradoEspecial25Anos { get; protected set; }
        public Decimal AliquotaServicoPrestadoSeguradoEspecial25Anos { get; protected set; }
        public Decimal ValorAdicionalServicoPrestadoSeguradoEspecial25Anos { get; protected set; }
        /// <summary>
        /// Sum of the three additional amounts for 15, 20 and 25 years; for example, 10.00 + 0 +
        /// 5.50 gives 15.50. It has no field or setter, so it always matches those three, and
        /// ObterLinha writes it right after them.
        /// </summary>
        public Decimal ValorAdicionalInss
        {
            get
            {
                return ValorAdicionalServicoPrestadoSeguradoEspecial15Anos + ValorAdicionalServicoPrestadoSeguradoEspecial20Anos + ValorAdicionalServicoPrestadoSeguradoEspecial25Anos;
            }
        }

        public Decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        public Decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        public string CodigoAjusteFiscal { get; protected set; }

        /// <summary>
        /// Concatenates the type code and every field in layout order; inserting, removing or
        /// reordering a term shifts every field after it. Numeric properties go through
        /// FormatarNumerico. Text and the pre-formatted PIS/COFINS strings go through
        /// FormatarAlfanumerico with the slot size shown. Derived properties are evaluated here, so
        /// the Simples Nacional flag, regime and credit CST in effect at call time decide what is
        /// written.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarAlfanumerico(Servico, 6) +
                Formatos.FormatarNumerico(Quantidade, 2) +
                Formatos.FormatarNumerico(ValorTotal, 2) +
                Formatos.FormatarAlfanumerico(Cstb, 2) +
                Formatos.FormatarAlfanumerico(TributacaoIcms, 1) +
                Formatos.FormatarNumerico(BaseCalculoIcms, 2) +
                Formatos.FormatarAlfanumerico(CstCofins, 2) +
                Formatos.FormatarAlfanumerico(BaseCalculoCofins, 15) +
                Formatos.FormatarAlfanumerico(CstPis, 2) +
                Formatos.FormatarAlfanumerico(BaseCalculoPis, 15) +
                Formatos.FormatarAlfanumerico(UfColeta, 2) +
                Formatos.FormatarAlfanumerico(MunicipioColeta, 5) +
                Formatos.FormatarAlfanumerico(UfDestino, 2) +
                Formatos.FormatarAlfanumerico(MunicipioDestino, 5) +
                Formatos.FormatarAlfanumerico(NaturezaCredito, 2) +
                Formatos.FormatarAlfanumerico(CstCreditoCofinsPis, 2) +
                Formatos.FormatarAlfanumerico(BaseCalculoCofinsPisNaoCumulativos, 15) +
                Formatos.FormatarAlfanumerico(CodigoContabil, 15) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 3) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 3) +
                Formatos.FormatarAlfanumerico(Csosn, 3) +
                //INSS
                Formatos.FormatarNumerico(BaseCalculoInss, 2) +
                Formatos.FormatarNumerico(AliquotaInss, 2) +
                Formatos.FormatarNumerico(InssRetido, 2) +
                Formatos.FormatarNumerico(InssRetidoSubcontratados, 2) +
                Formatos.FormatarNumerico(InssServicoPrestadoSeguradoEspecial15Anos, 2) +
                Formatos.FormatarNumerico(AliquotaServicoPrestadoSeguradoEspecial15Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalServicoPrestadoSeguradoEspecial15Anos, 2) +
                Formatos.FormatarNumerico(InssServicoPrestadoSeguradoEspecial20Anos, 2) +
                Formatos.FormatarNumerico(AliquotaServicoPrestadoSeguradoEspecial20Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalServicoPrestadoSeguradoEspecial20Anos, 2) +
                Formatos.FormatarNumerico(InssServicoPrestadoSeguradoEspecial25Anos, 2) +
                Formatos.FormatarNumerico(AliquotaServicoPrestadoSeguradoEspecial25Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalServicoPrestadoSeguradoEspecial25Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalInss, 2) +
                Formatos.FormatarNumerico(ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 2) +
                Formatos.FormatarNumerico(ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2) +
                Formatos.FormatarAlfanumerico(CodigoAjusteFiscal, 8);
        }

        /// <summary>
        /// Entry point of the builder chain. Nothing is validated, so any field never set keeps its
        /// default in the final line.
        /// </summary>
        public static Snt Criar()
        {
            return new Snt();
        }

        /// <summary>
        /// Copies every field and property into a fresh instance through the full constructor. A
        /// new field must be added both to that constructor and here, or the next Com* call drops
        /// it from the returned copy.
        /// </summary>
        private Snt Build()
        {
            return new Snt(
                _simplesNacional,
                _cstb,
                _csosn,
                _regimeTributario,
                _cstPis,
                _cstCofins,
                _baseCalculoCofins,
                _baseCalculoPis,
                _cstCreditoCofinsPis,
                _baseCalculoCofinsPisNaoCumulativos,
                Servico,
                Quantidade,
                ValorTotal,
                BaseCalculoIcms,
                CodigoContabil,
                BaseCalculoInss,
                AliquotaInss,
                InssRetido,
                InssRetidoSubcontratados,
                InssServicoPrestadoSeguradoEspecial15Anos,
                AliquotaServicoPrestadoSeguradoEspecial15Anos,
                ValorAdicionalServicoPrestadoSeguradoEspecial15Anos,
                InssServicoPrestadoSeguradoEspecial20Anos,
                AliquotaServicoPrestadoSeguradoEspecial20Anos,
                ValorAdicionalServicoPrestadoSeguradoEspecial20Anos,
                InssServicoPrestadoSeguradoEspecial25Anos,
                AliquotaServicoPrestadoSeguradoEspecial25Anos,
                ValorAdicionalServicoPrestadoSeguradoEspecial25Anos,
                ValorPrincipalNaoRetidoProcessoAdministrativoJudicial,
                ValorAdicionalNaoRetidoProcessoAdministrativoJudicial,
                CodigoAjusteFiscal);
        }

        /// <summary>
        /// Every Com* method follows this pattern: it assigns to this instance, then returns a
        /// copy. Copies returned earlier keep their values, but the instance the call was made on
        /// also holds the new value.
        /// </summary>
        public Snt ComServico(string servico)
        {
            Servico = servico;
            return Build();
        }

        public Snt ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Snt ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        /// <summary>
        /// Reaches the line only when Simples Nacional is off. Otherwise Cstb is null and
        /// TributacaoIcms reads _csosn.
        /// </summary>
        public Snt ComCstb(int cstb)
        {
            _cstb = cstb;
            return Build();
        }

        public Snt ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;
            return Build();
        }

        /// <summary>
        /// Shows in the line only when ComRegimeTributario has set the non-cumulative or mixed
        /// regime; the two calls may come in either order.
        /// </summary>
        public Snt ComCstCofins(int cstcofins)
        {
            _cstCofins = cstcofins;
            return Build();
        }

        public Snt ComBaseCalculoCofins(decimal basecalculocofins)
        {
            _baseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Snt ComCstPis(int cstpis)
        {
            _cstPis = cstpis;
            return Build();
        }

        public Snt ComBaseCalculoPis(decimal basecalculopis)
        {
            _baseCalculoPis = basecalculopis;
            return Build();
        }

        /// <summary>
        /// A positive value also enables BaseCalculoCofinsPisNaoCumulativos; 0 or below blanks both
        /// fields.
        /// </summary>
        public Snt ComCstCreditoCofinsPis(int cstcreditocofinspis)
        {
            _cstCreditoCofinsPis = cstcreditocofinspis;
            return Build();
        }

        public Snt ComBaseCalculoCofinsPisNaoCumulativos(decimal basecalculocofinspisnaocumulativos)
        {
            _baseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;
            return Build();
        }

        public Snt ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        /// <summary>
        /// Used only if ComSimplesNacional(true) is in effect when ObterLinha runs.
        /// </summary>
        public Snt ComCsosn(int csosn)
        {
            _csosn = csosn;
            return Build();
        }

        public Snt ComBaseCalculoInss(Decimal basecalculoinss)
        {
            BaseCalculoInss = basecalculoinss;
            return Build();
        }

        public Snt ComAliquotaInss(Decimal aliquotainss)
        {
            AliquotaInss = aliquotainss;
            return Build();
        }

        public Snt ComInssRetido(Decimal inssretido)
        {
            InssRetido = inssretido;
            return Build();
        }

        public Snt ComInssRetidoSubcontratados(Decimal inssretidosubcontratados)
        {
            InssRetidoSubcontratados = inssretidosubcontratados;
            return Build();
        }

        public Snt ComInssServicoPrestadoSeguradoEspecial15Anos(Decimal inssservicoprestadoseguradoespecial15anos)
        {
            InssServicoPrestadoSeguradoEspecial15Anos = inssservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Snt ComAliquotaServicoPrestadoSeguradoEspecial15Anos(Decimal aliquotaservicoprestadoseguradoespecial15anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaservicoprestadoseguradoespecial15anos;
            return Build();
        }

        /// <summary>
        /// This setter and the matching 20 and 25 year setters also change ValorAdicionalInss,
        /// which is summed from them.
        /// </summary>
        public Snt ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(Decimal valoradicionalservicoprestadoseguradoespecial15anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valoradicionalservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Snt ComInssServicoPrestadoSeguradoEspecial20Anos(Decimal inssservicoprestadoseguradoespecial20anos)
        {
            InssServicoPrestadoSeguradoEspecial20Anos = inssservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Snt ComAliquotaServicoPrestadoSeguradoEspecial20Anos(Decimal aliquotaservicoprestadoseguradoespecial20anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Snt ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(Decimal valoradicionalservicoprestadoseguradoespecial20anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valoradicionalservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Snt ComInssServicoPrestadoSeguradoEspecial25Anos(Decimal inssservicoprestadoseguradoespecial25anos)
        {
            InssServicoPrestadoSeguradoEspecial25Anos = inssservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Snt ComAliquotaServicoPrestadoSeguradoEspecial25Anos(Decimal aliquotaservicoprestadoseguradoespecial25anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Snt ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(Decimal valoradicionalservicoprestadoseguradoespecial25anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valoradicionalservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Snt ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(Decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        public Snt ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(Decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        /// <summary>
        /// Written last on the line, with slot size 8.
        /// </summary>
        public Snt ComCodigoAjusteFiscal(string codigoajustefiscal)
        {
            CodigoAjusteFiscal = codigoajustefiscal;
            return Build();
        }

        /// <summary>
        /// Flips which ICMS code fields are filled. The stored _cstb and _csosn are both kept, so
        /// switching back restores the other output.
        /// </summary>
        public Snt ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;
            return Build();
        }

        /// <summary>
        /// Decides whether the four PIS/COFINS fields are written or left empty.
        /// </summary>
        public Snt ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return Build();
        }
    }
}
