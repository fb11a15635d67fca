/*
 * Holds a Receituario: Observacao, a Veterinario with VeterinarioReferencia, DataEmissao, the
 * MedicamentoReceituarioDto entries and a ControleEspecial flag rendered as text. String and
 * reference properties start non-null and their setters throw ArgumentNullException on null. A
 * consumer can therefore iterate MedicamentoReceituario or read Veterinario without checking for
 * null.
 */
using NullGuard;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    [KnownType(typeof(ReceituarioDtoNull))]
    [NullGuard(ValidationFlags.None)]
    public class ReceituarioDto
    {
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
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ReceituarioDto::Observacao()' to null.");
                }
                this.observacao = value;
            }
        }

        /// <summary>
        /// A PessoaDtoNull stands in until a real veterinarian is assigned, keeping Veterinario
        /// non-null from construction.
        /// </summary>
        MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto veterinario = new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull();
        public virtual MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto Veterinario
        {
            get
            {
                return this.veterinario;
            }
            set
            {
                if ((object)value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto MelriRa.Application.Main.Dto.Cadastros.Animais.ReceituarioDto::Veterinario()' to null.");
                }
                this.veterinario = value;
            }
        }

        string veterinarioReferencia = string.Empty;
        public virtual string VeterinarioReferencia
        {
            get
            {
                return this.veterinarioReferencia;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ReceituarioDto::VeterinarioReferencia()' to null.");
                }
                this.veterinarioReferencia = value;
            }
        }
        /// <summary>
        /// DataEmissao starts at DateTime.MinValue and is not checked against any other date.
        /// </summary>
        public virtual DateTime DataEmissao { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Starts as an empty List of MedicamentoReceituarioDtoNull, exposed as IEnumerable of
        /// MedicamentoReceituarioDto through covariance. Nothing here adds to it, so a new instance
        /// has zero entries.
        /// </summary>
        System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Cadastros.Animais.MedicamentoReceituarioDto> medicamentoReceituario = new List<MedicamentoReceituarioDtoNull>();
        public virtual System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Cadastros.Animais.MedicamentoReceituarioDto> MedicamentoReceituario
        {
            get
            {
                return this.medicamentoReceituario;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Cadastros.Animais.MedicamentoReceituarioDto> MelriRa.Application.Main.Dto.Cadastros.Animais.ReceituarioDto::MedicamentoReceituario()' to null.");
                }
                // The sequence is stored as given, not copied or materialised. A lazy query
                // assigned here is therefore re-enumerated on every read and sees later changes to
                // its source.
                this.medicamentoReceituario = value;
            }
        }
        public virtual bool ControleEspecial { get; set; }

        public string ControleEspecialToText
        {
            get
            {
                // ControleEspecial false gives "Não" and true gives "Sim". The text is fixed
                // Portuguese and is recomputed on each read.
                if (this.ControleEspecial == false)
                {
                    return "Não";
                }

                else
                {
                    return "Sim";
                }
            }
        }
    }
}
