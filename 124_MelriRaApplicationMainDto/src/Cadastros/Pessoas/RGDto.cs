/*
 * Holds an identity document (RG): its number, issuing state, issue date and issuing body, all
 * defaulting to empty values or DateTime.MinValue. Valido exposes a completeness check. RGDtoNull
 * is the null-object variant, and its getters always return those empty values.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (RGDtoNull))]
    public class RGDto
    {
        private string numero = string.Empty;
        private UFDto uf = new UFDtoNull();
        private string orgaoEmissor = string.Empty;

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual string Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual UFDto Uf
        {
            get { return uf; }
            set { uf = value; }
        }

        public virtual DateTime DataExpedicao { get; set; } = DateTime.MinValue;

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual string OrgaoEmissor
        {
            get { return orgaoEmissor; }
            set { orgaoEmissor = value; }
        }

        public bool Valido
        {
            get
            {
                // Valid only when Uf is not a UFDtoNull and both OrgaoEmissor and Numero contain
                // non-whitespace text; DataExpedicao is not checked. For example, Numero "123"
                // with OrgaoEmissor " " gives false. On an RGDtoNull, Numero is always empty, so
                // it is never valid.
                return (Uf.IsNot<UFDtoNull>())
                       && (!string.IsNullOrWhiteSpace(OrgaoEmissor))
                       && (!string.IsNullOrWhiteSpace(Numero));
            }
        }
    }

    public class RGDtoNull : RGDto
    {
        public override string Numero
        {
            get { return string.Empty; }
        }

        public override UFDto Uf
        {
            get { return new UFDtoNull(); }
        }

        public override DateTime DataExpedicao
        {
            get { return DateTime.MinValue; }
        }

        public override string OrgaoEmissor
        {
            get { return string.Empty; }
        }
    }
}
