/*
 * Holds fifteen fields of an ICMS-ST record (document identifiers, item, quantities, tax amounts,
 * inventory data, value to refund and cost) and writes them as one semicolon-separated line. Criar
 * gives an empty instance, each Com method sets one property on it and returns it for chaining,
 * and Build copies every value into a new object. REG and Layout override Registro members and
 * supply the header value and the data line.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Globalization;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public partial class DevolucaoIcmsStSimplesNacional : Registro
    {
        public const string Delimitador = ";";
        private readonly string layout;

        private DevolucaoIcmsStSimplesNacional()
        {
            // REG is the class name, the delimiter and the number of public properties found by
            // reflection, inherited ones like REG included. Adding or removing a public property
            // here changes the header value.
            layout = string.Concat(this.GetType().Name, Delimitador, this.GetType().GetProperties().Length);
        }

        /// <summary>
        /// Only Build calls this constructor. It chains to the parameterless one so the copy
        /// computes its own layout value before the fields are assigned.
        /// </summary>
        private DevolucaoIcmsStSimplesNacional(string cnpj, string razaoSocial, string chaveAcesso, DateTime dataEmissao, long numero, int numeroItem, string descricaoItem, string ncm, decimal quantidade, decimal icmsStTotal, decimal icmsStUnitario, decimal quantidadeInventario, string descricaoItemInventario, decimal valorRestituir, decimal custo) : this()
        {
            Cnpj = cnpj;
            RazaoSocial = razaoSocial;
            ChaveAcesso = chaveAcesso;
            DataEmissao = dataEmissao;
            Numero = numero;
            NumeroItem = numeroItem;
            DescricaoItem = descricaoItem;
            Ncm = ncm;
            Quantidade = quantidade;
            IcmsStTotal = icmsStTotal;
            IcmsStUnitario = icmsStUnitario;
            QuantidadeInventario = quantidadeInventario;
            DescricaoItemInventario = descricaoItemInventario;
            ValorRestituir = valorRestituir;
            Custo = custo;
        }

        /// <summary>
        /// These setters are public, unlike in CorrelacaoNcm, so a row can still be changed after
        /// Build without going through the Com methods.
        /// </summary>
        public string Cnpj { get; set; }

        public string RazaoSocial { get; set; }

        public string ChaveAcesso { get; set; }

        /// <summary>
        /// If ComDataEmissao is never called this stays DateTime.MinValue. Numeric fields likewise
        /// stay zero, and Layout still writes all of them.
        /// </summary>
        public DateTime DataEmissao { get; set; }

        public long Numero { get; set; }

        public int NumeroItem { get; set; }

        public string DescricaoItem { get; set; }

        public string Ncm { get; set; }

        public decimal Quantidade { get; set; }

        public decimal IcmsStTotal { get; set; }

        public decimal IcmsStUnitario { get; set; }

        public decimal QuantidadeInventario { get; set; }

        public string DescricaoItemInventario { get; set; }

        public decimal ValorRestituir { get; set; }

        public decimal Custo { get; set; }

        /// <summary>
        /// Returns a fresh builder each time. Its properties start at their type defaults: null
        /// strings, zero numbers and DateTime.MinValue.
        /// </summary>
        public static DevolucaoIcmsStSimplesNacional Criar()
        {
            return new DevolucaoIcmsStSimplesNacional();
        }

        public DevolucaoIcmsStSimplesNacional ComCnpj(string cnpj)
        {
            Cnpj = cnpj;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComRazaoSocial(string razaoSocial)
        {
            RazaoSocial = razaoSocial;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComChaveAcesso(string chaveAcesso)
        {
            ChaveAcesso = chaveAcesso;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComDataEmissao(DateTime dataEmissao)
        {
            DataEmissao = dataEmissao;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComNumero(long numero)
        {
            Numero = numero;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComNumeroItem(int numeroItem)
        {
            NumeroItem = numeroItem;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComDescricaoItem(string descricaoItem)
        {
            DescricaoItem = descricaoItem;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComNcm(string ncm)
        {
            Ncm = ncm;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComIcmsStTotal(decimal icmsStTotal)
        {
            IcmsStTotal = icmsStTotal;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComIcmsStUnitario(decimal icmsStUnitario)
        {
            IcmsStUnitario = icmsStUnitario;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComQuantidadeInventario(decimal quantidadeInventario)
        {
            QuantidadeInventario = quantidadeInventario;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComDescricaoItemInventario(string descricaoItemInventario)
        {
            DescricaoItemInventario = descricaoItemInventario;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComValorRestituir(decimal valorRestituir)
        {
            ValorRestituir = valorRestituir;
            return this;
        }

        public DevolucaoIcmsStSimplesNacional ComCusto(decimal custo)
        {
            Custo = custo;
            return this;
        }


        /// <summary>
        /// Returns a new object holding the current values. Later Com calls on the builder leave
        /// rows that were already built unchanged.
        /// </summary>
        public DevolucaoIcmsStSimplesNacional Build()
        {
            return new DevolucaoIcmsStSimplesNacional(
                Cnpj, RazaoSocial, ChaveAcesso, DataEmissao, Numero, NumeroItem, DescricaoItem, Ncm, Quantidade, IcmsStTotal, IcmsStUnitario,
                QuantidadeInventario, DescricaoItemInventario, ValorRestituir, Custo);
        }

        public override string REG => layout;

        public override string Layout()
        {
            // Every one of the fifteen fields is followed by a delimiter, Custo included, so the
            // line ends with ';', unlike CorrelacaoNcm. Null strings become empty. The date goes
            // through FormatarData with the yyyy_MM_dd option, Numero is written with the
            // invariant culture, and each decimal goes through FormatarCampoValor. NumeroItem has
            // no explicit formatting, so string.Concat uses its default ToString.
            return string.Concat(
                Cnpj, Delimitador,
                RazaoSocial, Delimitador,
                ChaveAcesso, Delimitador,
                DataEmissao.FormatarData(FormatoData.yyyy_MM_dd), Delimitador,
                Numero.ToString(CultureInfo.InvariantCulture), Delimitador,
                NumeroItem, Delimitador,
                DescricaoItem, Delimitador,
                Ncm, Delimitador,
                Quantidade.FormatarCampoValor(), Delimitador,
                IcmsStTotal.FormatarCampoValor(), Delimitador,
                IcmsStUnitario.FormatarCampoValor(), Delimitador,
                QuantidadeInventario.FormatarCampoValor(), Delimitador,
                DescricaoItemInventario, Delimitador,
                ValorRestituir.FormatarCampoValor(), Delimitador,
                Custo.FormatarCampoValor(), Delimitador
                );
        }
    }
}
