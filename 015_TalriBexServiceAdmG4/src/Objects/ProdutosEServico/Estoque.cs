/*
 * Data holder for a stock item: identification, units, grade fields, prices and costs, stock
 * levels, weights, and per-tax settings for IPI, ICMS, ISSQN, PIS and COFINS, plus serials,
 * components and custom-field values. No member computes or checks anything. Relations such as
 * price with IPI versus price, minimum versus maximum quantity, or promotion start before end hold
 * only if whoever fills the object keeps them.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class Estoque
    {
        public string Codigo { get; set; }
        public string Barras { get; set; }
        public string Padrao { get; set; }
        public string Nome { get; set; }
        public string Grupo { get; set; }
        public string Cod_Trib { get; set; }
        public bool Vendavel { get; set; }
        public string Caracteristica { get; set; }
        public string Und_Venda { get; set; }
        public string Und_Compra { get; set; }
        /// <summary>
        /// Fat_Conversao is text while the other numeric fields are doubles, so any arithmetic on
        /// it needs a parse first.
        /// </summary>
        public string Fat_Conversao { get; set; }
        public string Tamanho { get; set; }
        /// <summary>
        /// Unset dates read as DateTime.MinValue because these DateTime fields are not nullable, so
        /// code that tests for a missing date must compare with that value.
        /// </summary>
        public DateTime Data_Ultima_Compra { get; set; }
        public DateTime Data_Ultima_Venda { get; set; }
        public string Observacao { get; set; }
        public bool Utiliza_Serial { get; set; }
        public string Grade_X { get; set; }
        public string Grade_Y { get; set; }
        public string Grade_Pro { get; set; }
        public string Grade_Pec { get; set; }
        public string Grade_Pev { get; set; }
        public double Preco_Consumidor { get; set; }
        public double Preco_Revenda { get; set; }
        public double Preco_Promocao { get; set; }
        public double Preco_Ipi_Consumidor { get; set; }
        public double Preco_Ipi_Revenda { get; set; }
        public double Preco_Ipi_Promocao { get; set; }
        public double Preco_De_Custo { get; set; }
        public double Custo_Ultima_Compra { get; set; }
        public double Custo_Medio { get; set; }
        /// <summary>
        /// Nothing here ties Inicio_Promocao and Final_Promocao to Preco_Promocao or requires the
        /// start to precede the end.
        /// </summary>
        public DateTime Inicio_Promocao { get; set; }
        public DateTime Final_Promocao { get; set; }
        public string Grade_Qua { get; set; }
        public string Grade_Con { get; set; }
        /// <summary>
        /// Quantities are doubles, so fractional stock is allowed and no lower bound of zero is
        /// enforced.
        /// </summary>
        public double Qtd_Em_Estoque { get; set; }
        public double Qtd_Em_Consignacao { get; set; }
        public double Qtd_Minima { get; set; }
        public double Qtd_Maxima { get; set; }
        public double Peso_Liquido { get; set; }
        public double Peso_Bruto { get; set; }
        public double Per_Ipi_Venda { get; set; }
        public double Per_Ipi_Compra { get; set; }
        public double Per_Com_Vendedor { get; set; }
        /// <summary>
        /// The navigation object and the two int fields Ipi_Codigo_Enquadramento_Id and
        /// Ipi_Cod_Enquadramento are independent properties, and this class keeps none of them in
        /// step with the others.
        /// </summary>
        public Codigos_Enquadramento_Ipi CodigosEnquadramentoIpi { get; set; }
        public int Ipi_Codigo_Enquadramento_Id { get; set; }
        public double Per_Icm_Venda { get; set; }
        public string Validade { get; set; }
        public string Pis_St { get; set; }
        public double Pis_Base { get; set; }
        public double Pis_Aliq { get; set; }
        public double Pis_Sub_Base { get; set; }
        public double Pis_Sub_Aliq { get; set; }
        public string Cofins_St { get; set; }
        public double Cofins_Base { get; set; }
        public double Cofins_Aliq { get; set; }
        public double Cofins_Sub_Base { get; set; }
        public double Cofins_Sub_Aliq { get; set; }
        public string Iat { get; set; }
        public string Ippt { get; set; }
        public string Ncm { get; set; }
        public string Tipo { get; set; }
        public string Tipo_Do_Item { get; set; }
        public string Ipi_St_Saida { get; set; }
        public string Ipi_St_Entrada { get; set; }
        public int Tabela_Preco { get; set; }
        public bool Servico { get; set; }
        public int Setor { get; set; }
        public double Iss { get; set; }
        public double Icms { get; set; }
        public double PrecoMinimoCons { get; set; }
        public int Cod_Genero { get; set; }
        public string Csosn { get; set; }
        public double Issqn_Aliq { get; set; }
        public double Issqn_Base { get; set; }
        public string Local_Armazenado { get; set; }
        public string TipoIssqn { get; set; }
        public int CodAtividade { get; set; }
        public string Tipo_Und { get; set; }
        public string Cod_Anp { get; set; }
        /// <summary>
        /// The _Entrada members repeat the PIS and COFINS set above under separate names, and
        /// setting one set leaves the other untouched.
        /// </summary>
        public string Pis_St_Entrada { get; set; }
        public double Pis_Base_Entrada { get; set; }
        public double Pis_Aliq_Entrada { get; set; }
        public double Pis_Sub_Base_Entrada { get; set; }
        public double Pis_Sub_Aliq_Entrada { get; set; }
        public string Cofins_St_Entrada { get; set; }
        public double Cofins_Base_Entrada { get; set; }
        public double Cofins_Aliq_Entrada { get; set; }
        public double Cofins_Sub_Base_Entrada { get; set; }
        public double Cofins_Sub_Aliq_Entrada { get; set; }
        public string Fci { get; set; }
        public double Percentual_Gas_Natural { get; set; }
        public int Cod_Nat_Rec { get; set; }
        public int Ipi_Cod_Enquadramento { get; set; }
        public string Cest { get; set; }
        /// <summary>
        /// Seriais and Componentes are null until assigned, not empty, so callers that enumerate
        /// them must check first.
        /// </summary>
        public IEnumerable<Seriais> Seriais { get; set; }
        public IEnumerable<Composicao> Componentes { get; set; }
        /// <summary>
        /// Custom-field values live in this string-keyed dictionary of objects rather than in typed
        /// properties, so their types are known only at run time.
        /// </summary>
        public IDictionary<string, object> InformacoesCamposPersonalizados { get; set; }
    }
}
