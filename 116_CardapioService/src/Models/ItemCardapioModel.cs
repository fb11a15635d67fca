/*
 * Describes one menu item: its code, texts, price, optional image and add-ons, with the add-on
 * list starting empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace CardapioService.Models
{
    public class ItemCardapioModel
    {
        public ItemCardapioModel()
        {
            Adicionais = new List<AdicionalModel>();
        }

        public String CodigoInterno { get; set; }
        public String Descricao { get; set; }
        public String Caracteristica { get; set; }
        public Moeda Preco { get; set; }
        public Info Imagem { get; set; }

        public List<AdicionalModel> Adicionais { get; set; }
        /// <summary>
        /// True when the list has any element; this throws if Adicionais has been set to null.
        /// </summary>
        public Boolean TemAdicionais => Adicionais.Any();

        public Boolean VisualizarImagemProdutos { get; set; }
    }
}
