/*
 * Builds one detail line of a service invoice and outputs it as key=value commands between
 * INCLUIRDET and SALVARDET. It carries a smaller tax set than ItemInfIsc and adds an approximate
 * total of taxes. Criar gives an empty instance, and Com… setters fill it and return the same
 * object. Obter then reflects over the public properties to write each name with its value. Text
 * for cServ, xServ and uTrib goes through HelperString.CopiarTexto, and every decimal is written
 * with the "0.00" invariant format.
 */
using System.Collections.Generic;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class ItemInfIscNfse
    {
        private decimal _quantidade;

        private decimal _valorUnitario;

        /// <summary>
        /// Filled by ComValorTotalBruto, the one setter whose name differs from its field, and
        /// printed under the key vServ.
        /// </summary>
        private decimal _valorTotal;

        private decimal _valorDesconto;

        private decimal _valorBaseCalculoIss;

        private decimal _aliquotaIss;

        private decimal _valorIss;

        private decimal _percentualRetencaoInss;

        private decimal _valorReducaoBaseCalculoRetidoSt;

        private decimal _valorBaseCalculoRetidoSt;

        private decimal _percentualIssRetidoSt;

        private decimal _valorIssRetidoSt;

        /// <summary>
        /// Set through ComTotalAproximadoDosImpostos and written under the key totalAproxTribServ.
        /// It prints "0.00" if never set.
        /// </summary>
        private decimal _totalAproxTribServ;

        #region Construtor

        /// <summary>
        /// The private constructor means instances come only from Criar. Decimals start at zero and
        /// strings at null.
        /// </summary>
        private ItemInfIscNfse() { }

        #endregion

        #region Métodos Estáticos

        public static ItemInfIscNfse Criar()
        {
            return new ItemInfIscNfse();
        }

        #endregion

        #region Métodos Públicos

        public ItemInfIscNfse ComNumeroItem(string numeroItem)
        {
            nItem = numeroItem;

            return this;
        }

        public ItemInfIscNfse ComCodigoTributacaoMunicipio(string codigotributacaomunicipio)
        {
            // The text goes through HelperString.CopiarTexto with 60 before it is stored; xServ
            // uses 256 and uTrib uses 2.
            cServ = HelperString.CopiarTexto(codigotributacaomunicipio, 60);

            return this;
        }

        public ItemInfIscNfse ComDescricaoServico(string descricaoServico)
        {
            xServ = HelperString.CopiarTexto(descricaoServico, 256);

            return this;
        }

        public ItemInfIscNfse ComSiglaUnidadeMedida(string unidadeMedida)
        {
            uTrib = HelperString.CopiarTexto(unidadeMedida, 2);

            return this;
        }

        public ItemInfIscNfse ComQuantidade(decimal quantidade)
        {
            // Quantity goes through HelperDecimal.TruncarDuasCasasDecimais, and qTrib then formats
            // the result with "0.00".
            _quantidade = HelperDecimal.TruncarDuasCasasDecimais(quantidade);

            return this;
        }

        public ItemInfIscNfse ComValorUnitario(decimal valorUnitario)
        {
            _valorUnitario = valorUnitario;

            return this;
        }

        public ItemInfIscNfse ComValorDesconto(decimal valorDesconto)
        {
            _valorDesconto = valorDesconto;

            return this;
        }

        public ItemInfIscNfse ComValorBaseCalculoIss(decimal valorBaseCalculoIss)
        {
            _valorBaseCalculoIss = valorBaseCalculoIss;

            return this;
        }

        public ItemInfIscNfse ComAliquotaIss(decimal aliquotaIss)
        {
            _aliquotaIss = aliquotaIss;

            return this;
        }

        public ItemInfIscNfse ComValorIss(decimal valorIss)
        {
            _valorIss = valorIss;

            return this;
        }

        public ItemInfIscNfse ComPercentualRetencaoInss(decimal percentualRetencaoInss)
        {
            _percentualRetencaoInss = percentualRetencaoInss;

            return this;
        }

        public ItemInfIscNfse ComTotalAproximadoDosImpostos(decimal totalAproximadoDosImpostos)
        {
            _totalAproxTribServ = totalAproximadoDosImpostos;

            return this;
        }

        public ItemInfIscNfse ComValorReducaoBaseCalculoRetidoSt(decimal valorReducaoBaseCalculoRetido)
        {
            _valorReducaoBaseCalculoRetidoSt = valorReducaoBaseCalculoRetido;

            return this;
        }

        public ItemInfIscNfse ComValorBaseCalculoRetidoSt(decimal valorBaseCalculoRetido)
        {
            _valorBaseCalculoRetidoSt = valorBaseCalculoRetido;

            return this;
        }

        public ItemInfIscNfse ComPercentualIssRetidoSt(decimal percentualIssRetido)
        {
            _percentualIssRetidoSt = percentualIssRetido;

            return this;
        }

        public ItemInfIscNfse ComValorIssRetidoSt(decimal valorIssRetido)
        {
            _valorIssRetidoSt = valorIssRetido;

            return this;
        }

        public ItemInfIscNfse ComValorTotalBruto(decimal valorTotalBruto)
        {
            _valorTotal = valorTotalBruto;

            return this;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// This class has no cLCServ, localTributacao or localVerifResServ properties, so those
        /// keys never appear in its output. nItem is stored exactly as given.
        /// </summary>
        public string nItem { get; protected set; }

        public string cServ { get; protected set; }

        public string xServ { get; protected set; }

        public string uTrib { get; protected set; }

        /// <summary>
        /// The "0.00" format always writes two decimals with a dot. For example, 7m gives "7.00"
        /// and 2.5m gives "2.50".
        /// </summary>
        public string qTrib => _quantidade.ToString("0.00", CultureInfo.InvariantCulture);

        public string vUnit => _valorUnitario.ToString("0.00", CultureInfo.InvariantCulture);

        public string vServ => _valorTotal.ToString("0.00", CultureInfo.InvariantCulture);

        public string vDesc => _valorDesconto.ToString("0.00", CultureInfo.InvariantCulture);

        public string vBCISS => _valorBaseCalculoIss.ToString("0.00", CultureInfo.InvariantCulture);

        public string pISS => _aliquotaIss.ToString("0.00", CultureInfo.InvariantCulture);

        public string vISS => _valorIss.ToString("0.00", CultureInfo.InvariantCulture);

        public string pRetINSS => _percentualRetencaoInss.ToString("0.00", CultureInfo.InvariantCulture);

        public string totalAproxTribServ => _totalAproxTribServ.ToString("0.00", CultureInfo.InvariantCulture);

        public string vRedBCST => _valorReducaoBaseCalculoRetidoSt.ToString("0.00", CultureInfo.InvariantCulture);

        public string vBCST => _valorBaseCalculoRetidoSt.ToString("0.00", CultureInfo.InvariantCulture);

        public string pISSST => _percentualIssRetidoSt.ToString("0.00", CultureInfo.InvariantCulture);

        public string vISSST => _valorIssRetidoSt.ToString("0.00", CultureInfo.InvariantCulture);

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Every public property gives one line, with no zero filtering. Unset amounts print as
        /// "0.00" and unset strings as an empty value.
        /// </summary>
        public IEnumerable<string> Obter()
        {
            var _listaComandos = new List<string> { "INCLUIRDET" };

            var _properties = GetType().GetProperties().ToList();

            foreach (var p in _properties)
            {
                // The property name is the key, so renaming a property changes the key written.
                // Lines follow the order GetProperties returns.
                _listaComandos.Add($"{p.Name}={p.GetValue(this)}");
            }

            _listaComandos.Add("SALVARDET");

            return _listaComandos;
        }

        #endregion
    }
}
