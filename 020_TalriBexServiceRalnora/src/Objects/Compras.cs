/*
 * Carries one purchase record's header fields, with its item rows in Itens. Its only logic is
 * Data_Hora_Entrada, which joins the separately stored entry date and entry time into one
 * DateTime.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Objects.Movimentacoes;

namespace TalriBex.ServiceRalnora.Objects
{
    public class Compras
    {
        public int Id { get; set; } 
        public string Nota { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string Fornecedor { get; set; }
        public DateTime Data_Emissao { get; set; }
        public string Natureza { get; set; }
        public string Cfop { get; set; }
        public object Data_Entrada { get; set; }
        public object Hora_Entrada { get; set; }
        /// <summary>
        /// This is recomputed on every read. Data_Entrada is formatted day-month-year when it is
        /// formattable, Hora_Entrada's text is appended after a space, and ToDateTime parses the
        /// result. For example, 5 March 2024 and "14:30:00" give "05-03-2024 14:30:00".
        /// </summary>
        public DateTime Data_Hora_Entrada => $"{Data_Entrada:dd-MM-yyy} {Hora_Entrada}".ToDateTime();
        public string Ie_Substituto { get; set; }
        public string Observacoes { get; set; }
        public string Obs_Liv_Fis { get; set; }
        public double Valor_Seguro { get; set; }
        public double Valor_Tot_Nota { get; set; }
        public string Transportadora_1 { get; set; }
        public string Frete_Conta_1 { get; set; }
        public string Nfe_Chave { get; set; }
        public string Quantidade { get; set; }
        public string Especie { get; set; }
        public string Marca { get; set; }
        public string Numero { get; set; }
        public string Peso_Bruto { get; set; }
        public string Peso_Liquido { get; set; }

        public IEnumerable<Itecompras> Itens { get; set; }
    }
}
