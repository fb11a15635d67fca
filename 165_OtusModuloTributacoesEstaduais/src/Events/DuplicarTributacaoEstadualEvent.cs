/*
 * Wraps one UFTributacaoDto, given to the constructor and replaceable through its setter, so it
 * can travel as an event payload.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.TributacoesEstaduais.Events
{
    public class DuplicarTributacaoEstadualEvent
    {
        public DuplicarTributacaoEstadualEvent(UFTributacaoDto ufTributacaoDto)
        {
            UFTributacaoDto = ufTributacaoDto;
        }

        public UFTributacaoDto UFTributacaoDto { get; set; }
    }
}
