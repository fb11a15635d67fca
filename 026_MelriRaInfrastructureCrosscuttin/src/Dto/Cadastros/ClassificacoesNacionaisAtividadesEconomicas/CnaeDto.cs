using System;
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.ClassificacoesNacionaisAtividadesEconomicas
{
    /// <summary>
    /// An economic activity of the national classification (CNAE): its code, description, its id in
    /// the table and the date it was cancelled, if it was.
    /// </summary>
    [KnownType(typeof(CnaeDtoNull))]
    public class CnaeDto : BaseDto
    {
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual int IdCnae { get; set; }
        public virtual DateTime DataCancelamento { get; set; }
    }
}
