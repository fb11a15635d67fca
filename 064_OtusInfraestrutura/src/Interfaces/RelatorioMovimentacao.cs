/*
 * Report base that formats CPF or CNPJ numbers and binds item totals. Formatar cleans the input
 * and sends it to the matching formatter by length.
 */
namespace Otus.Infraestrutura.Interfaces
{
    using System;
    using System.Linq;

    using DevExpress.XtraReports.UI;

    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Report.Models;

    using Otus.Infraestrutura.Models.DadosSistema;

    public class RelatorioMovimentacao : Relatorio
    {
        /// <summary>
        /// Input made only of digits is masked through UInt64, so 12345678000195 becomes
        /// 12.345.678/0001-95; any other input goes to the alphanumeric slicer.
        /// </summary>
        public string FormatCNPJ(string cnpj)
        {
            return cnpj.All(char.IsDigit)
                ? Convert.ToUInt64(cnpj).ToString("00\\.000\\.000\\/0000\\-00")
                : FormatarCnpjAlfanumerico(cnpj);
        }

        /// <summary>
        /// Splits exactly 14 characters into 2.3.3/4-2 groups; null, blank or other-length input is
        /// returned unchanged.
        /// </summary>
        private static string FormatarCnpjAlfanumerico(string cnpj)
        {
            if (string.IsNullOrWhiteSpace(cnpj) || cnpj.Length != 14)
                return cnpj;

            return $"{cnpj.Substring(0, 2)}.{cnpj.Substring(2, 3)}.{cnpj.Substring(5, 3)}/{cnpj.Substring(8, 4)}-{cnpj.Substring(12, 2)}";
        }

        /// <summary>
        /// Expects digits only, so 12345678901 becomes 123.456.789-01.
        /// </summary>
        public string FormatCPF(string cpf)
        {
            return Convert.ToUInt64(cpf).ToString("000\\.000\\.000\\-00");
        }

        /// <summary>
        /// The length test uses the cleaned value, but input of any other length comes back in its
        /// original form.
        /// </summary>
        public string Formatar(string cpfCnpj)
        {
            var cnpjRetirado = cpfCnpj.RemoverPontoBarraHifen().Trim();
            if (cnpjRetirado.Length == 14)
            {
                return FormatCNPJ(cnpjRetirado);
            }
            if (cnpjRetirado.Length == 11)
            {
                return FormatCPF(cnpjRetirado);
            }
            return cpfCnpj;
        }

        /// <summary>
        /// Clearing first leaves a single Text binding, and the configuration flag chooses between
        /// the gross and net total.
        /// </summary>
        protected void AplicarBindingTotalItem(XRLabel labelDetalhe, String formatoDetalhe)
        {
            var bindingItemProperty = ConfiguracaoDto.Saida.ExibirTotalBrutoNosImpressos.Valor
                                          ? "Itens.TotalBruto"
                                          : "Itens.TotalLiquido";
            labelDetalhe.DataBindings.Clear();
            labelDetalhe.DataBindings.Add(new XRBinding("Text", null, bindingItemProperty, formatoDetalhe));
        }
    }
}
