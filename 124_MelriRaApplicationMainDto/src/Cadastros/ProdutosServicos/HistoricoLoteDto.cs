/*
 * Records when a lot was blocked or unblocked and why. BloqueadoToText maps the flag to
 * "Bloqueado" or "Desbloqueado". The null variant overrides the getters to return
 * DateTime.MinValue, empty text and false, and its label is empty rather than "Desbloqueado".
 */
#region

using System;
using System.Runtime.Serialization;
using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof (HistoricoLoteDtoNull))]
    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class HistoricoLoteDto
    {
        public virtual DateTime Data { get; set; }
        public virtual string Motivo { get; set; }
        public virtual bool Bloqueado { get; set; }
        public virtual string BloqueadoToText => Bloqueado ? "Bloqueado" : "Desbloqueado";
    }

    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class HistoricoLoteDtoNull : HistoricoLoteDto
    {
        public override DateTime Data => DateTime.MinValue;
        public override string Motivo => string.Empty;
        public override bool Bloqueado => false;
        public override string BloqueadoToText => string.Empty;
    }
}
