using System;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto
{
    /// <summary>
    /// A slip as the platform answers it: ids and version of its status, values and dates, the bank numbers, bar code and typeable line, the printable files (PDF, carnet PDF and PNG, as addresses or Base64) and the error, if issuing failed.
    /// </summary>
    public class BoletoResponse
    {
        public string id { get; set; }

        public int? status_version { get; set; }

        public string status { get; set; }

        public string erro { get; set; }

        public string tipo { get; set; }

        public string valor { get; set; }

        public string valor_pago { get; set; }

        public string data_de_vencimento { get; set; }

        public DateTime? data_de_pagamento { get; set; }

        public DateTime? criado_em { get; set; }

        public DateTime? atualizado_em { get; set; }

        public string seu_numero { get; set; }

        public string nosso_numero { get; set; }

        public string nosso_numero_formatado { get; set; }

        public string codigo_de_barras { get; set; }

        public string linha_digitavel { get; set; }

        public int? parcela { get; set; }

        public string origem { get; set; }

        public string pdf_boleto { get; set; }

        public string pdf_boleto_carne { get; set; }

        public string png_boleto_carne { get; set; }
    }
}
