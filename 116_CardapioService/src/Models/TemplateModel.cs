/*
 * Picks a page template and falls back to the first option, SemCardapio, for any name not in the
 * list. It then builds the stylesheet URL and the partial view path from the lowercased name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace CardapioService.Models
{
    public class TemplateModel
    {
        public TemplateModel(string opcao)
        {
            // The match is case-sensitive, so "template01" is rejected and becomes SemCardapio.
            if (!Opcoes().Exists(x => x == opcao))
            {
                opcao = Opcoes().First();
            }

            Selecionado = opcao;
            // Example: "Template03" gives "/content/css/template03.css" and "shared/_template03".
            Css = $"/content/css/{opcao.ToLower()}.css";
            Html = $"shared/_{opcao.ToLower()}";
        }

        public String Css { get; set; }
        public String Html { get; set; }
        public String Selecionado { get; set; }

        /// <summary>
        /// A new list is built on each call, so changing one returned list does not affect later
        /// calls.
        /// </summary>
        public static List<String> Opcoes()
        {
            return new List<String>
            {
                "SemCardapio",
                "Template01",
                "Template02",
                "Template03",
                "Template04",
                "Template05",
                "Template06",
                "Template07",
                "Template08"
            };
        }
    }
}
