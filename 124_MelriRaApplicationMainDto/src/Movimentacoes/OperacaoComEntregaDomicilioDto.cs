/*
 * Holds CpfEntregador, NomeEntregador and an Endereco for a delivery. Its null-object subclass
 * returns empty values for all three whatever is assigned.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(OperacaoComEntregaDomicilioDtoNull))]
    [NullGuard(ValidationFlags.All)]
    public class OperacaoComEntregaDomicilioDto
    {
        public virtual String CpfEntregador { get; set; } = String.Empty;
        public virtual String NomeEntregador { get; set; } = String.Empty;
        public virtual EnderecoDto Endereco { get; set; } = new EnderecoDtoNull();
    }

    [NullGuard(ValidationFlags.All)]
    public class OperacaoComEntregaDomicilioDtoNull : OperacaoComEntregaDomicilioDto
    {
        public override String CpfEntregador => String.Empty;
        public override String NomeEntregador => String.Empty;
        /// <summary>
        /// Each read builds a new EnderecoDtoNull, so no address that is assigned or changed is
        /// ever seen through this getter.
        /// </summary>
        public override EnderecoDto Endereco => new EnderecoDtoNull();
    }
}
