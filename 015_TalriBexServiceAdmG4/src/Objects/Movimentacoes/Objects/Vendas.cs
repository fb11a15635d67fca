/*
 * Holds a sale header together with everything attached to it: product lines, service lines,
 * payment entries, Pessoas_Autorizadas_Xml_Nfe entries, NF-e status data and an Ecf record. Nota
 * is trimmed and Cfop passes through RetirarCaracterEspecial on assignment. Exit date and time
 * arrive as two untyped values and are combined again on every read of Data_Hora_Saida.
 */
using TalriBex.Framework.Helpers;
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Vendas
    {
        private string _nota;
        private string _cfop;

        public int Id { get; set; }

        public string Nota
        {
            get
            {
                return _nota;
            }
            set
            {
                // Trim removes surrounding whitespace, so " 123 " is stored as "123". A null value
                // throws NullReferenceException from Trim.
                _nota = value.Trim();
            }
        }

        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string SubSerie { get; set; }
        public string Origem { get; set; }
        public string Entrada { get; set; }
        public string Saida { get; set; }
        public string Natureza { get; set; }

        public string Cfop
        {
            get
            {
                return _cfop;
            }
            set
            {
                // Stored as RetirarCaracterEspecial returns it, so reading it back may differ from
                // the assigned string.
                _cfop = value.RetirarCaracterEspecial();
            }
        }

        public string Cliente { get; set; }
        /// <summary>
        /// Typed as object, so any value may be stored. Data_Hora_Saida formats whatever is held
        /// here.
        /// </summary>
        public object Data_Saida { get; set; }
        public object Hora_Saida { get; set; }
        /// <summary>
        /// Recomputed on each read. If Data_Saida holds a DateTime, "dd-MM-yyy" writes a two-digit
        /// day and month with dashes and a year of at least three digits, followed by a space and
        /// Hora_Saida's text. A value that is not IFormattable, such as a string, is written with
        /// its plain ToString and the format is ignored, and null writes nothing.
        /// HelperExtensions.ToDateTime then parses the combined string.
        /// </summary>
        public DateTime Data_Hora_Saida { get { return HelperExtensions.ToDateTime(string.Format("{0:dd-MM-yyy} {1}", Data_Saida, Hora_Saida)); } }
        public string Ie_Substituto { get; set; }
        public string Observacoes { get; set; }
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
        public bool Cancelada { get; set; }
        public DateTime Data_Emissao { get; set; }
        public int Nsu { get; set; }
        public string Conta { get; set; }
        public string Custo { get; set; }
        public string Nfe_Flde { get; set; }
        public string Uf_PlacaTra1 { get; set; }
        public string PlacaTra1 { get; set; }
        public DateTime AaMmNfp { get; set; }
        public string ModNfp { get; set; }
        public string SerieNfp { get; set; }
        public string NNFNfp { get; set; }
        public int Ind_Pres { get; set; }
        public int Cod_Cid_Prest_Servico { get; set; }
        public string Importacoes { get; set; }
        public string Chave_Nfe_Ref { get; set; }
        public ModNotas ModeloNota { get; set; }
        /// <summary>
        /// These collections, and the Nfe and Ecf references below, are null until assigned.
        /// </summary>
        public IEnumerable<IteVendas> ItensProdutos { get; set; }
        public IEnumerable<IteServico> ItensServicos { get; set; }
        public IEnumerable<Vendas_FormasPag> FormasPagamento { get; set; }
        public IEnumerable<Pessoas_Autorizadas_Xml_Nfe> PessoasDownloadsNfe { get; set; }
        public Vendas_Nfe Nfe { get; set; }
        public Ecf Ecf { get; set; }
    }
}
