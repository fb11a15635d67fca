/*
 * Wraps a Boolean setting; BoleanoDtoNull gives an empty Titulo and a false Valor, and KnownType
 * lets data-contract serializers accept it wherever BoleanoDto is declared.
 */
using System;
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [KnownType(typeof(BoleanoDtoNull))]
    public class BoleanoDto : TipoDto
    {
        [AllowNull]
        public virtual Boolean Valor { get; set; }
    }

    public class BoleanoDtoNull : BoleanoDto
    {
        public override string Titulo { get; set; } = string.Empty;

        [AllowNull]
        public override bool Valor { get; set; } = false;
    }
}
