using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos
{
    /// <summary>
    /// The layout of the remittance and return files exchanged with the bank (CNAB 240, CNAB 400).
    /// </summary>
    [KnownType(typeof(LayoutArquivoRemessaRetornoDtoNull))]
    public class LayoutArquivoRemessaRetornoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
