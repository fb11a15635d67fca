/*
 * Mutable raw sale row holding numbering, dates, customer, carrier, totals, NF-e key and status.
 * It also nests items, payment operators, download CNPJs and a referenced note. Many
 * numeric-looking fields, such as Cliente, Transportadora_1, Quantidade and the weights, are
 * strings that readers convert themselves.
 */
using System;
using System.Collections.Generic;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class Vendas
    {
        public int Id { get; set; }
        public string Nota { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string Natureza { get; set; }
        public DateTime Data_Emissao { get; set; }
        public string Entrada { get; set; }
        public string Saida { get; set; }
        public string Cfop { get; set; }
        public string Cliente { get; set; }
        public object Data_Saida { get; set; }
        public object Hora_Saida { get; set; }
        /// <summary>
        /// Data_Hora_Saida is recomputed on every read. Data_Saida formatted as "dd-MM-yyy" and
        /// Hora_Saida's text are joined with a space and parsed by ToDateTime. The format applies
        /// only when Data_Saida is IFormattable; otherwise its ToString is used.
        /// </summary>
        public DateTime Data_Hora_Saida => $"{Data_Saida:dd-MM-yyy} {Hora_Saida}".ToDateTime();
        public string Observacoes { get; set; }
        public string Obs_Liv_Fisco { get; set; }
        public string Ie_Substituto { get; set; }
        public double Valor_Seguro { get; set; }
        public double Valor_Tot_Nota { get; set; }
        public string Transportadora_1 { get; set; }
        public string Frete_Conta_1 { get; set; }
        public string Quantidade { get; set; }
        public string Especie { get; set; }
        public string Marca { get; set; }
        public string Numero { get; set; }
        public string Peso_Bruto { get; set; }
        public string Peso_Liquido { get; set; }
        public string Vendedor { get; set; }
        public string Nfe_Chave { get; set; }
        public string Nfe_Status { get; set; }
        public int NfRef { get; set; }
        public bool Cancelada { get; set; }
        public string Placa { get; set; }
        public string Uf_Placa { get; set; }
        public string Rntrc { get; set; }
        public int Ind_Presenca { get; set; }
        public string Especie_Pag { get; set; }
        public IEnumerable<Nfe_AutXml> PessoasDownloadsNfe { get; set; }
        public IEnumerable<Itevendas> ItensProdutos { get; set; }
        public IEnumerable<Mov_Operadores> Operadores { get; set; }
        public NfRef Referenciada { get; set; }
    }
}
