using System;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios
{
    /// <summary>
    /// Informações do valepedagio
    /// </summary>
    public class Disp
    {
        private Disp(string cnpjforn, string cnpjpg, string cpfpg, string ncompra, decimal vvaleped, int tipoValePedagioCodigo)
        {
            CNPJForn = cnpjforn;
            CNPJPg = cnpjpg;
            CPFPg = cpfpg;
            nCompra = ncompra;
            vValePed = vvaleped;
            TipoValePedagioCodigo = tipoValePedagioCodigo;
        }

        protected Disp Build()
        {
            return new Disp(
                 CNPJForn,
                 CNPJPg,
                 CPFPg,
                 nCompra,
                 vValePed,
                 TipoValePedagioCodigo
                 );
        }

        /// <summary>
        /// CNPJ da Empresa Fornecedora do Vale Pedágio - Grupos 1, 2
        /// </summary>
        [XmlElement(ElementName = "CNPJForn")] public string CNPJForn { get; set; }
        /// <summary>
        /// CNPJ responsável pelo pagamento do Vale Pedágio - Grupo 1 - se diferente do emitente do MDF-e, deve ser o CNPJ do contratante do serviço de transporte
        /// </summary>
        [XmlElement(ElementName = "CNPJPg")] public string CNPJPg { get; set; }
        /// <summary>
        /// CPF responsável pelo pagamento do Vale Pedágio
        /// </summary>
        [XmlElement(ElementName = "CPFPg")] public string CPFPg { get; set; }
        /// <summary>
        /// Número da Compra do Vale Pedágio - Grupos 1, 2
        /// </summary>
        [XmlElement(ElementName = "nCompra")] public string nCompra { get; set; }
        /// <summary>
        /// Valor do Vale Pedágio
        /// </summary>
        [XmlIgnore]
        public decimal vValePed { get; set; }
        /// <summary>
        /// Toll voucher value as invariant text with two decimals: 12.3 becomes "12.30".
        /// </summary>
        [XmlElement(ElementName = "vValePed")]
        public string stringvValePed
        {
            get => vValePed.ToString("F2", CultureInfo.InvariantCulture);
            set => vValePed = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
        }
        /// <summary>
        /// tpValePed
        /// </summary>
        [XmlIgnore]
        public int TipoValePedagioCodigo { get; set; }
        [XmlElement(ElementName = "tpValePed")]
        public string TipoValePedagio
        {
            // Zero yields null, which leaves tpValePed out; other codes are two digits, 1 becomes
            // "01".
            get => TipoValePedagioCodigo == 0 ? null : TipoValePedagioCodigo.ToString("00");
            set => TipoValePedagioCodigo = Convert.ToInt32(value);
        }

        private Disp() { }

        public static Disp Criar() => new Disp();

        /// <summary>
        /// CNPJ da Empresa Fornecedora do Vale Pedágio 
        /// </summary>
        public Disp ComCNPJForn(string cnpjforn) => new Func<Disp>(() =>
        {
            CNPJForn = HelperString.LimparEspacos(cnpjforn);
            return Build();
        })();

        /// <summary>
        /// CPF/CNPJ responsável pelo pagamento do Vale Pedágio 
        /// </summary>
        public Disp ComDocumentoPg(string documento) => new Func<Disp>(() =>
        {
            // An 11-character document is treated as CPF, any other length as CNPJ. The value is
            // stored without trimming or stripping, and null throws.
            if (documento.Length == 11)
                CPFPg = documento;
            else
                CNPJPg = documento;

            return Build();
        })();

        /// <summary>
        /// Número da Compra do Vale Pedágio 
        /// </summary>
        public Disp ComnCompra(string ncompra) => new Func<Disp>(() =>
        {
            nCompra = HelperString.LimparEspacos(ncompra);
            return Build();
        })();

        /// <summary>
        /// Valor do Vale Pedágio
        /// </summary>
        public Disp ComvValePed(decimal vvaleped) => new Func<Disp>(() =>
        {
            vValePed = vvaleped;
            return Build();
        })();

        /// <summary>
        /// tpValePed
        /// </summary>
        public Disp ComTipoValePedagioCodigo(int tipoValePedagioCodigo) => new Func<Disp>(() =>
        {
            TipoValePedagioCodigo = tipoValePedagioCodigo;
            return Build();
        })();
    } //Disp
}
