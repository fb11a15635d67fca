/*
 * Describes a service for data transfer: sector, image bytes, activity code, CNAE, CFPS, IBS/CBS
 * operation indicator, CBO, municipal service code, national activity breakdown and Simples
 * Nacional annex. Each reference-typed property has a backing field that starts as a Null-object
 * variant or an empty value, and its setter throws on null. As a result a new instance, and any
 * instance after later sets, never yields null from these getters. All properties are virtual so
 * ServicoDtoNull can pin them to fixed empty values. The KnownType registration lets serializers
 * accept that subtype where a ServicoDto is declared.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosFiscaisPrestacaoServico;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.ClassificacoesNacionaisAtividadesEconomicas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.IndicadoresOperacaoIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    /// <summary>
    /// DataContractSerializer only handles a derived type in place of the declared type when it is
    /// registered. This registration lets a ServicoDtoNull travel where a ServicoDto is declared.
    /// </summary>
    [KnownType(typeof(ServicoDtoNull))]
    public class ServicoDto
    {
        /// <summary>
        /// Null is rejected with ArgumentNullException. To express "no sector", assign a
        /// SetorDtoNull instead of null.
        /// </summary>
        [AllowNull]
        public virtual SetorDto Setor
        {
            get { return _setor; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _setor = value;
            }
        }

        /// <summary>
        /// An image is never null. The absence of an image is represented by a zero-length array,
        /// as in the field initializer.
        /// </summary>
        [AllowNull]
        public virtual byte[] Imagem
        {
            get { return _imagem; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _imagem = value;
            }
        }

        [AllowNull]
        public virtual CodigoAtividadeDto CodigoAtividade
        {
            get { return _codigoAtividade; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _codigoAtividade = value;
            }
        }

        [AllowNull]
        public virtual CnaeDto Cnae
        {
            get { return _cnae; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _cnae = value;
            }
        }

        [AllowNull]
        public virtual CfpsDto Cfps
        {
            get { return _cfps; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _cfps = value;
            }
        }

        [AllowNull]
        public virtual IndicadorOperacaoIbsCbsDto IndicadorOperacaoIbsCbs
        {
            get { return _indicadorOperacaoIbsCbs; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _indicadorOperacaoIbsCbs = value;
            }
        }

        [AllowNull]
        public virtual string Cbo
        {
            get { return _cbo; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _cbo = value;
            }
        }

        [AllowNull]
        public virtual string CodigoMunicipalServico
        {
            get { return _codigoMunicipalServico; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _codigoMunicipalServico = value;
            }
        }

        /// <summary>
        /// Plain flag with no guard. ServicoDtoNull does not override it, so it stays readable and
        /// writable on the null variant.
        /// </summary>
        public virtual bool ServicoPrestadoEmViaPublica { get; set; }

        [AllowNull]
        public virtual string DesdobroNacionalCodigoAtividade
        {
            get { return _desdobroNacionalCodigoAtividade; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _desdobroNacionalCodigoAtividade = value;
            }
        }

        /// <summary>
        /// Value type with no guard. Its initial value is the enum's default, not set explicitly
        /// here.
        /// </summary>
        public virtual AnexoSimplesNacional AnexoSimplesNacional { get; set; }

        /// <summary>
        /// These initializers give each reference property a non-null starting value. Callers can
        /// therefore read nested members without null checks, even before anything is assigned.
        /// </summary>
        private SetorDto _setor = new SetorDtoNull();
        private byte[] _imagem = new byte[0];
        private CodigoAtividadeDto _codigoAtividade = new CodigoAtividadeDtoNull();
        private CnaeDto _cnae = new CnaeDtoNull();
        private CfpsDto _cfps = new CfpsDtoNull();
        private IndicadorOperacaoIbsCbsDto _indicadorOperacaoIbsCbs = new IndicadorOperacaoIbsCbsDtoNull();
        private string _cbo = string.Empty;
        private string _codigoMunicipalServico = string.Empty;
        private string _desdobroNacionalCodigoAtividade = string.Empty;
    }
}
