/*
 * Holds one product line of a VidaLink price table and turns it into a fixed-width text record.
 * The constructor fills the fields, and Obter joins them in field order 1.1 to 1.6.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Dynamic;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Pbm
{
    public class ItemTabelaPrecoVidaLink
    {
        #region Construtores
        public ItemTabelaPrecoVidaLink(string codigoBarras, string descricao, string laboratorio, decimal precoMaximoConsumidor, decimal precoVenda)
        {
            this.CodigoBarras = codigoBarras;
            // Only the description goes through RemoveDiacritics. Barcode and laboratory are
            // stored as given.
            this.Descricao = HelperString.RemoveDiacritics(descricao);
            this.Laboratorio = laboratorio;
            this.PrecoMaximoConsumidor = precoMaximoConsumidor;
            this.PrecoVenda = precoVenda;
        }
        public ItemTabelaPrecoVidaLink()
        {
        }
        #endregion

        #region Dados
        public virtual string CodigoBarras { get; protected set; }
        public virtual string Descricao { get; protected set; }
        public virtual string Laboratorio { get; protected set; }
        public virtual decimal PrecoVenda { get; protected set; }
        /// <summary>
        /// Field 1.5 always writes the single character 0 for every item.
        /// </summary>
        public virtual string Bloqueado { get { return "0"; } }
        public virtual decimal PrecoMaximoConsumidor { get; protected set; }
        #endregion


        public virtual string Obter()
        {
            // Text fields pass through CopiarTexto and are then padded: the barcode to 13
            // characters with leading zeros, and the description and laboratory to 90 and 25
            // characters with trailing spaces. Prices use a ten-plus-two digit pattern. Both '.'
            // and ',' are then stripped, so either decimal separator from the current culture is
            // removed. For example, 12.5 becomes 0000000012.50 and then 000000001250, which is 12
            // digits.
            return
                String.Concat(
                    HelperString.CopiarTexto(this.CodigoBarras, 13).PadLeft(13, '0'),//1.1 Código de Barras
                    HelperString.CopiarTexto((this.Descricao), 90).PadRight(90),//1.2 Nome do produto
                    HelperString.CopiarTexto((this.Laboratorio), 25).PadRight(25),//1.3 Laboratorio
                    ((this.PrecoVenda).ToString("0000000000.00")).Replace(".", "").Replace(",", ""),//1.4 Preço Venda
                    (this.Bloqueado),//1.5 Bloqueado
                    ((this.PrecoMaximoConsumidor).ToString("0000000000.00")).Replace(".", "").Replace(",", "")//1.6 Preço Maximo Consumidor
                );
        }
    }
}
