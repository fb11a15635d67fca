/*
 * Defines the Kit entity, stored in the "Kits" collection, which groups ItemKit entries under a
 * description and an optional internal code. The full constructor checks the description, stores
 * the flags, registers the description words and the code as search terms, and then keeps the
 * items. The parameterless constructor leaves everything unset. PreencherProdutoServicoEmpresa
 * later asks each item to attach its company product record.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Enums;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits
{
    [CollectionName("Kits")]
    public class Kit : Entity
    {
        #region Construtores

        public Kit(bool utilizarPrecoDosItensAoVender, string descricao, IEnumerable<ItemKit> itens,
         string codigoInterno = null, bool enviarParaBalanca = false, bool ativo = true, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
            : base(ativo, versao, id)
        {
            // The description must have at least one character.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
                            String.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));

            UtilizarPrecoDosItensAoVender = utilizarPrecoDosItensAoVender;
            Descricao = descricao;
            CodigoInterno = codigoInterno.IsEmptyUseNull();
            EnviarParaBalanca = enviarParaBalanca;

            // Split() with no arguments breaks on whitespace, so "Kit Churrasco Grande" gives
            // three search terms.
            AdicionarInformacaoPesquisa(Descricao.Split());
            AdicionarInformacaoPesquisa(CodigoInterno);

            Itens = itens.ToListEmptyWhenNull();
        }

        public Kit()
        {
        }
        #endregion Construtores

        #region Propriedades

        public virtual bool UtilizarPrecoDosItensAoVender { get; protected set; }
        public virtual string Descricao { get; protected set; }
        [Infrastructure.Crosscutting.Attribute.UniqueProperty("CodigoInterno")]
        public virtual string CodigoInterno { get; protected set; }
        public virtual bool EnviarParaBalanca { get; protected set; }
        public virtual IEnumerable<ItemKit> Itens { get; protected set; }

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Adds the new code to the search terms; this method does not remove terms added earlier.
        /// </summary>
        public virtual void SetarCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno.IsEmptyUseNull();
            AdicionarInformacaoPesquisa(CodigoInterno);
        }

        /// <summary>
        /// Each item takes the record whose ProdutoServicoReferencia equals its ProdutoReferencia.
        /// When a match is found and the item's price is zero, the item takes PrecoVendaVigente.
        /// Itens is unset after the parameterless constructor.
        /// </summary>
        public virtual void PreencherProdutoServicoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            foreach (ItemKit item in Itens)
            {
                item.PreencherProdutoServicoEmpresa(produtosServicosEmpresa);
            }
        }

        #endregion Métodos
    }
}
