/*
 * Carries the data of a registered object that may be a vehicle: descriptive and vehicle strings,
 * a fuel type, a linked person, PlanoConta and CentroCusto links, and technical text fields. Every
 * settable string or reference property is backed by a private field that starts as string.Empty
 * or a Null-object instance. Each of those setters rejects null with ArgumentNullException, and
 * each getter throws InvalidOperationException if its field holds null. ToText and
 * ToTextPlacaSerial build display text from other properties. ObjetoDtoNull replaces most getters
 * with fixed empty, zero, false or freshly built Null-object values, so it can stand in for a
 * missing object.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TipoCombustivel;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Objetos
{
    /// <summary>
    /// Registers ObjetoDtoNull with DataContractSerializer, so an instance of it can be serialized
    /// or deserialized where an ObjetoDto is declared.
    /// </summary>
    [global::System.Runtime.Serialization.KnownType(typeof(ObjetoDtoNull))]
    public class ObjetoDto : EntityPersonalizadoBaseDto
    {
        /// <summary>
        /// These fields start as string.Empty rather than null, so the guarded getters below return
        /// an empty string on a new object instead of throwing.
        /// </summary>
        private string descricao = string.Empty, serial = string.Empty, placa = string.Empty, chassi = string.Empty, modelo = string.Empty, marca = string.Empty, renavam = string.Empty, cor = string.Empty;
        /// <summary>
        /// Each ObjetoDto gets its own TipoCombustivelDtoNull instance as its starting fuel type,
        /// so TipoCombustivel can be read before anything is assigned.
        /// </summary>
        private TipoCombustivelDto tipoCombustivel = new TipoCombustivelDtoNull();
        /// <summary>
        /// These start empty for the same reason as the fields above, which keeps PessoaReferencia
        /// and PessoaNome readable on a new object.
        /// </summary>
        private string pessoaReferencia = string.Empty, pessoaNome = string.Empty;
        /// <summary>
        /// Plain flag with no guard; it defaults to false, and ObjetoDtoNull always reports false.
        /// </summary>
        public virtual bool Veiculo { get; set; }

        /// <summary>
        /// Descrição do Objeto
        /// </summary>
        public virtual string Descricao
        {
            // Returns the backing field. The throw fires only if the field holds null, which this
            // class's own code avoids because it starts the field as string.Empty and the setter
            // refuses null.
            get
            {
                return this.descricao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Descricao()' is null.");
            }
            set
            {
                // Null is refused before the field is touched, so a failed assignment keeps the
                // previous value; an empty string is accepted as a normal value.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Descricao()' to null.");
                }
                this.descricao = value;
            }
        }
        /// <summary>
        /// Serial do Objeto
        /// </summary>
        public virtual string Serial
        {
            // Serial is also read by ToTextPlacaSerial, which appends it directly after Placa.
            get
            {
                return this.serial ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Serial()' is null.");
            }
            set
            {
                // Same rule as Descricao: null throws ArgumentNullException and the stored serial
                // stays unchanged.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Serial()' to null.");
                }
                this.serial = value;
            }
        }
        /// <summary>
        /// Placa do Veículo na qual o equipamento está instalado 
        /// </summary>
        public virtual string Placa
        {
            // Placa supplies the leading part of ToTextPlacaSerial's combined text.
            get
            {
                return this.placa ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Placa()' is null.");
            }
            set
            {
                // A null plate is refused here; to clear the plate, assign string.Empty.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Placa()' to null.");
                }
                this.placa = value;
            }
        }
        /// <summary>
        /// Chassi do Veículo na qual o equipamento está instalado
        /// </summary>
        public virtual string Chassi
        {
            // Chassi follows the same guarded pattern; ObjetoDtoNull reports it as empty whatever
            // was assigned.
            get
            {
                return this.chassi ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Chassi()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Chassi()' to null.");
                }
                this.chassi = value;
            }
        }
        /// <summary>
        /// Modelo do Veículo na qual o equipamento está instalado
        /// </summary>
        public virtual string Modelo
        {
            // Modelo is free text with no format check, only the null guard.
            get
            {
                return this.modelo ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Modelo()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Modelo()' to null.");
                }
                this.modelo = value;
            }
        }
        /// <summary>
        /// Marca do Veículo na qual o equipamento está instalado;
        /// </summary>
        public virtual string Marca
        {
            // Marca is stored exactly as given; nothing here trims it or checks it against Modelo.
            get
            {
                return this.marca ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Marca()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Marca()' to null.");
                }
                this.marca = value;
            }
        }
        /// <summary>
        /// Renavam do Veículo na qual o equipamento está instalado 
        /// </summary>
        public virtual string Renavam
        {
            // Renavam is kept as a string, so no digit count or check digit is validated here.
            get
            {
                return this.renavam ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Renavam()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Renavam()' to null.");
                }
                this.renavam = value;
            }
        }
        /// <summary>
        /// Cor do Veículo na qual o equipamento está instalado 
        /// </summary>
        public virtual string Cor
        {
            // Cor is free text with the same null-only validation.
            get
            {
                return this.cor ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Cor()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Cor()' to null.");
                }
                this.cor = value;
            }
        }
        /// <summary>
        /// Ano de Fabricação do Veículo na qual o equipamento está instalado 
        /// </summary>
        public virtual int AnoFabricacao { get; set; } = 0;

        /// <summary>
        /// Identificador Objeto Tipo Combustível
        /// </summary>
        public virtual TipoCombustivelDto TipoCombustivel
        {
            get
            {
                // Returns the stored fuel-type object, which is the TipoCombustivelDtoNull from
                // the field initializer until something else is assigned.
                return this.tipoCombustivel ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TipoCombustivel.TipoCombustivelDto MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::TipoCombustivel()' is null.");
            }
            set
            {
                // The (object) cast makes this a pure reference comparison, so any == operator
                // that TipoCombustivelDto might define is bypassed and only a real null reference
                // is rejected.
                if ((object)value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TipoCombustivel.TipoCombustivelDto MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::TipoCombustivel()' to null.");
                }
                this.tipoCombustivel = value;
            }
        }
        /// <summary>
        /// Display text is the description. Because Descricao is virtual, a subclass's override is
        /// what gets returned; for example, a Descricao of "Trator" gives ToText "Trator".
        /// </summary>
        public override string ToText => Descricao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::ToText()' is null.");

        /// <summary>
        /// Referencia da Pessoa
        /// </summary>
        public virtual string PessoaReferencia
        {
            // Holds a reference to a person as plain text; nothing here links it to PessoaNome or
            // checks that the two agree.
            get
            {
                return this.pessoaReferencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::PessoaReferencia()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::PessoaReferencia()' to null.");
                }
                this.pessoaReferencia = value;
            }
        }
        /// <summary>
        /// Nome da Pessoa
        /// </summary>
        public virtual string PessoaNome
        {
            get
            {
                return this.pessoaNome ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::PessoaNome()' is null.");
            }
            set
            {
                // Null is refused; an unlinked person is represented by string.Empty.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::PessoaNome()' to null.");
                }
                this.pessoaNome = value;
            }
        }
        /// <summary>
        /// Unguarded flag; false by default and fixed to false in ObjetoDtoNull.
        /// </summary>
        public virtual bool Locacao { get; set; }

        /// <summary>
        /// Count with no range check here; it starts at 0, and a negative value would be stored as
        /// given.
        /// </summary>
        public virtual int QuantidadeLocacaoMesmoPeriodo { get; set; } = 0;
        /// <summary>
        /// Starts as a PlanoContaDtoNull so PlanoConta can be read before an account is linked.
        /// ObjetoDtoNull does not override PlanoConta, so that subclass keeps reading and writing
        /// this field.
        /// </summary>
        private PlanoContaDto planoConta = new PlanoContaDtoNull();
        /// <summary>
        /// Descrição do Objeto Placa e Serial
        /// </summary>
        public virtual string ToTextPlacaSerial
        {
            get
            {
                // Joins Placa and Serial with no separator, reading both through their virtual
                // getters. For example, Placa "ABC1D23" and Serial "987" give "ABC1D23987", and an
                // empty Placa leaves only the serial.
                return string.Format("{0}{1}", (object)Placa, (object)Serial) ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::ToTextPlacaSerial()' is null.");
            }
        }
        /// <summary>
        /// Plano de Conta Relacional da Entidade
        /// </summary>
        public virtual PlanoContaDto PlanoConta
        {
            // Returns the linked PlanoConta, initially the PlanoContaDtoNull from the field
            // initializer.
            get
            {
                return this.planoConta ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Financeiros.PlanosConta.PlanoContaDto MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::PlanoConta()' is null.");
            }
            set
            {
                // A reference comparison through the object cast, so only a true null is rejected,
                // not an object that merely compares equal to null.
                if ((object)value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Financeiros.PlanosConta.PlanoContaDto MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::PlanoConta()' to null.");
                }
                this.planoConta = value;
            }
        }
        /// <summary>
        /// Starts as a CentroCustoDtoNull. Like planoConta, it is not overridden in ObjetoDtoNull,
        /// so the value stays settable and readable there.
        /// </summary>
        private CentroCustoDto centroCusto = new CentroCustoDtoNull();
        /// <summary>
        /// Centro de Custo Relacional da Entidade
        /// </summary>
        public virtual CentroCustoDto CentroCusto
        {
            get
            {
                return this.centroCusto ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Financeiros.CentrosCusto.CentroCustoDto MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::CentroCusto()' is null.");
            }
            set
            {
                // Same reference-only null check as PlanoConta's setter.
                if ((object)value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Financeiros.CentrosCusto.CentroCustoDto MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::CentroCusto()' to null.");
                }
                this.centroCusto = value;
            }
        }
        /// <summary>
        /// Stored separately from the PlanoConta object, and nothing in this class keeps the two in
        /// step, so setting one does not change the other.
        /// </summary>
        private string planoContaCodigoUnico = string.Empty;
        /// <summary>
        /// Codigo Unico relacional do Plano de Conta
        /// </summary>
        public virtual string PlanoContaCodigoUnico
        {
            get
            {
                return this.planoContaCodigoUnico ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::PlanoContaCodigoUnico()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::PlanoContaCodigoUnico()' to null.");
                }
                this.planoContaCodigoUnico = value;
            }
        }
        /// <summary>
        /// Likewise independent of the CentroCusto object; it starts empty and refuses null.
        /// </summary>
        private string centroCustoCodigoUnico = string.Empty;
        /// <summary>
        /// Codigo Unico relacional do Centro de Custo
        /// </summary>
        public virtual string CentroCustoCodigoUnico
        {
            get
            {
                return this.centroCustoCodigoUnico ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::CentroCustoCodigoUnico()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::CentroCustoCodigoUnico()' to null.");
                }
                this.centroCustoCodigoUnico = value;
            }
        }
        /// <summary>
        /// Kept as text, so no numeric parsing or unit checking happens here.
        /// </summary>
        private string cilindrada = string.Empty;
        /// <summary>
        /// Cilindrada da cadastrada do objeto
        /// </summary>
        public virtual string Cilindrada
        {
            get
            {
                return this.cilindrada ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Cilindrada()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Cilindrada()' to null.");
                }
                this.cilindrada = value;
            }
        }
        /// <summary>
        /// Free text like Cilindrada; only null is refused.
        /// </summary>
        private string potencia = string.Empty;
        /// <summary>
        /// Potencia da cadastrada do objeto
        /// </summary>
        public virtual string Potencia
        {
            get
            {
                return this.potencia ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Potencia()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Potencia()' to null.");
                }
                this.potencia = value;
            }
        }
        /// <summary>
        /// Free text, guarded against null only.
        /// </summary>
        private string motor = string.Empty;
        /// <summary>
        /// Motor da cadastrada do objeto
        /// </summary>
        public virtual string Motor
        {
            get
            {
                return this.motor ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Motor()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Motor()' to null.");
                }
                this.motor = value;
            }
        }
        /// <summary>
        /// Free text, guarded against null only; ObjetoDtoNull reports it as empty.
        /// </summary>
        private string segmento = string.Empty;
        /// <summary>
        /// Segmento da cadastrada do objeto
        /// </summary>
        public virtual string Segmento
        {
            get
            {
                return this.segmento ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Segmento()' is null.");
            }
            set
            {
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDto::Segmento()' to null.");
                }
                this.segmento = value;
            }
        }
    }
    /// <summary>
    /// Null-object version of ObjetoDto. Each override replaces only a getter, so the inherited
    /// setters still run their null checks and store into the base fields, but reads return the
    /// fixed values below. PlanoConta and CentroCusto are not overridden and behave as in the base
    /// class.
    /// </summary>
    public class ObjetoDtoNull : ObjetoDto
    {
        #region Sobrescritas

        /// <summary>
        /// Assigning Veiculo on this object still writes the base auto-property's storage, but
        /// reads keep returning false.
        /// </summary>
        public override bool Veiculo => false;

        /// <summary>
        /// Reads always return an empty string; assigning through ObjetoDto's setter still rejects
        /// null and stores the value in the field this getter ignores.
        /// </summary>
        public override string Descricao => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Descricao()' is null.");

        public override string Serial => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Serial()' is null.");

        public override string Placa => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Placa()' is null.");

        public override string Chassi => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Chassi()' is null.");

        public override string Modelo => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Modelo()' is null.");

        public override string Marca => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Marca()' is null.");

        public override string Renavam => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Renavam()' is null.");

        public override string Cor => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Cor()' is null.");

        /// <summary>
        /// AnoFabricacao is fixed at 0, which is also the base class's default, so a real object
        /// whose year was never set reads the same.
        /// </summary>
        public override int AnoFabricacao => 0;

        /// <summary>
        /// Builds a new TipoCombustivelDtoNull on every read, so two reads return different
        /// instances and changes made to one are not seen through the next read.
        /// </summary>
        public override TipoCombustivelDto TipoCombustivel => new TipoCombustivelDtoNull() ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TipoCombustivel.TipoCombustivelDto MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::TipoCombustivel()' is null.");

        public override string PessoaReferencia => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::PessoaReferencia()' is null.");

        public override string PessoaNome => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::PessoaNome()' is null.");

        /// <summary>
        /// Overridden directly rather than through Descricao, so display text is empty even if a
        /// subclass of this class changes Descricao.
        /// </summary>
        public override string ToText => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::ToText()' is null.");

        /// <summary>
        /// Returns empty directly instead of joining the overridden Placa and Serial, which would
        /// also give an empty string.
        /// </summary>
        public override string ToTextPlacaSerial => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::ToTextPlacaSerial()' is null.");

        public override bool Locacao => false;

        /// <summary>
        /// Like TipoCombustivel, this creates a fresh PersonalizadoDtoNull each time it is read.
        /// </summary>
        public override PersonalizadoDto Personalizado => new PersonalizadoDtoNull() ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado.PersonalizadoDto MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Personalizado()' is null.");

        public override string Id => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Id()' is null.");

        public override string PlanoContaCodigoUnico => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::PlanoContaCodigoUnico()' is null.");

        public override string CentroCustoCodigoUnico => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::CentroCustoCodigoUnico()' is null.");

        /// <summary>
        /// Reported as inactive regardless of what the base class stores.
        /// </summary>
        public override bool Ativo => false;

        public override int QuantidadeLocacaoMesmoPeriodo => 0;

        /// <summary>
        /// DateTime.MinValue marks the missing inclusion date.
        /// </summary>
        public override DateTime DataInclusao => DateTime.MinValue;

        /// <summary>
        /// TimeSpan.Zero is returned as the version value.
        /// </summary>
        public override TimeSpan Versao => TimeSpan.Zero;

        /// <summary>
        /// Cilindrada, Potencia, Motor and Segmento all read as empty here.
        /// </summary>
        public override string Cilindrada => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Cilindrada()' is null.");

        public override string Potencia => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Potencia()' is null.");

        public override string Motor => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Motor()' is null.");

        public override string Segmento => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Objetos.ObjetoDtoNull::Segmento()' is null.");
        #endregion
    }
}
