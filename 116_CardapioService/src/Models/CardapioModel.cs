/*
 * Describes one menu: its id, description, optional image, items and a flag for showing menu
 * images.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace CardapioService.Models
{
    public class CardapioModel
    {
        public String Id { get; set; }
        public String Descricao { get; set; }
        public Info Imagem { get; set; }
        public CardapioModel()
        {
            // Itens starts as an empty list, so items can be added without a null check.
            Itens = new List<ItemCardapioModel>();
        }
        public List<ItemCardapioModel> Itens { get; set; }
        public Boolean VisualizarImagemCardapios { get; set; }
    }
}
