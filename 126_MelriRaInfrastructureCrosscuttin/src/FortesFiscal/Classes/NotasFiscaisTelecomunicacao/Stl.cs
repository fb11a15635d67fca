/*
 * Builds one "STL" line for a service item. The line holds the service code, quantity, total,
 * discount, ICMS codes and base, operator CNPJ, terminal, class and a COFINS/PIS block. Raw tax
 * inputs live in private fields, and read-only properties turn them into strings at read time. A
 * column is left empty when the regime, the Simples Nacional flag or the credit CST says it does
 * not apply, so the Com calls may come in any order. Each Com call sets a value here and returns a
 * copy from Build; keep the last one.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisTelecomunicacao
{
    public class Stl: IRegistro
    {
        private RegimeTributacaoArquivoFortesFiscal _regimeTributario;
        private bool _simplesNacional;
        private int _cstb;
        private int _csosn;

        private int _cstCofins;
        private decimal _baseCalculoCofins;
        private int _cstPis;
        private decimal _baseCalculoPis;
        private int _cstCreditoCofinsPis;
        private decimal _baseCalculoCofinsPisNaoCumulativos;

        /// <summary>
        /// True only for LucroPresumido and LucroReal. Any other regime, including the enum's
        /// default when ComRegimeTributario is never called, empties the CST and base columns of
        /// both COFINS and PIS.
        /// </summary>
        private bool _geraPisCofins => _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroPresumido || _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroReal;

        private Stl() { }

        private Stl(RegimeTributacaoArquivoFortesFiscal regimeTributario, bool simplesNacional, int cstb, int csosn, 
            int cstCofins, decimal baseCalculoCofins, int cstPis, decimal baseCalculoPis, int cstCreditoCofinsPis, decimal baseCalculoCofinsPisNaoCumulativos, 
            string servico, decimal quantidade, decimal valorTotal, decimal desconto, 
            decimal baseCalculoIcms, string cnpjOperadora, string terminal, string classe, string naturezaCredito)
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
            CnpjOperadora = cnpjOperadora;
            Terminal = terminal;
            Classe = classe;
            NaturezaCredito = naturezaCredito;
        }

        public string Tipo => "STL";
        public string Servico { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public decimal Desconto { get; protected set; }
        /// <summary>
        /// With Simples Nacional this column is empty and Csosn is filled instead; the flag decides
        /// which of the two codes appears.
        /// </summary>
        public string Cstb => _simplesNacional ? string.Empty : _cstb.ToStringLeftZero(2);
        /// <summary>
        /// Maps _csosn when the flag is set and _cstb otherwise, so the code the flag does not
        /// select has no effect on this column either.
        /// </summary>
        public string TributacaoIcms => !_simplesNacional ? HelperTributacoes.ObterTributacaoIcms(_cstb) : HelperTributacoes.ObterTributacaoIcms(_csosn);
        public decimal BaseCalculoIcms { get; protected set; }
        public string CnpjOperadora { get; protected set; }
        public string Terminal { get; protected set; }
        public string Classe { get; protected set; }
        public string CstCofins => !_geraPisCofins ? string.Empty : _cstCofins.ToStringLeftZero(2);
        /// <summary>
        /// The base is turned into a string here so it can be empty when PIS/COFINS does not apply.
        /// ObterLinha then writes it with FormatarAlfanumerico and width 15 instead of
        /// FormatarNumerico.
        /// </summary>
        public string BaseCalculoCofins => !_geraPisCofins ? string.Empty : Formatos.DecimalToString(_baseCalculoCofins, 2);
        public string CstPis => !_geraPisCofins ? string.Empty : _cstPis.ToStringLeftZero(2);
        public string BaseCalculoPis => !_geraPisCofins ? string.Empty : Formatos.DecimalToString(_baseCalculoPis, 2);
        /// <summary>
        /// Gated by the credit CST itself: zero or negative empties this column and also
        /// BaseCalculoCofinsPisNaoCumulativos. For example, credit CST 0 with a base of 250.00
        /// passes empty text for both columns, while NaturezaCredito is still written as set.
        /// </summary>
        public string CstCreditoCofinsPis => _cstCreditoCofinsPis <= 0 ? string.Empty : _cstCreditoCofinsPis.ToStringLeftZero(2);
        public string NaturezaCredito { get; protected set; }
        public string BaseCalculoCofinsPisNaoCumulativos => _cstCreditoCofinsPis <= 0 ? string.Empty : Formatos.DecimalToString(_baseCalculoCofinsPisNaoCumulativos, 2);
        /// <summary>
        /// Filled only with Simples Nacional, the mirror of Cstb.
        /// </summary>
        public string Csosn => _simplesNacional ? _csosn.ToStringLeftZero(3) : string.Empty;

        /// <summary>
        /// Joins the tag and all columns in a fixed order; the layout is that order, so moving a
        /// term shifts every later column. Conditional columns arrive as empty strings and still
        /// pass through FormatarAlfanumerico with their width.
        /// </summary>
        public string ObterLinha()
        {
            var linha = Tipo
                + Formatos.FormatarAlfanumerico(Servico, 6)
                + Formatos.FormatarNumerico(Quantidade, 2)
                + Formatos.FormatarNumerico(ValorTotal, 2)
                + Formatos.FormatarNumerico(Desconto, 2)
                + Formatos.FormatarAlfanumerico(Cstb, 2)
                + Formatos.FormatarAlfanumerico(TributacaoIcms, 1)
                + Formatos.FormatarNumerico(BaseCalculoIcms, 2)
                + Formatos.FormatarAlfanumerico(CnpjOperadora, 14)
                + Formatos.FormatarAlfanumerico(Terminal, 10)
                + Formatos.FormatarAlfanumerico(Classe, 4)
                + Formatos.FormatarAlfanumerico(CstCofins, 2)
                + Formatos.FormatarAlfanumerico(BaseCalculoCofins, 15)
                + Formatos.FormatarAlfanumerico(CstPis, 2)
                + Formatos.FormatarAlfanumerico(BaseCalculoPis, 15)
                + Formatos.FormatarAlfanumerico(CstCreditoCofinsPis, 2)
                + Formatos.FormatarAlfanumerico(NaturezaCredito, 2)
                + Formatos.FormatarAlfanumerico(BaseCalculoCofinsPisNaoCumulativos, 15)
                + Formatos.FormatarAlfanumerico(Csosn, 3);
            return linha;
        }

        /// <summary>
        /// Copies the private switches and raw codes as well as the public properties. Leaving one
        /// out would reset it to its default in every copy returned by a Com method.
        /// </summary>
        protected Stl Build()
        {
            var objeto = new Stl(_regimeTributario, _simplesNacional, _cstb, _csosn, _cstCofins,
                _baseCalculoCofins,_cstPis, _baseCalculoPis, _cstCreditoCofinsPis, _baseCalculoCofinsPisNaoCumulativos,
                Servico, Quantidade, ValorTotal, Desconto, BaseCalculoIcms, CnpjOperadora, Terminal, Classe, NaturezaCredito);
            return objeto;
        }

        /// <summary>
        /// A fresh object has the Simples Nacional flag false, all codes and amounts zero and all
        /// strings null.
        /// </summary>
        public static Stl Criar()
        {
            var objeto = new Stl();
            return objeto;
        }

        public Stl ComServico(string servico)
        {
            Servico = servico;
            return Build();
        }

        public Stl ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Stl ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Stl ComDesconto(decimal desconto)
        {
            Desconto = desconto;
            return Build();
        }

        /// <summary>
        /// Only reaches the line while the Simples Nacional flag is false; otherwise both Cstb and
        /// TributacaoIcms ignore it.
        /// </summary>
        public Stl ComCstb(int cstb)
        {
            _cstb = cstb;
            return Build();
        }

        public Stl ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;
            return Build();
        }

        public Stl ComCnpjOperadora(string cnpjoperadora)
        {
            CnpjOperadora = cnpjoperadora;
            return Build();
        }

        public Stl ComTerminal(string terminal)
        {
            Terminal = terminal;
            return Build();
        }

        public Stl ComClasse(string classe)
        {
            Classe = classe;
            return Build();
        }

        public Stl ComCstCofins(int cstcofins)
        {
            _cstCofins = cstcofins;
            return Build();
        }

        public Stl ComBaseCalculoCofins(decimal basecalculocofins)
        {
            _baseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Stl ComCstPis(int cstpis)
        {
            _cstPis = cstpis;
            return Build();
        }

        public Stl ComBaseCalculoPis(decimal basecalculopis)
        {
            _baseCalculoPis = basecalculopis;
            return Build();
        }

        /// <summary>
        /// Zero or a negative value turns off both credit columns. The base set through
        /// ComBaseCalculoCofinsPisNaoCumulativos is then kept but not written.
        /// </summary>
        public Stl ComCstCreditoCofinsPis(int cstcreditocofinspis)
        {
            _cstCreditoCofinsPis = cstcreditocofinspis;
            return Build();
        }

        public Stl ComNaturezaCredito(string naturezacredito)
        {
            NaturezaCredito = naturezacredito;
            return Build();
        }

        public Stl ComBaseCalculoCofinsPisNaoCumulativos(decimal basecalculocofinspisnaocumulativos)
        {
            _baseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;
            return Build();
        }

        /// <summary>
        /// Only reaches the line while the Simples Nacional flag is true.
        /// </summary>
        public Stl ComCsosn(int csosn)
        {
            _csosn = csosn;
            return Build();
        }

        /// <summary>
        /// Switches between the CSTB and CSOSN columns and the code fed to TributacaoIcms; it can
        /// be called at any point in the chain.
        /// </summary>
        public Stl ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;
            return Build();
        }

        /// <summary>
        /// Decides, through _geraPisCofins, whether the COFINS and PIS CST and base columns are
        /// filled.
        /// </summary>
        public Stl ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return Build();
        }
    }
}
