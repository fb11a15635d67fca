/*
 * Holds an intermediary's Cnpj and Identificador, and KnownType lets data contract serialization
 * accept the null-object subclass in place of the base.
 */
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(IntermediadorTransacaoDtoNull))]
    [NullGuard(ValidationFlags.All)]
    public class IntermediadorTransacaoDto
    {
        public virtual String Cnpj { get; set; } = String.Empty;
        public virtual String Identificador { get; set; } = String.Empty;
    }

    [NullGuard(ValidationFlags.All)]
    public class IntermediadorTransacaoDtoNull : IntermediadorTransacaoDto
    {
        /// <summary>
        /// Only the getters are overridden, so a set still runs the base setter but reads always
        /// return empty.
        /// </summary>
        public override String Cnpj => String.Empty;
        public override String Identificador => String.Empty;
    }
}
