/*
 * Abstract base holding the five shared tax amounts; all are virtual so null subclasses, such as
 * ISSDtoNull, can pin them to zero.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros
{
    public abstract class TributacaoBaseDto : BaseDto
    {
        public virtual decimal PercentualBaseCalculo { get; set; }
        public virtual decimal Percentual { get; set; }
        public virtual decimal ValorUnidade { get; set; }
        public virtual decimal ValorBaseCalculo { get; set; }
        public virtual decimal Valor { get; set; }
    }
}
