/*
 * Defines a unit-of-measure entity stored in the UnidadesMedida collection. The constructor
 * validates the description and symbol and indexes both for search. The entity also projects its
 * values into three other forms: a proxy, a history record and an e-commerce model. Each of these
 * copies Descricao and Sigla and uses the Id string as the reference back to this entity.
 */
using System;

using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MongoDB.Bson.Serialization.Attributes;

using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida
{
    [CollectionName("UnidadesMedida")]
    public class UnidadeMedida : EntityBase, IUnidadeMedida
    {
        /// <summary>
        /// Construtor sem argumentos para atender os frameworks de serialização
        /// e mapeamento objeto-relacional (e.g. NHibernate).
        /// </summary>
        public UnidadeMedida() : base() { }

        /// <summary>
        /// Construtor parametrizado com validações de responsabilidade da classe.
        /// </summary>
        /// <param name="descricao">Descrição da unidade de medida</param>
        /// <param name="sigla">Sigla da unidade de medida</param>
        public UnidadeMedida(String descricao, String sigla, ObjectId id = default(ObjectId))
            : base(id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            // The symbol is limited to between 1 and 6 characters.
            AssertionConcern.AssertArgumentLength(sigla, 1, 6, String.Format(Messages.exception_Invalido, "Sigla", GetType().Name));
            // The comparison ignores case, so descricao "Kg" with sigla "KG" is rejected.
            AssertionConcern.AssertArgumentFalse(descricao.ToLower().Equals(sigla.ToLower()), Messages.unidade_medida_exception_DescricaoSiglaDiferente);
            Descricao = descricao;
            Sigla = sigla;
            // Each whitespace-separated word of Descricao becomes a search term, while the symbol
            // below is added as one whole term.
            AdicionarInformacaoPesquisa(Descricao.Split(new char[] { }));
            AdicionarInformacaoPesquisa(Sigla);
        }

        public virtual string Descricao
        {
            get;
            protected set;
        }

        public virtual string Sigla
        {
            get;
            protected set;
        }

        public virtual bool IsHora
        {
            get
            {
                // The comparison is exact and case-sensitive, so only "H" counts as hours and "h"
                // does not.
                return (Sigla.Equals("H"));
            }
        }

        public virtual bool IsUnidade
        {
            get
            {
                // Both "UN" and "KU" count as unit-type symbols, and the check is case-sensitive.
                return (Sigla.Equals("UN") || Sigla.Equals("KU"));
            }
        }

        public virtual IUnidadeMedidaProxy UnidadeMedidaProxy
        {
            get
            {
                // A new proxy is built on every read of this property, and the current Id is
                // stored as a string reference.
                return UnidadeMedidaProxyFactory.Init().SetarDescricao(Descricao).SetarSigla(Sigla).SetarUnidadeMedidaReferencia(Id.ToString()).Criar();
            }
        }

        public virtual UnidadeMedidaHistorico MorfarUnidadeMedidaHistorico()
        {
            // Each of the three UnidadeMedidaProxy reads below builds its own proxy, and all three
            // are built from the same Descricao, Sigla and Id.
            return (UnidadeMedidaHistoricoFactory.Init()
                                                 .SetarSigla(UnidadeMedidaProxy.Sigla)
                                                 .SetarDescricao(UnidadeMedidaProxy.Descricao)
                                                 .SetarUnidadeMedidaReferencia(UnidadeMedidaProxy.UnidadeMedidaReferencia)
                                                 .Criar());
        }

        public virtual UnidadeMedidaEcommerce ObterUnidadeMedidaEcommerce()
        {
            // The Id string becomes the system id, Descricao becomes the e-commerce name and Sigla
            // is copied unchanged.
            return (UnidadeMedidaEcommerce.Criar()
                                          .ComIdSistema(Id.ToString())
                                          .ComNome(Descricao)
                                          .ComSigla(Sigla));
        }
    }
}
