/*
 * Records one weighing: a decimal Peso, its DataPesagem, an Observacao and a Usuario. The two
 * strings start empty and their setters throw ArgumentNullException on null, while Peso and
 * DataPesagem accept any value.
 */
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    [KnownType(typeof(PesagemDtoNull))]
    [NullGuard(ValidationFlags.None)]
    public class PesagemDto
    {
        /// <summary>
        /// Peso has no unit, sign or range check, so zero or negative values are stored as given,
        /// and a new instance starts at 0.
        /// </summary>
        public virtual decimal Peso { get; set; }
        public virtual DateTime DataPesagem { get; set; } = DateTime.MinValue;

        string observacao = string.Empty;
        public virtual string Observacao
        {
            get
            {
                return this.observacao;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.PesagemDto::Observacao()' to null.");
                }
                this.observacao = value;
            }
        }

        string usuario = string.Empty;
        /// <summary>
        /// Usuario is plain text, and nothing here links it to a user record.
        /// </summary>
        public virtual string Usuario
        {
            get
            {
                return this.usuario;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.PesagemDto::Usuario()' to null.");
                }
                this.usuario = value;
            }
        }
    }
}
