/*
 * Holds one Chamado record as settable properties, with its dates and times stored as separate
 * untyped objects and combined on read into DateTime values. It also carries double totals and two
 * child sequences of Pecascha and Servicha lines, none of which are validated or recomputed here.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Chamado
    {
        public int Id { get; set; }

        public string Numero { get; set; }

        public object Data_Rec { get; set; }

        public object Hora_Rec { get; set; }

        /// <summary>
        /// Builds a string of the date part, formatted dd/MM/yyyy only when it is IFormattable such
        /// as a DateTime (a string date is inserted as is), a space and the time's text, then
        /// parses it with ToDateTime on every read.
        /// </summary>
        public DateTime Data_Hora_Recebimento => string.Format("{0:dd/MM/yyyy} {1}", Data_Rec, Hora_Rec).ToDateTime();

        public object Data_Pre { get; set; }

        public object Hora_Pre { get; set; }

        public DateTime Data_Hora_Previsao => string.Format("{0:dd/MM/yyyy} {1}", Data_Pre, Hora_Pre).ToDateTime();

        public object Data_Ser { get; set; }

        /// <summary>
        /// Formats Data_Pre alone, with no time part, so its date follows the forecast date.
        /// </summary>
        public DateTime Data_Hora_Garantia => string.Format("{0:dd/MM/yyyy}", Data_Pre).ToDateTime();

        public object Hora_Ser { get; set; }

        public object Data_Ent { get; set; }

        public object Hora_Ent { get; set; }

        public string Atendimento { get; set; }

        public string Categoria { get; set; }

        public string Observacoes { get; set; }

        public string Cliente { get; set; }

        public string Situacao { get; set; }

        public double Total_Servico { get; set; }

        public double Total_Pecas { get; set; }

        public double Frete { get; set; }

        public double Total_Ordem { get; set; }

        public string Objeto { get; set; }

        public double Desconto { get; set; }

        public double Acrescimo { get; set; }

        public string Diagnostico { get; set; }

        public string Defeito { get; set; }

        public int Atendimento_Int_Ext { get; set; }

        public IEnumerable<Pecascha> ItensPecas { get; set; }

        public IEnumerable<Servicha> ItensServicos { get; set; }
    }
}
