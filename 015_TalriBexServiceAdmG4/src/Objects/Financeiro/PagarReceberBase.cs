/*
 * Shared shape of Pagar and Receber rows: raw strings and doubles that PagarReceber converts into
 * typed values. PagarReceberLista rewrites Ordem before conversion. Valor_Pago_Recebido is filled
 * by the subclass setters.
 */
using System;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Financeiro
{
    public class PagarReceberBase
    {
        public string Numero { get; set; }

        public string Ordem { get; set; }

        public string Cli_For { get; set; }

        public string Descricao { get; set; }

        public DateTime Emissao { get; set; }

        public double Valor { get; set; }

        public DateTime Vencimento { get; set; }

        public DateTime Pagamento { get; set; }

        public string Vendedor { get; set; }

        public string Especie { get; set; }

        public string Nota { get; set; }

        public string Modelo { get; set; }

        public string Serie { get; set; }

        public string SubSerie { get; set; }

        public string Conta { get; set; }

        public string Custo { get; set; }

        public int Controle { get; set; }

        public string Banco { get; set; }

        /// <summary>
        /// Filled through Pagar.Valor_Pago or Receber.Valor_Recebido. Any positive value here makes
        /// the converted record Liquidado.
        /// </summary>
        public double Valor_Pago_Recebido { get; set; }

        public bool QuitadoNoEcf { get; set; }
    }
}
