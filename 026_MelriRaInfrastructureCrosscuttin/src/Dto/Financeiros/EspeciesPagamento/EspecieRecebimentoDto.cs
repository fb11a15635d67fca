using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento
{
    /// <summary>
    /// A kind of receipt (cash, card, cheque, ...) that payment kinds fall into, by its code.
    /// </summary>
    [KnownType(typeof(EspecieRecebimentoDtoNull))]
    public class EspecieRecebimentoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
