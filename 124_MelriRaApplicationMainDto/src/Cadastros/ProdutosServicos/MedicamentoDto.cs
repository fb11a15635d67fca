/*
 * Holds a medicine's registration codes, formula, laboratory, active ingredient, classifications
 * and two decimal prices. Each string starts empty and each related DTO starts as its Null
 * variant. Every reference setter throws ArgumentNullException on null, so consumers can read
 * nested members such as TipoMedicamento without null checks. The two decimal prices are plain
 * auto-properties that default to zero and accept any value, negatives included. KnownType
 * registers MedicamentoDtoNull so a data-contract serializer can carry it where MedicamentoDto is
 * expected. Unlike LoteDto, this class declares no base class.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos {
    [KnownType(typeof(MedicamentoDtoNull))]
    public class MedicamentoDto {

        /// <summary>
        /// Strings start empty rather than null, and the setter keeps it that way, so callers can
        /// compare or test length without a null check.
        /// </summary>
        private string registroMinisterioSaude = string.Empty;

        public virtual string RegistroMinisterioSaude {
            get {
                return this.registroMinisterioSaude;
            }
            // Null raises ArgumentNullException naming "value"; an empty string is accepted, so a
            // field is cleared by assigning string.Empty.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.registroMinisterioSaude = value;
            }
        }

        /// <summary>
        /// Follows the same empty-start, null-rejecting rule as RegistroMinisterioSaude; no format
        /// or length check is made on the code.
        /// </summary>
        private string codigoAbcFarma = string.Empty;

        public virtual string CodigoAbcFarma {
            get {
                return this.codigoAbcFarma;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.codigoAbcFarma = value;
            }
        }

        private string codigoGuiaDaFarmacia = string.Empty;

        public virtual string CodigoGuiaDaFarmacia {
            get {
                return this.codigoGuiaDaFarmacia;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.codigoGuiaDaFarmacia = value;
            }
        }

        /// <summary>
        /// The formula is stored as free text with no parsing; only null is refused.
        /// </summary>
        private string formula = string.Empty;

        public virtual string Formula {
            get {
                return this.formula;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.formula = value;
            }
        }

        /// <summary>
        /// The Null variant is created once per instance here, so an unset medicine type is a real
        /// object whose members can be read rather than null.
        /// </summary>
        private TipoMedicamentoDto tipoMedicamento = new TipoMedicamentoDtoNull();

        public virtual TipoMedicamentoDto TipoMedicamento {
            get {
                return this.tipoMedicamento;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.tipoMedicamento = value;
            }
        }

        private ClasseTerapeuticaDto classeTerapeutica = new ClasseTerapeuticaDtoNull();

        public virtual ClasseTerapeuticaDto ClasseTerapeutica {
            get {
                return this.classeTerapeutica;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.classeTerapeutica = value;
            }
        }

        /// <summary>
        /// Follows the same Null-object default as TipoMedicamento; replacing it requires a
        /// non-null instance.
        /// </summary>
        private UnidadeMedidaMedicamentoDto unidadeMedidaMedicamento = new UnidadeMedidaMedicamentoDtoNull();

        public virtual UnidadeMedidaMedicamentoDto UnidadeMedidaMedicamento {
            get {
                return this.unidadeMedidaMedicamento;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.unidadeMedidaMedicamento = value;
            }
        }

        private UsoProlongadoDto usoProlongado = new UsoProlongadoDtoNull();

        public virtual UsoProlongadoDto UsoProlongado {
            get {
                return this.usoProlongado;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.usoProlongado = value;
            }
        }

        /// <summary>
        /// Laboratorio and PrincipioAtivo are plain text rather than related DTOs, so they carry no
        /// link to other records.
        /// </summary>
        private string laboratorio = string.Empty;

        public virtual string Laboratorio {
            get {
                return this.laboratorio;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.laboratorio = value;
            }
        }

        private string principioAtivo = string.Empty;

        public virtual string PrincipioAtivo {
            get {
                return this.principioAtivo;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.principioAtivo = value;
            }
        }

        /// <summary>
        /// Starts as DCBAnvisaDtoNull like the other related DTOs; the setter accepts any non-null
        /// instance.
        /// </summary>
        private DCBAnvisaDto denominacaoComumBrasileiraAnvisa = new DCBAnvisaDtoNull();

        public virtual DCBAnvisaDto DenominacaoComumBrasileiraAnvisa {
            get {
                return this.denominacaoComumBrasileiraAnvisa;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.denominacaoComumBrasileiraAnvisa = value;
            }
        }

        /// <summary>
        /// There is no guard here: the default is 0 and negative values are kept as assigned.
        /// </summary>
        public virtual decimal PrecoMaximoConsumidor { get; set; }

        /// <summary>
        /// Empty by default; the class does not tie this reason to any other field.
        /// </summary>
        private string motivoIsencaoAnvisa = string.Empty;

        public virtual string MotivoIsencaoAnvisa {
            get {
                return this.motivoIsencaoAnvisa;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Este campo não pode ser null.");
                }
                this.motivoIsencaoAnvisa = value;
            }
        }

        /// <summary>
        /// Like PrecoMaximoConsumidor, defaults to 0 with no range check.
        /// </summary>
        public virtual decimal PrecoUnitarioApresentacaoReferenciaBolsaFamilia { get; set; }

    }
}
