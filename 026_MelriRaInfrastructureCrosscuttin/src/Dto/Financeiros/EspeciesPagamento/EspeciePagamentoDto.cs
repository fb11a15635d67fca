using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento
{
    /// <summary>
    /// A payment kind as the screens carry it: its code and text, the kind of receipt it falls into
    /// and whether it is one of the fiscal printer's kinds.
    /// </summary>
    [KnownType(typeof(EspeciePagamentoDtoNull))]
    public class EspeciePagamentoDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual EspecieRecebimentoDto EspecieRecebimento { get; set; } = new EspecieRecebimentoDtoNull();
        public virtual bool IsUsoEcf { get; set; }
    }
}
