/*
 * Event object that carries one UFTributacaoReformaTributariaDto in a settable property, set by
 * the constructor, for handlers of a duplication of that IBS/CBS tax setting.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;

namespace Otus.Modulo.TributacoesIbsCbs.Events
{
    public class DuplicarTributacaoIbsCbsEvent
    {
        public DuplicarTributacaoIbsCbsEvent(UFTributacaoReformaTributariaDto ufTributacaoReformaTributariaDto)
        {
            UFTributacaoReformaTributariaDto = ufTributacaoReformaTributariaDto;
        }

        public UFTributacaoReformaTributariaDto UFTributacaoReformaTributariaDto { get; set; }
    }
}
