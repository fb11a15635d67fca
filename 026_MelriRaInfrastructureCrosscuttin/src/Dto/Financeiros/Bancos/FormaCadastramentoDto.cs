using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// How a bank slip is registered with the bank, by the bank's code.
    /// </summary>
    [KnownType(typeof(FormaCadastramentoDtoNull))]
    public class FormaCadastramentoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
