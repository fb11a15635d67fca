/*
 * Holds one detail line of a service invoice and serializes it as key=value command lines. The
 * line carries quantity, unit and total values, a discount, and bases, percentages and withheld
 * amounts for ISS, INSS, IR, COFINS, CSLL, PIS and the St fields. Callers start from Criar and
 * chain Com… setters, each storing one value and returning the same instance. Obter then reflects
 * over all public properties and writes them between INCLUIRDET and SALVARDET. Three text inputs
 * pass through HelperString.CopiarTexto and the quantity through
 * HelperDecimal.TruncarDuasCasasDecimais before storage. Every decimal is exposed with the "0.00"
 * invariant format.
 */
using System.Collections.Generic;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class ItemInfIsc
    {
        /// <summary>
        /// Each decimal field is read only by its matching "0.00" string property, so it reaches
        /// the output only through Obter.
        /// </summary>
        private decimal _quantidade;

        private decimal _valorUnitario;

        private decimal _valorTotal;

        private decimal _valorDesconto;

        private decimal _valorBaseCalculoIss;

        private decimal _aliquotaIss;

        private decimal _valorIss;

        /// <summary>
        /// Each tax has a base, a percentage and a value field, and the class never derives one
        /// from another; each is written as passed. For example, a base of 1000.00 with 11.00
        /// percent still writes vRetINSS=0.00 unless ComValorRetencaoInss is called.
        /// </summary>
        private decimal _valorBaseCalculoInss;

        private decimal _percentualRetencaoInss;

        private decimal _valorRetencaoInss;

        private decimal _valorReducao;

        private decimal _valorBaseCalculoRetencaoIr;

        private decimal _percentualRetencaoIr;

        private decimal _valorRetencaoIr;

        private decimal _valorBaseCalculoCofins;

        private decimal _percentualRetencaoCofins;

        private decimal _valorRetencaoCofins;

        private decimal _valorBaseCalculoCsll;

        private decimal _percentualRetencaoCsll;

        private decimal _valorRetencaoCsll;

        private decimal _valorBaseCalculoPis;

        private decimal _percentualRetencaoPis;

        private decimal _valorRetencaoPis;

        private decimal _valorReducaoBaseCalculoRetidoSt;

        private decimal _valorBaseCalculoRetidoSt;

        private decimal _percentualIssRetidoSt;

        private decimal _valorIssRetidoSt;

        #region Construtor

        /// <summary>
        /// The private constructor means instances come only from Criar. Every decimal starts at
        /// zero, every string at null and cLCServ at 0.
        /// </summary>
        private ItemInfIsc() { }

        #endregion

        #region Métodos Estáticos

        public static ItemInfIsc Criar()
        {
            return new ItemInfIsc();
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Stored as given, with no helper applied, so a null number leaves "nItem=" in the output.
        /// </summary>
        public ItemInfIsc ComNumeroItem(string numeroItem)
        {
            nItem = numeroItem;

            return this;
        }

        public ItemInfIsc ComCodigoTributacaoMunicipio(string codigotributacaomunicipio)
        {
            // The text goes through HelperString.CopiarTexto with 60. xServ uses 256 and uTrib
            // uses 2, so these are the only three string inputs not stored exactly as given.
            cServ = HelperString.CopiarTexto(codigotributacaomunicipio, 60);

            return this;
        }

        /// <summary>
        /// Takes an int, so cLCServ prints as plain digits and is written as 0 when this setter is
        /// never called.
        /// </summary>
        public ItemInfIsc ComCodigoItemListaServico(int codigoitemlistaservico)
        {
            cLCServ = codigoitemlistaservico;

            return this;
        }

        public ItemInfIsc ComDescricaoServico(string descricaoServico)
        {
            xServ = HelperString.CopiarTexto(descricaoServico, 256);

            return this;
        }

        public ItemInfIsc ComCodigoMunicipioPrestacao(string codigoMunicipioPrestacao)
        {
            // Stored verbatim under the key localTributacao, with no helper applied.
            localTributacao = codigoMunicipioPrestacao;

            return this;
        }

        public ItemInfIsc ComPrestacaoServicoExterior(bool prestacaoServicoExterior)
        {
            // The flag maps to a code: true gives "2" and false gives "1". If the setter is never
            // called, the property stays null and Obter writes "localVerifResServ=".
            localVerifResServ = (prestacaoServicoExterior ? "2" : "1");

            return this;
        }

        public ItemInfIsc ComSiglaUnidadeMedida(string unidadeMedida)
        {
            uTrib = HelperString.CopiarTexto(unidadeMedida, 2);

            return this;
        }

        public ItemInfIsc ComQuantidade(decimal quantidade)
        {
            // Quantity passes through HelperDecimal.TruncarDuasCasasDecimais here. This is the
            // only setter that alters its number before storing it; the rest keep the caller's
            // value and are shaped only by the "0.00" format.
            _quantidade = HelperDecimal.TruncarDuasCasasDecimais(quantidade);

            return this;
        }

        public ItemInfIsc ComValorUnitario(decimal valorUnitario)
        {
            _valorUnitario = valorUnitario;

            return this;
        }

        public ItemInfIsc ComValorTotal(decimal valorTotal)
        {
            // Feeds vServ. It is stored independently and is never compared with quantity times
            // unit value or with the discount.
            _valorTotal = valorTotal;

            return this;
        }

        public ItemInfIsc ComValorDesconto(decimal valorDesconto)
        {
            _valorDesconto = valorDesconto;

            return this;
        }

        public ItemInfIsc ComValorBaseCalculoIss(decimal valorBaseCalculoIss)
        {
            _valorBaseCalculoIss = valorBaseCalculoIss;

            return this;
        }

        public ItemInfIsc ComAliquotaIss(decimal aliquotaIss)
        {
            _aliquotaIss = aliquotaIss;

            return this;
        }

        public ItemInfIsc ComValorIss(decimal valorIss)
        {
            _valorIss = valorIss;

            return this;
        }

        public ItemInfIsc ComValorBaseCalculoInss(decimal valorBaseCalculoInss)
        {
            _valorBaseCalculoInss = valorBaseCalculoInss;

            return this;
        }

        public ItemInfIsc ComPercentualRetencaoInss(decimal percentualRetencaoInss)
        {
            _percentualRetencaoInss = percentualRetencaoInss;

            return this;
        }

        public ItemInfIsc ComValorRetencaoInss(decimal valorRetencaoInss)
        {
            _valorRetencaoInss = valorRetencaoInss;

            return this;
        }

        public ItemInfIsc ComValorReducao(decimal valorReducao)
        {
            _valorReducao = valorReducao;

            return this;
        }

        public ItemInfIsc ComBaseCalculoRetencaoIr(decimal baseCalculoRetencaoIr)
        {
            _valorBaseCalculoRetencaoIr = baseCalculoRetencaoIr;

            return this;
        }

        public ItemInfIsc ComPercentualRetencaoIr(decimal percentualRetencaoIr)
        {
            _percentualRetencaoIr = percentualRetencaoIr;

            return this;
        }

        public ItemInfIsc ComValorRetencaoIr(decimal valorRetencaoIr)
        {
            _valorRetencaoIr = valorRetencaoIr;

            return this;
        }

        public ItemInfIsc ComValorBaseCalculoCofins(decimal valorBaseCalculoCofins)
        {
            _valorBaseCalculoCofins = valorBaseCalculoCofins;

            return this;
        }

        public ItemInfIsc ComPercentualRetencaoCofins(decimal percentualRetencaoCofins)
        {
            _percentualRetencaoCofins = percentualRetencaoCofins;

            return this;
        }

        public ItemInfIsc ComValorRetencaoCofins(decimal valorRetencaoCofins)
        {
            _valorRetencaoCofins = valorRetencaoCofins;

            return this;
        }

        public ItemInfIsc ComValorBaseCalculoCsll(decimal valorBaseCalculoCsll)
        {
            _valorBaseCalculoCsll = valorBaseCalculoCsll;

            return this;
        }

        public ItemInfIsc ComPercentualRetencaoCsll(decimal percentualRetencaoCsll)
        {
            _percentualRetencaoCsll = percentualRetencaoCsll;

            return this;
        }

        public ItemInfIsc ComValorRetencaoCsll(decimal valorRetencaoCsll)
        {
            _valorRetencaoCsll = valorRetencaoCsll;

            return this;
        }

        public ItemInfIsc ComValorBaseCalculoPis(decimal baseCalculoPis)
        {
            _valorBaseCalculoPis = baseCalculoPis;

            return this;
        }

        public ItemInfIsc ComPercentualRetencaoPis(decimal percentualRetencaoPis)
        {
            _percentualRetencaoPis = percentualRetencaoPis;

            return this;
        }

        public ItemInfIsc ComValorRetencaoPis(decimal valorRetencaoPis)
        {
            _valorRetencaoPis = valorRetencaoPis;

            return this;
        }

        public ItemInfIsc ComValorReducaoBaseCalculoRetidoSt(decimal valorReducaoBaseCalculoRetido)
        {
            _valorReducaoBaseCalculoRetidoSt = valorReducaoBaseCalculoRetido;

            return this;
        }

        public ItemInfIsc ComValorBaseCalculoRetidoSt(decimal valorBaseCalculoRetido)
        {
            _valorBaseCalculoRetidoSt = valorBaseCalculoRetido;

            return this;
        }

        public ItemInfIsc ComPercentualIssRetidoSt(decimal percentualIssRetido)
        {
            _percentualIssRetidoSt = percentualIssRetido;

            return this;
        }

        public ItemInfIsc ComValorIssRetidoSt(decimal valorIssRetido)
        {
            _valorIssRetidoSt = valorIssRetido;

            return this;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Obter uses each property name verbatim as its key, so renaming one of these properties
        /// changes the key written for it.
        /// </summary>
        public string nItem { get; protected set; }

        public string cServ { get; protected set; }

        public int cLCServ { get; protected set; }

        public string xServ { get; protected set; }

        public string localTributacao { get; protected set; }

        public string localVerifResServ { get; protected set; }

        public string uTrib { get; protected set; }

        /// <summary>
        /// The "0.00" format always writes two decimals with a dot. For example, 3m gives "3.00"
        /// and 1.5m gives "1.50", and any digits past the second are rounded to two.
        /// </summary>
        public string qTrib => _quantidade.ToString("0.00", CultureInfo.InvariantCulture);

        public string vUnit => _valorUnitario.ToString("0.00", CultureInfo.InvariantCulture);

        public string vServ => _valorTotal.ToString("0.00", CultureInfo.InvariantCulture);

        public string vDesc => _valorDesconto.ToString("0.00", CultureInfo.InvariantCulture);

        public string vBCISS => _valorBaseCalculoIss.ToString("0.00", CultureInfo.InvariantCulture);

        /// <summary>
        /// The rate prints exactly as stored, with no conversion. For example, 5m becomes "5.00"
        /// and 0.05m becomes "0.05".
        /// </summary>
        public string pISS => _aliquotaIss.ToString("0.00", CultureInfo.InvariantCulture);

        public string vISS => _valorIss.ToString("0.00", CultureInfo.InvariantCulture);

        public string vBCINSS => _valorBaseCalculoInss.ToString("0.00", CultureInfo.InvariantCulture);

        public string pRetINSS => _percentualRetencaoInss.ToString("0.00", CultureInfo.InvariantCulture);

        public string vRetINSS => _valorRetencaoInss.ToString("0.00", CultureInfo.InvariantCulture);

        public string vRed => _valorReducao.ToString("0.00", CultureInfo.InvariantCulture);

        public string vBCRetIR => _valorBaseCalculoRetencaoIr.ToString("0.00", CultureInfo.InvariantCulture);

        public string pRetIR => _percentualRetencaoIr.ToString("0.00", CultureInfo.InvariantCulture);

        public string vRetIR => _valorRetencaoIr.ToString("0.00", CultureInfo.InvariantCulture);

        public string vBCCOFINS => _valorBaseCalculoCofins.ToString("0.00", CultureInfo.InvariantCulture);

        public string pRetCOFINS => _percentualRetencaoCofins.ToString("0.00", CultureInfo.InvariantCulture);

        public string vRetCOFINS => _valorRetencaoCofins.ToString("0.00", CultureInfo.InvariantCulture);

        public string vBCCSLL => _valorBaseCalculoCsll.ToString("0.00", CultureInfo.InvariantCulture);

        public string pRetCSLL => _percentualRetencaoCsll.ToString("0.00", CultureInfo.InvariantCulture);

        public string vRetCSLL => _valorRetencaoCsll.ToString("0.00", CultureInfo.InvariantCulture);

        public string vBCPISPASEP => _valorBaseCalculoPis.ToString("0.00", CultureInfo.InvariantCulture);

        public string pRetPISPASEP => _percentualRetencaoPis.ToString("0.00", CultureInfo.InvariantCulture);

        public string vRetPISPASEP => _valorRetencaoPis.ToString("0.00", CultureInfo.InvariantCulture);

        public string vRedBCST => _valorReducaoBaseCalculoRetidoSt.ToString("0.00", CultureInfo.InvariantCulture);

        public string vBCST => _valorBaseCalculoRetidoSt.ToString("0.00", CultureInfo.InvariantCulture);

        public string pISSST => _percentualIssRetidoSt.ToString("0.00", CultureInfo.InvariantCulture);

        public string vISSST => _valorIssRetidoSt.ToString("0.00", CultureInfo.InvariantCulture);

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// No property is filtered, unlike in Item.Obter, so zero amounts are written as "0.00".
        /// Each public property yields exactly one line on every call.
        /// </summary>
        public IEnumerable<string> Obter()
        {
            var _listaComandos = new List<string> { "INCLUIRDET" };

            // Reflection sees only public properties, so the private decimals appear only through
            // their string forms. The lines follow the order GetProperties returns.
            var _properties = GetType().GetProperties().ToList();

            foreach (var p in _properties)
            {
                // Interpolation calls ToString on each value. The decimals are already formatted
                // strings, cLCServ prints as digits, and null strings become an empty value.
                _listaComandos.Add($"{p.Name}={p.GetValue(this)}");
            }

            _listaComandos.Add("SALVARDET");

            return _listaComandos;
        }

        #endregion
    }
}
