/*
 * Holds one commission entry: a person, a base amount, a percentage, a status, reference strings
 * and related persons. A null-object subclass stands for a missing entry. Person-typed members
 * start as PessoaDtoNull and strings start empty, so callers can read through nested members
 * without null checks. ComissaoDtoNull overrides every virtual property to return defaults,
 * including Ativo, Versao, Id and DataInclusao inherited from EntityDto. DataRecebimento and
 * DescricaoSituacao are not virtual, so they keep the base behaviour even on the null object.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.Comissoes
{
    [KnownType(typeof(ComissaoDtoNull))]
    public class ComissaoDto : EntityDto
    {
        public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();

        public virtual decimal BaseCalculo { get; set; }

        public virtual decimal Percentual { get; set; }

        public virtual SituacaoComissao Situacao { get; set; }

        public virtual string MovimentacaoReferencia { get; set; } = string.Empty;

        public virtual PessoaDto Colaborador { get; set; } = new PessoaDtoNull();

        public DateTime DataRecebimento { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Recomputed on every read from the current Situacao through HelperEnum. On
        /// ComissaoDtoNull, Situacao is overridden, so this describes the enum's default value.
        /// </summary>
        public string DescricaoSituacao => HelperEnum.RetornarDescricao(Situacao);

        public virtual string ReceberReferencia { get; set; } = string.Empty;

        /// <summary>
        /// The namespace-qualified name is required here. Inside this namespace a bare ComissaoDto
        /// would resolve to this class itself, not to the Cadastros.Pessoas type used for the
        /// commission kind.
        /// </summary>
        public virtual Cadastros.Pessoas.ComissaoDto TipoComissao { get; set; } = new Cadastros.Pessoas.ComissaoDtoNull();

        public virtual string DocumentoReferencia { get; set; } = string.Empty;

        public virtual PessoaDto Empresa { get; set; } = new PessoaDtoNull();

        public virtual decimal Valor { get; set; }

        public virtual bool AbatimentoComissao { get; set; }
    }

    public class ComissaoDtoNull : ComissaoDto
    {
        public override string DocumentoReferencia
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Each read builds a new PessoaDtoNull, so two reads of Empresa are never the same
        /// reference. Pessoa, Colaborador and TipoComissao behave the same way. Values assigned
        /// through the inherited setter are never returned.
        /// </summary>
        public override PessoaDto Empresa
        {
            get
            {
                return new PessoaDtoNull();
            }
        }

        public override decimal Valor
        {
            get
            {
                return default(decimal);
            }
        }

        public override Cadastros.Pessoas.ComissaoDto TipoComissao
        {
            get
            {
                return new Cadastros.Pessoas.ComissaoDtoNull();
            }
        }

        public override PessoaDto Pessoa
        {
            get
            {
                return new PessoaDtoNull();
            }
        }

        public override decimal BaseCalculo
        {
            get
            {
                return default(decimal);
            }
        }

        public override decimal Percentual
        {
            get
            {
                return default(decimal);
            }
        }

        public override SituacaoComissao Situacao
        {
            get
            {
                return default(SituacaoComissao);
            }
        }

        public override PessoaDto Colaborador
        {
            get
            {
                return new PessoaDtoNull();
            }
        }

        public override string MovimentacaoReferencia
        {
            get
            {
                return string.Empty;
            }
        }

        public override string ReceberReferencia
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// These four members come from EntityDto, which must declare them overridable for this to
        /// compile. They make an entry's active flag, version, Id and inclusion date read as
        /// defaults too.
        /// </summary>
        public override bool Ativo
        {
            get
            {
                return default(bool);
            }
        }

        public override TimeSpan Versao
        {
            get
            {
                return default(TimeSpan);
            }
        }

        public override string Id
        {
            get
            {
                return string.Empty;
            }
        }

        public override DateTime DataInclusao
        {
            get
            {
                return default(DateTime);
            }
        }

        public override bool AbatimentoComissao
        {
            get
            {
                return default(bool);
            }
        }
    }
}
