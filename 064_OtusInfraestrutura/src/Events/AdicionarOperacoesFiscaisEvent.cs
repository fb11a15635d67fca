/*
 * Event object that carries a sequence of OperacaoFiscalDto to its subscribers; the sequence is
 * stored as given, with no null check.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Infraestrutura.Events
{
    public class AdicionarOperacoesFiscaisEvent
    {
        public AdicionarOperacoesFiscaisEvent(IEnumerable<OperacaoFiscalDto> operacoesFiscais)
        {
            OperacoesFiscais = operacoesFiscais;
        }

        public IEnumerable<OperacaoFiscalDto> OperacoesFiscais
        {
            get;
            // The setter is public, so a handler can swap the sequence after the event is built.
            set;
        }
    }
}
