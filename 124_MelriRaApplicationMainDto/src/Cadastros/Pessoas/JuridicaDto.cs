/*
 * Legal-entity data: several text fields and four nested records. Every field starts as
 * string.Empty or a DtoNull object, and every setter throws ArgumentNullException on null.
 * Together these guarantee that no getter on this type returns null. JuridicaDtoNull supplies the
 * variant whose reads are fixed empty values.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Registers JuridicaDtoNull with DataContractSerializer, so a member typed JuridicaDto can
    /// carry the null variant.
    /// </summary>
    [KnownType(typeof (JuridicaDtoNull))]
    public class JuridicaDto
    {
        /// <summary>
        /// The string.Empty default keeps the non-null rule true for an object that was constructed
        /// but never assigned.
        /// </summary>
        private string _nomeFantasia = string.Empty;

        public virtual string NomeFantasia
        {
            get { return _nomeFantasia; }
            set
            {
                // Null is refused rather than turned into an empty string. A caller holding a
                // possibly null string must coalesce it first, e.g. value ?? string.Empty.
                if (value == null) throw new ArgumentNullException("value");
                _nomeFantasia = value;
            }
        }

        private string _nomeDoResponsavel = string.Empty;

        public virtual string NomeDoResponsavel
        {
            get { return _nomeDoResponsavel; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _nomeDoResponsavel = value;
            }
        }

        private string _cnpj = string.Empty;

        public virtual string Cnpj
        {
            get { return _cnpj; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _cnpj = value;
            }
        }

        private string _suframa = string.Empty;

        public virtual string Suframa
        {
            get { return _suframa; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _suframa = value;
            }
        }

        /// <summary>
        /// Nested records default to their null-object types. Code can read Convenio, Seguradora,
        /// Emitente or AdministradoraCartao without a null check.
        /// </summary>
        private ConvenioDto _convenio = new ConvenioDtoNull();

        public virtual ConvenioDto Convenio
        {
            get { return _convenio; }
            set
            {
                // The null test here uses ==, whereas FornecedorDto and IEDto use ReferenceEquals
                // for object-typed properties. If ConvenioDto defines its own == operator, that
                // operator decides what counts as null.
                if (value == null) throw new ArgumentNullException("value");
                _convenio = value;
            }
        }

        private SeguradoraDto _seguradora = new SeguradoraDtoNull();

        public virtual SeguradoraDto Seguradora
        {
            get { return _seguradora; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _seguradora = value;
            }
        }

        private EmitenteDto _emitente = new EmitenteDtoNull();

        public virtual EmitenteDto Emitente
        {
            get { return _emitente; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _emitente = value;
            }
        }

        private AdministradoraCartaoDto _administradoraCartao = new AdministradoraCartaoDtoNull();

        public virtual AdministradoraCartaoDto AdministradoraCartao
        {
            get { return _administradoraCartao; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _administradoraCartao = value;
            }
        }

        private string _registroMunicipal = string.Empty;

        public virtual string RegistroMunicipal
        {
            get { return _registroMunicipal; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _registroMunicipal = value;
            }
        }
    }
}
