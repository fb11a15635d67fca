/*
 * Holds the data for an ImpressoAtestado: a Veterinario with VeterinarioReferencia, an
 * AtestadoTransito flag, the Antirabica, InternoAntiparasitario and ExternoAntiparasitario groups,
 * free-text fields and a generic title and body. Every string property starts as an empty string
 * and the reference property starts as a ready object. Each of their setters throws
 * ArgumentNullException on null, so a reader never meets null through them. Date properties start
 * at DateTime.MinValue. All members are virtual, so a subclass can replace their getters, as
 * ConsultaDtoNull does for ConsultaDto.
 */
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Animais
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept an ImpressoAtestadoDtoNull wherever this type
    /// is declared, so the placeholder subclass is not rejected as an unknown type.
    /// ValidationFlags.None turns off NullGuard's automatic checks for the class, which is why each
    /// setter below holds its own explicit null test.
    /// </summary>
    [KnownType(typeof(ImpressoAtestadoDtoNull))]
    [NullGuard(ValidationFlags.None)]
    public class ImpressoAtestadoDto
    {
        /// <summary>
        /// Auto-property with no initializer, so it starts false. It has no guard because a bool
        /// cannot be null.
        /// </summary>
        public virtual bool AtestadoTransito { get; set; }

        /// <summary>
        /// Starts as a PessoaDtoNull rather than null, so Veterinario can be dereferenced before
        /// any veterinarian has been assigned.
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
                // Casting to object makes this a reference comparison, so an equality operator
                // overloaded on PessoaDto cannot affect the null test.
                if ((object)value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::Veterinario()' to null.");
                }
                // Stores the reference as passed, not a copy, so later changes made to that
                // PessoaDto object are visible through this property.
                this.veterinario = value;
            }
        }

        /// <summary>
        /// Empty string is the starting value. The setter below refuses null but accepts an empty
        /// or whitespace string, and it checks neither length nor format.
        /// </summary>
        string veterinarioReferencia = string.Empty;
        public virtual string VeterinarioReferencia
        {
            get
            {
                return this.veterinarioReferencia;
            }
            set
            {
                // Passing null raises ArgumentNullException with parameter name value and a
                // message naming the property. The field keeps its previous value because the
                // assignment is never reached.
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::VeterinarioReferencia()' to null.");
                }
                this.veterinarioReferencia = value;
            }
        }

        /// <summary>
        /// The Antirabica group, from this field through LoteAntirabica, follows the same pattern:
        /// its strings start empty and reject null, and its dates start at DateTime.MinValue.
        /// </summary>
        string laboratorioAntirabica = string.Empty;
        public virtual string LaboratorioAntirabica
        {
            get
            {
                return this.laboratorioAntirabica;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::LaboratorioAntirabica()' to null.");
                }
                this.laboratorioAntirabica = value;
            }
        }

        string nomeComercialAntirabica = string.Empty;
        public virtual string NomeComercialAntirabica
        {
            get
            {
                return this.nomeComercialAntirabica;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::NomeComercialAntirabica()' to null.");
                }
                this.nomeComercialAntirabica = value;
            }
        }
        /// <summary>
        /// DateTime.MinValue equals default(DateTime), so this initializer states the starting
        /// value explicitly without changing it. A date that is never set reads as
        /// DateTime.MinValue, and callers can compare against that to detect it.
        /// </summary>
        public virtual DateTime DataAplicacaoAntirabica { get; set; } = DateTime.MinValue;
        /// <summary>
        /// No ordering between DataAplicacaoAntirabica and DataValidadeAntirabica is checked here,
        /// so each can be set to any DateTime independently.
        /// </summary>
        public virtual DateTime DataValidadeAntirabica { get; set; } = DateTime.MinValue;

        string loteAntirabica = string.Empty;
        public virtual string LoteAntirabica
        {
            get
            {
                return this.loteAntirabica;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::LoteAntirabica()' to null.");
                }
                this.loteAntirabica = value;
            }
        }

        /// <summary>
        /// The InternoAntiparasitario fields match the ExternoAntiparasitario fields further down
        /// one for one: Laboratorio, NomeComercial, DataAplicacao and PrincipioAtivo, each guarded
        /// the same way. Unlike the Antirabica group, both of these groups have PrincipioAtivo and
        /// have no validity date or Lote.
        /// </summary>
        string laboratorioInternoAntiparasitario = string.Empty;
        public virtual string LaboratorioInternoAntiparasitario
        {
            get
            {
                return this.laboratorioInternoAntiparasitario;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::LaboratorioInternoAntiparasitario()' to null.");
                }
                this.laboratorioInternoAntiparasitario = value;
            }
        }

        string nomeComercialInternoAntiparasitario = string.Empty;
        public virtual string NomeComercialInternoAntiparasitario
        {
            get
            {
                return this.nomeComercialInternoAntiparasitario;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::NomeComercialInternoAntiparasitario()' to null.");
                }
                this.nomeComercialInternoAntiparasitario = value;
            }
        }
        /// <summary>
        /// This group keeps only an application date, with no validity date, and it starts at
        /// DateTime.MinValue like the other dates.
        /// </summary>
        public virtual DateTime DataAplicacaoInternoAntiparasitario { get; set; } = DateTime.MinValue;

        string principioAtivoInternoAntiparasitario = string.Empty;
        public virtual string PrincipioAtivoInternoAntiparasitario
        {
            get
            {
                return this.principioAtivoInternoAntiparasitario;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::PrincipioAtivoInternoAntiparasitario()' to null.");
                }
                this.principioAtivoInternoAntiparasitario = value;
            }
        }

        /// <summary>
        /// The ExternoAntiparasitario fields are stored separately from the Interno ones, so
        /// setting one group never touches the other.
        /// </summary>
        string laboratorioExternoAntiparasitario = string.Empty;
        public virtual string LaboratorioExternoAntiparasitario
        {
            get
            {
                return this.laboratorioExternoAntiparasitario;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::LaboratorioExternoAntiparasitario()' to null.");
                }
                this.laboratorioExternoAntiparasitario = value;
            }
        }

        string nomeComercialExternoAntiparasitario = string.Empty;
        public virtual string NomeComercialExternoAntiparasitario
        {
            get
            {
                return this.nomeComercialExternoAntiparasitario;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::NomeComercialExternoAntiparasitario()' to null.");
                }
                this.nomeComercialExternoAntiparasitario = value;
            }
        }
        public virtual DateTime DataAplicacaoExternoAntiparasitario { get; set; } = DateTime.MinValue;

        string principioAtivoExternoAntiparasitario = string.Empty;
        public virtual string PrincipioAtivoExternoAntiparasitario
        {
            get
            {
                return this.principioAtivoExternoAntiparasitario;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::PrincipioAtivoExternoAntiparasitario()' to null.");
                }
                this.principioAtivoExternoAntiparasitario = value;
            }
        }

        /// <summary>
        /// InformacoesAdicionais, AtestoAnimalVacinado and Revacinar are free text. Revacinar is a
        /// string, not a DateTime, so whatever is stored is kept exactly as given and is never
        /// parsed.
        /// </summary>
        string informacoesAdicionais = string.Empty;
        public virtual string InformacoesAdicionais
        {
            get
            {
                return this.informacoesAdicionais;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::InformacoesAdicionais()' to null.");
                }
                this.informacoesAdicionais = value;
            }
        }

        string atestoAnimalVacinado = string.Empty;
        public virtual string AtestoAnimalVacinado
        {
            get
            {
                return this.atestoAnimalVacinado;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::AtestoAnimalVacinado()' to null.");
                }
                this.atestoAnimalVacinado = value;
            }
        }

        string revacinar = string.Empty;
        public virtual string Revacinar
        {
            get
            {
                return this.revacinar;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::Revacinar()' to null.");
                }
                this.revacinar = value;
            }
        }
        /// <summary>
        /// DataInclusao is the only date outside the product groups. Like the others, it can be set
        /// at any time and starts at DateTime.MinValue.
        /// </summary>
        public virtual DateTime DataInclusao { get; set; } = DateTime.MinValue;

        /// <summary>
        /// ConteudoImpressoGenerico and TituloImpressoGenerico hold a body and a title as plain
        /// strings, with no markup, length or content rule beyond the null check.
        /// </summary>
        string conteudoImpressoGenerico = string.Empty;
        public virtual string ConteudoImpressoGenerico
        {
            get
            {
                return this.conteudoImpressoGenerico;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::ConteudoImpressoGenerico()' to null.");
                }
                this.conteudoImpressoGenerico = value;
            }
        }

        string tituloImpressoGenerico = string.Empty;
        public virtual string TituloImpressoGenerico
        {
            get
            {
                return this.tituloImpressoGenerico;
            }
            set
            {
                // Same null rule as the other strings: assigning null throws and leaves the
                // previous title in place.
                if (value == null)
                {
                    throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Animais.ImpressoAtestadoDto::TituloImpressoGenerico()' to null.");
                }
                this.tituloImpressoGenerico = value;
            }
        }
    }
}
