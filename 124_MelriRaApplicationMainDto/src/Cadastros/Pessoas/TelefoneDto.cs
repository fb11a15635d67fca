/*
 * Holds a phone number with its extension, carrier and contact, all starting as empty strings, and
 * joins them into ToText. TelefoneDtoNull returns empty strings from every getter, including
 * ToText.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (TelefoneDtoNull))]
    public class TelefoneDto
    {
        private string numero = string.Empty;
        private string ramal = string.Empty;
        private string operadora = string.Empty;
        private string contato = string.Empty;

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual string Numero
        {
            get { return numero; }
            set { numero = value; }
        }

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual string Ramal
        {
            get { return ramal; }
            set { ramal = value; }
        }

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual string Operadora
        {
            get { return operadora; }
            set { operadora = value; }
        }

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual string Contato
        {
            get { return contato; }
            set { contato = value; }
        }

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual string ToText
        {
            // Ramal and Operadora are placed with no space between them. Numero "3333-0000", Ramal
            // "12", Operadora "X" and Contato "Loja" give "3333-0000 12X Loja". With all fields
            // empty this yields two spaces, unlike the null variant's empty string.
            get { return string.Format("{0} {1}{2} {3}", Numero, Ramal, Operadora, Contato); }
        }
    }

    public class TelefoneDtoNull : TelefoneDto
    {
        public override string Numero
        {
            get { return string.Empty; }
        }

        public override string Ramal
        {
            get { return string.Empty; }
        }

        public override string Operadora
        {
            get { return string.Empty; }
        }

        public override string Contato
        {
            get { return string.Empty; }
        }

        public override string ToText
        {
            // Overridden so the null object gives an empty string instead of the two spaces the
            // base format would produce.
            get { return string.Empty; }
        }
    }
}
