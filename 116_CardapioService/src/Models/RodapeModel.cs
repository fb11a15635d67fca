/*
 * Picks a footer option and falls back to the first option when the given name isn't listed; it
 * then builds the partial view path from the lowercased name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace CardapioService.Models
{
    public class RodapeModel
    {
        public RodapeModel(string opcao)
        {
            if (!Opcoes().Exists(x => x == opcao))
            {
                opcao = Opcoes().First();
            }

            Selecionado = opcao;
            // Example: "Rodape02" gives "shared/_rodape02", while an unknown or null name becomes
            // Rodape01.
            Html = $"shared/_{opcao.ToLower()}";
        }

        public String Selecionado { get; set; }
        public String Html { get; set; }

        public static List<String> Opcoes()
        {
            return new List<String>
            {
                "Rodape01",
                "Rodape02"
            };
        }
    }
}
