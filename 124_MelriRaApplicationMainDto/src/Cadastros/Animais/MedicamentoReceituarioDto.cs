/*
 * Holds one Medicamento entry with its Dose, TipoAdministracao, Posologia and Observacao, and
 * builds two display strings from them. The strings start empty and reject null. Dose and
 * TipoAdministracao start as their Null subclasses and also reject null, which lets
 * MedicamentoToText read their Descricao without null checks.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    [KnownType(typeof(MedicamentoReceituarioDtoNull))]
    [NullGuard(ValidationFlags.None)]
    public class MedicamentoReceituarioDto
    {
        string medicamento = string.Empty;
        public virtual string Medicamento
        {
            get
            {
                return this.medicamento;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.MedicamentoReceituarioDto::Medicamento()' to null.");
                }
                this.medicamento = value;
            }
        }

        /// <summary>
        /// Starting with DoseDtoNull instead of null means this.Dose.Descricao in MedicamentoToText
        /// can be evaluated before any dose is assigned.
        /// </summary>
        MelriRa.Application.Main.Dto.Cadastros.Doses.DoseDto dose = new MelriRa.Application.Main.Dto.Cadastros.Doses.DoseDtoNull();
        public virtual MelriRa.Application.Main.Dto.Cadastros.Doses.DoseDto Dose
        {
            get
            {
                return this.dose;
            }
            set
            {
                // The object cast forces a reference null test that an overloaded == on DoseDto
                // cannot change.
                if ((object)value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Doses.DoseDto MelriRa.Application.Main.Dto.Cadastros.Animais.MedicamentoReceituarioDto::Dose()' to null.");
                }
                this.dose = value;
            }
        }

        MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao.TipoAdministracaoDto tipoAdministracao = new MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao.TipoAdministracaoDtoNull();
        public virtual MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao.TipoAdministracaoDto TipoAdministracao
        {
            get
            {
                return this.tipoAdministracao;
            }
            set
            {
                if ((object)value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.TipoAdministracao.TipoAdministracaoDto MelriRa.Application.Main.Dto.Cadastros.Animais.MedicamentoReceituarioDto::TipoAdministracao()' to null.");
                }
                this.tipoAdministracao = value;
            }
        }

        string posologia = string.Empty;
        public virtual string Posologia
        {
            get
            {
                return this.posologia;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.MedicamentoReceituarioDto::Posologia()' to null.");
                }
                this.posologia = value;
            }
        }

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
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.MedicamentoReceituarioDto::Observacao()' to null.");
                }
                this.observacao = value;
            }
        }
        /// <summary>
        /// Computed on each read, with no backing field or setter, so it reflects the current
        /// property values.
        /// </summary>
        public string MedicamentoToText
        {
            get
            {
                // Builds the medicine name, then the dose description in parentheses, then the
                // administration description after a dash with two spaces on each side. For
                // example, Medicamento X, Dose.Descricao 10 mg and TipoAdministracao.Descricao
                // oral give "X (10 mg)  -  oral". It reads through the virtual properties, so
                // subclass overrides are used.
                return string.Format("{0} ({1})  -  {2}", this.Medicamento, this.Dose.Descricao, this.TipoAdministracao.Descricao);
            }
        }

        public string ObservacaoToText
        {
            get
            {
                // Asks HelperIEnumerable.IsEmpty about the string. When it is not empty, the note
                // gets the "Obs: " prefix, so "em jejum" gives "Obs: em jejum".
                if (!HelperIEnumerable.IsEmpty(this.Observacao))
                {
                    return string.Format("Obs: {0}", this.Observacao);
                }

                // Otherwise Observacao is returned unchanged, without the prefix.
                return this.Observacao;
            }
        }
    }
}
