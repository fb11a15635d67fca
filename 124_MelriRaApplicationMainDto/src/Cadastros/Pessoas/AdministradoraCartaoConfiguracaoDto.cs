/*
 * Holds several DTOs: a card-administrator configuration with only a description, its null-object
 * subclass, and a report DTO that groups a person's name, document and phone with a sequence of
 * service-credit rows. Each credit row points to a ProdutoServicoEmpresaDto, which starts as that
 * type's null object rather than null. Every string field starts empty, and every reference-typed
 * setter throws on null. As a result, readers of these DTOs never see a null string, list or
 * service, only empty values or null objects.
 */
using NullGuard;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// KnownType registers the null subclass so it can be serialized where this type is declared.
    /// </summary>
    [KnownType(typeof(AdministradoraCartaoConfiguracaoDtoNull))]
    public class AdministradoraCartaoConfiguracaoDto : EntityDto
    {
        private string descricao = string.Empty;

        public AdministradoraCartaoConfiguracaoDto()
        {
        }

        public virtual string Descricao
        {
            get { return this.descricao; }
            // Rejects null, so Descricao is always a string, possibly empty.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.descricao = value;
            }
        }

        public override string ToText
        {
            get
            {
                // The "{0}" format yields just the description, e.g. "Visa Crédito".
                return string.Format("{0}", this.Descricao);
            }
        }
    }

    /// <summary>
    /// ToText is not overridden here, but it reads the virtual Descricao, so on this subclass it
    /// returns an empty string.
    /// </summary>
    public class AdministradoraCartaoConfiguracaoDtoNull : AdministradoraCartaoConfiguracaoDto
    {
        /// <summary>
        /// Overrides the inherited EntityDto Id with an empty string.
        /// </summary>
        public override string Id
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Descricao
        {
            get
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Carries no Null subclass or KnownType, unlike the other DTOs in this file.
    /// </summary>
    public class CreditoServicoRelatorioDto
    {
        private string pessoaNome = string.Empty;
        private string pessoaDocumento = string.Empty;
        private string telefone = string.Empty;
        /// <summary>
        /// Starts as an empty List, so Creditos can be enumerated without a null check even if
        /// never set.
        /// </summary>
        private IEnumerable<CreditoServicoDto> creditos = new List<CreditoServicoDto>();

        public CreditoServicoRelatorioDto()
        {
        }

        public virtual string PessoaNome
        {
            get { return this.pessoaNome; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.pessoaNome = value;
            }
        }

        public virtual string PessoaDocumento
        {
            get { return this.pessoaDocumento; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.pessoaDocumento = value;
            }
        }

        public virtual string Telefone
        {
            get { return this.telefone; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.telefone = value;
            }
        }

        public virtual IEnumerable<CreditoServicoDto> Creditos
        {
            get { return this.creditos; }
            // Throws on null, so callers pass an empty sequence to clear the credits.
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.creditos = value;
            }
        }
    }

    [KnownType(typeof(CreditoServicoDtoNull))]
    public class CreditoServicoDto
    {
        /// <summary>
        /// Starts as the service's null object, so Servico.* reads work before any service is
        /// assigned.
        /// </summary>
        private ProdutosServicos.ProdutoServicoEmpresaDto servico = new ProdutosServicos.ProdutoServicoEmpresaDtoNull();
        private string servicoReferencia = string.Empty;
        /// <summary>
        /// The credit quantity is kept as a string, so no numeric range is checked here.
        /// </summary>
        private string quantidadeCredito = string.Empty;

        public CreditoServicoDto()
        {
        }

        public virtual ProdutosServicos.ProdutoServicoEmpresaDto Servico
        {
            get { return this.servico; }
            set
            {
                // The cast to object makes this a reference null test that bypasses any ==
                // operator defined on the DTO type.
                if ((object)value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.servico = value;
            }
        }

        public virtual string ServicoReferencia
        {
            get { return this.servicoReferencia; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.servicoReferencia = value;
            }
        }

        public virtual string QuantidadeCredito
        {
            get { return this.quantidadeCredito; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.quantidadeCredito = value;
            }
        }

        /// <summary>
        /// Preco has no guard and defaults to 0 when never set.
        /// </summary>
        public virtual decimal Preco { get; set; }
    }
}
