/*
 * Produces the "SNC" record line for a service item, where several fields are filled or left blank
 * depending on the tax regime and the Simples Nacional flag. Raw codes and bases sit in private
 * fields and become text only in the read properties, so a value set through a Com method can
 * still come out empty. With _simplesNacional true the line carries the CSOSN and leaves the CSTB
 * blank, and with it false the reverse. The PIS/COFINS CST and base fields are filled only for
 * LucroPresumido or Real. The credit CST and the non-cumulative base appear only when the credit
 * CST is positive. Objects come from Criar and are filled through chained Com calls, each of which
 * returns a new copy from Build.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    public class Snc : IRegistro
    {
        /// <summary>
        /// Until ComRegimeTributario is called this holds the enum's default value, and that value
        /// decides _geraPisCofins like any other.
        /// </summary>
        private RegimeTributacaoArquivoFortesFiscal _regimeTributario;

        /// <summary>
        /// Selects between the CSTB path and the CSOSN path in Cstb, Csosn and TributacaoIcms; it
        /// starts false, so a fresh object uses the CSTB path.
        /// </summary>
        private bool _simplesNacional = false;

        private int _cstb = 0;

        private int _csosn = 0;

        private int _cstCofins = 0;

        private decimal _baseCalculoCofins = 0m;

        private int _cstPis = 0;

        private decimal _baseCalculoPis = 0m;

        /// <summary>
        /// Zero or below means no credit, and then both CstCreditoCofinsPis and
        /// BaseCalculoCofinsPisNaoCumulativos read as empty strings.
        /// </summary>
        private int _cstCreditoCofinsPis = 0;

        private decimal _baseCalculoCofinsPisNaoCumulativos = 0m;

        /// <summary>
        /// True only for LucroPresumido and Real. For example, with any other regime, CstCofins,
        /// BaseCalculoCofins, CstPis and BaseCalculoPis all return string.Empty even after their
        /// setters were called.
        /// </summary>
        private bool _geraPisCofins => (_regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroPresumido ||
                                        _regimeTributario == RegimeTributacaoArquivoFortesFiscal.Real);

        private Snc()
        {

        }

        /// <summary>
        /// The parameter order must match the argument list in Build. Many neighbouring parameters
        /// share the int or decimal type, so a swap would compile and silently move values between
        /// fields.
        /// </summary>
        private Snc(RegimeTributacaoArquivoFortesFiscal regimeTributario, bool simplesNacional, int cstb, int csosn, int cstCofins, decimal baseCalculoCofins, int cstPis, decimal baseCalculoPis, int cstCreditoCofinsPis, decimal baseCalculoCofinsPisNaoCumulativos, string servico, decimal quantidade, decimal valorTotal, decimal desconto, decimal baseCalculoIcms, string cnpjCpfOperador, string terminal, string classe, string naturezaCredito)
        {
            _regimeTributario = regimeTributario;
            _simplesNacional = simplesNacional;
            _cstb = cstb;
            _csosn = csosn;
            _cstCofins = cstCofins;
            _baseCalculoCofins = baseCalculoCofins;
            _cstPis = cstPis;
            _baseCalculoPis = baseCalculoPis;
            _cstCreditoCofinsPis = cstCreditoCofinsPis;
            _baseCalculoCofinsPisNaoCumulativos = baseCalculoCofinsPisNaoCumulativos;
            Servico = servico;
            Quantidade = quantidade;
            ValorTotal = valorTotal;
            Desconto = desconto;
            BaseCalculoIcms = baseCalculoIcms;
            CnpjCpfOperadora = cnpjCpfOperador;
            Terminal = terminal;
            Classe = classe;
            NaturezaCredito = naturezaCredito;
        }

        public string Tipo
        {
            get
            {
                return "SNC";
            }
        }

        public string Servico { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public decimal Desconto { get; protected set; }

        /// <summary>
        /// Blank under Simples Nacional, so the two-character slot in the line is empty. Otherwise
        /// _cstb goes to ToStringLeftZero with length 2.
        /// </summary>
        public string Cstb
        {
            get
            {
                if (_simplesNacional)
                    return string.Empty;

                return HelperInteger.ToStringLeftZero(_cstb, 2);
            }
        }

        /// <summary>
        /// The same helper serves both cases, fed _cstb outside Simples Nacional and _csosn inside
        /// it; ObterLinha writes its result into a one-character slot.
        /// </summary>
        public string TributacaoIcms
        {
            get
            {
                if (!_simplesNacional)
                    return HelperTributacoes.ObterTributacaoIcms(_cstb);

                return HelperTributacoes.ObterTributacaoIcms(_csosn);
            }
        }

        public decimal BaseCalculoIcms { get; protected set; }

        public string CnpjCpfOperadora { get; protected set; }

        public string Terminal { get; protected set; }

        public string CstCofins
        {
            get
            {
                if (!_geraPisCofins)
                    return string.Empty;

                return HelperInteger.ToStringLeftZero(_cstCofins, 2);
            }
        }

        /// <summary>
        /// Turned into text here with two decimals through DecimalToString so that ObterLinha can
        /// write it as an alphanumeric field, which allows a blank. BaseCalculoIcms, by contrast,
        /// goes through FormatarNumerico and always has a value.
        /// </summary>
        public string BaseCalculoCofins
        {
            get
            {
                if (!_geraPisCofins)
                    return string.Empty;

                return Formatos.DecimalToString(_baseCalculoCofins, 2);
            }
        }

        public string CstPis
        {
            get
            {
                if (!_geraPisCofins)
                    return string.Empty;

                return HelperInteger.ToStringLeftZero(_cstPis, 2);
            }
        }

        public string BaseCalculoPis
        {
            get
            {
                if (!_geraPisCofins)
                    return string.Empty;

                return Formatos.DecimalToString(_baseCalculoPis, 2);
            }
        }

        public string Classe { get; protected set; }

        /// <summary>
        /// Mirror of Cstb: empty outside Simples Nacional, otherwise _csosn with length 3 for the
        /// three-character slot.
        /// </summary>
        public string Csosn
        {
            get
            {
                if (!_simplesNacional)
                    return string.Empty;

                return HelperInteger.ToStringLeftZero(_csosn, 3);
            }
        }

        public string NaturezaCredito { get; protected set; }

        /// <summary>
        /// For example, _cstCreditoCofinsPis = 0 gives "", while 50 gives ToStringLeftZero(50, 2).
        /// </summary>
        public string CstCreditoCofinsPis
        {
            get
            {
                if (_cstCreditoCofinsPis <= 0)
                    return string.Empty;

                return HelperInteger.ToStringLeftZero(_cstCreditoCofinsPis, 2);
            }
        }

        public string BaseCalculoCofinsPisNaoCumulativos
        {
            get
            {
                if (_cstCreditoCofinsPis <= 0)
                    return string.Empty;

                return Formatos.DecimalToString(_baseCalculoCofinsPisNaoCumulativos, 2);
            }
        }

        /// <summary>
        /// Fields that may be blank are passed as prepared strings to FormatarAlfanumerico, while
        /// plain amounts go through FormatarNumerico. The order of the terms fixes every field's
        /// position.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(Servico, 6) +
                   Formatos.FormatarNumerico(Quantidade, 2) +
                   Formatos.FormatarNumerico(ValorTotal, 2) +
                   Formatos.FormatarNumerico(Desconto, 2) +
                   Formatos.FormatarAlfanumerico(Cstb, 2) +
                   Formatos.FormatarAlfanumerico(TributacaoIcms, 1) +
                   Formatos.FormatarNumerico(BaseCalculoIcms, 2) +
                   Formatos.FormatarAlfanumerico(CnpjCpfOperadora, 14) +
                   Formatos.FormatarAlfanumerico(Terminal, 10) +
                   Formatos.FormatarAlfanumerico(CstCofins, 2) +
                   Formatos.FormatarAlfanumerico(BaseCalculoCofins, 15) +
                   Formatos.FormatarAlfanumerico(CstPis, 2) +
                   Formatos.FormatarAlfanumerico(BaseCalculoPis, 15) +
                   Formatos.FormatarAlfanumerico(Classe, 4) +
                   Formatos.FormatarAlfanumerico(Csosn, 3) +
                   Formatos.FormatarAlfanumerico(NaturezaCredito, 2) +
                   Formatos.FormatarAlfanumerico(CstCreditoCofinsPis, 2) +
                   Formatos.FormatarAlfanumerico(BaseCalculoCofinsPisNaoCumulativos, 15);
        }

        #region Metodos Set

        /// <summary>
        /// Both constructors are private, so every Snc starts here with zero codes, zero bases,
        /// Simples Nacional off and the default regime.
        /// </summary>
        public static Snc Criar()
        {
            return new Snc();
        }

        /// <summary>
        /// Private here, unlike the protected Build in the other records; only the Com methods call
        /// it.
        /// </summary>
        private Snc Build()
        {
            return new Snc(_regimeTributario, _simplesNacional, _cstb, _csosn, _cstCofins, _baseCalculoCofins, _cstPis, _baseCalculoPis, _cstCreditoCofinsPis, _baseCalculoCofinsPisNaoCumulativos, Servico, Quantidade, ValorTotal, Desconto, BaseCalculoIcms, CnpjCpfOperadora, Terminal, Classe, NaturezaCredito);
        }

        /// <summary>
        /// Order of calls does not matter: the regime is applied only when the PIS/COFINS
        /// properties are read, so it can be set before or after their values.
        /// </summary>
        public Snc ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return Build();
        }

        public Snc ComServico(string servico)
        {
            Servico = servico;
            return Build();
        }

        public Snc ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Snc ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Snc ComDesconto(decimal desconto)
        {
            Desconto = desconto;
            return Build();
        }

        public Snc ComCstb(int cstb)
        {
            _cstb = cstb;
            return Build();
        }

        public Snc ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;
            return Build();
        }

        public Snc ComCnpjCpfOperadora(string cnpjcpfoperadora)
        {
            CnpjCpfOperadora = cnpjcpfoperadora;
            return Build();
        }

        public Snc ComTerminal(string terminal)
        {
            Terminal = terminal;
            return Build();
        }

        public Snc ComCstCofins(int cstcofins)
        {
            _cstCofins = cstcofins;
            return Build();
        }

        public Snc ComBaseCalculoCofins(decimal basecalculocofins)
        {
            _baseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Snc ComCstPis(int cstpis)
        {
            _cstPis = cstpis;
            return Build();
        }

        public Snc ComBaseCalculoPis(decimal basecalculopis)
        {
            _baseCalculoPis = basecalculopis;
            return Build();
        }

        public Snc ComClasse(string classe)
        {
            Classe = classe;
            return Build();
        }

        public Snc ComCsosn(int csosn)
        {
            _csosn = csosn;
            return Build();
        }

        public Snc ComNaturezaCredito(string naturezacredito)
        {
            NaturezaCredito = naturezacredito;
            return Build();
        }

        public Snc ComCstCreditoCofinsPis(int cstcreditocofinspis)
        {
            _cstCreditoCofinsPis = cstcreditocofinspis;
            return Build();
        }

        public Snc ComBaseCalculoCofinsPisNaoCumulativos(decimal basecalculocofinspisnaocumulativos)
        {
            _baseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;
            return Build();
        }

        /// <summary>
        /// Like the regime, this flag is read only when the line is produced, so it can be set at
        /// any point in the chain.
        /// </summary>
        public Snc ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;
            return Build();
        }

        #endregion Metodos Set
    }
}
