/*
 * Message carrying a sequence of ItemDto, stored as given by the constructor without copying or
 * validation.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Events
{
    public class GravouRelacaoImportacaoEvent
    {
        public GravouRelacaoImportacaoEvent(IEnumerable<ItemDto> itens)
        {
            Itens = itens;
        }

        public IEnumerable<ItemDto> Itens { get; set; }
    }
}
