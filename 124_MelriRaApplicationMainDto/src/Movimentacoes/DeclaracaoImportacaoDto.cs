/*
 * Holds an import declaration's data as a DTO, with a null-object subclass. Every string, UF,
 * code-description and collection property starts with a non-null default, and its setter throws
 * ArgumentNullException on null, so readers never see null. DeclaracaoImportacaoDtoNull replaces
 * each property with a fixed empty value. KnownType lets a data-contract serializer accept that
 * subclass where the base type is declared.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using NClone.MetadataProviders;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(DeclaracaoImportacaoDtoNull))]
    public class DeclaracaoImportacaoDto
    {
        /// <summary>
        /// Starting empty keeps Numero non-null even when it is never assigned, and the setter
        /// below keeps that rule for later writes. The other string fields follow the same pattern.
        /// </summary>
        private string _numero = string.Empty;
        public virtual string Numero
        {
            get { return _numero; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _numero = value;
            }
        }

        /// <summary>
        /// Defaults to the local clock time at construction, not to MinValue.
        /// DeclaracaoImportacaoDtoNull reports DateTime.MinValue instead.
        /// </summary>
        public virtual DateTime Data { get; set; } = DateTime.Now;

        private string _localDesembaraco = string.Empty;
        public virtual string LocalDesembaraco
        {
            get { return _localDesembaraco; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _localDesembaraco = value;
            }
        }

        /// <summary>
        /// Starts as a UFDtoNull object rather than null, so member access on Uf works before any
        /// assignment.
        /// </summary>
        private UFDto _uf = new UFDtoNull();
        public virtual UFDto Uf
        {
            get { return _uf; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _uf = value;
            }
        }

        public virtual DateTime DataDesembaraco { get; set; } = DateTime.Now;

        private CodigoDescricaoDto _tipoViaTransporte = new CodigoDescricaoDto();
        public virtual CodigoDescricaoDto TipoViaTransporte
        {
            get { return _tipoViaTransporte; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _tipoViaTransporte = value;
            }
        }

        /// <summary>
        /// Plain decimal with no guard, so it starts at zero.
        /// </summary>
        public virtual decimal ValorAdicionalFreteMarinhaMercante { get; set; }

        private CodigoDescricaoDto _tipoIntermedio = new CodigoDescricaoDto();
        public virtual CodigoDescricaoDto TipoIntermedio
        {
            get { return _tipoIntermedio; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _tipoIntermedio = value;
            }
        }

        private string _cnpjAdquirenteEncomendante = string.Empty;
        public virtual string CnpjAdquirenteEncomendante
        {
            get { return _cnpjAdquirenteEncomendante; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _cnpjAdquirenteEncomendante = value;
            }
        }

        private string _cpfAdquirenteEncomendante = string.Empty;
        public virtual string CpfAdquirenteEncomendante
        {
            get { return _cpfAdquirenteEncomendante; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _cpfAdquirenteEncomendante = value;
            }
        }

        private UFDto _ufAdquirenteEncomendante = new UFDtoNull();
        public virtual UFDto UfAdquirenteEncomendante
        {
            get { return _ufAdquirenteEncomendante; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _ufAdquirenteEncomendante = value;
            }
        }

        /// <summary>
        /// A List of AdicaoDtoNull can be stored here because IEnumerable&lt;T&gt; is covariant.
        /// The list starts empty, so Adicoes yields no items rather than null.
        /// </summary>
        private IEnumerable<AdicaoDto> _adicoes = new List<AdicaoDtoNull>();
        /// <summary>
        /// Tells NClone to apply its Copy replication behaviour to this collection when the object
        /// is replicated.
        /// </summary>
        [CustomReplicationBehavior(ReplicationBehavior.Copy)]
        public virtual IEnumerable<AdicaoDto> Adicoes
        {
            get { return _adicoes; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _adicoes = value;
            }
        }

        private string _codigoExportador = string.Empty;
        public virtual string CodigoExportador
        {
            get { return _codigoExportador; }
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                _codigoExportador = value;
            }
        }
    }

    /// <summary>
    /// Each override has only a getter, so assigning a property still runs the base setter, with
    /// its null check, and stores the value in the base field. Reads, however, always return the
    /// fixed value here.
    /// </summary>
    public class DeclaracaoImportacaoDtoNull : DeclaracaoImportacaoDto
    {
        public override string Numero => string.Empty;
        public override DateTime Data => DateTime.MinValue;
        public override string LocalDesembaraco => string.Empty;
        /// <summary>
        /// Builds a new UFDtoNull on every read, so two reads of Uf are different instances.
        /// TipoViaTransporte, TipoIntermedio, UfAdquirenteEncomendante and Adicoes behave the same
        /// way.
        /// </summary>
        public override UFDto Uf => new UFDtoNull();
        public override DateTime DataDesembaraco => DateTime.MinValue;
        public override CodigoDescricaoDto TipoViaTransporte => new CodigoDescricaoDto();
        public override decimal ValorAdicionalFreteMarinhaMercante => decimal.Zero;
        public override CodigoDescricaoDto TipoIntermedio => new CodigoDescricaoDto();
        public override string CnpjAdquirenteEncomendante => string.Empty;
        public override string CpfAdquirenteEncomendante => string.Empty;
        public override UFDto UfAdquirenteEncomendante => new UFDtoNull();
        public override IEnumerable<AdicaoDto> Adicoes => new List<AdicaoDtoNull>();
        public override string CodigoExportador => string.Empty;
    }
}
