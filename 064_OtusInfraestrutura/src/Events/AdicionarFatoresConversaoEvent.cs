/*
 * Event object that carries a sequence of FatorConversaoDto to its subscribers; the constructor
 * keeps the reference it is given, and the public setter lets it be replaced.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;

namespace Otus.Infraestrutura.Events
{
    public class AdicionarFatoresConversaoEvent
    {
        public AdicionarFatoresConversaoEvent(IEnumerable<FatorConversaoDto> fatoresConversao)
        {
            FatoresConversao = fatoresConversao;
        }

        public IEnumerable<FatorConversaoDto> FatoresConversao { get; set; }
    }
}
