/*
 * Models a quick menu owned by one company, holding a description, optional printer, image, menu
 * items, iFood settings and display flags. The full constructor requires at least one item and a
 * non-default company reference. It stores the printer with its id and registers the description's
 * words for search. The Preencher methods walk the items and their menu groups to pass price
 * tables, company products and menu groups down to them. The iFood settings also receive the price
 * tables. The order number is kept only in a private field that AdicionarOrdem sets and ObterOrdem
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    [CollectionName("MenusRapido")]
    public class MenuRapido : Entity, IEntityEmpresa
    {
        private int _ordem;

        #region 9 - Construtores [Protected e/ou Private]
        public MenuRapido() { }

        public MenuRapido(ObjectId empresaReferencia, string descricao, Impressora impressora,
            byte[] imagem, IEnumerable<ItemMenuRapido> itensMenu, bool mostrarDeliveryOnline, bool mostrarPedirMenu,
            IfoodMenuRapido ifood, string caracteristica, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            var itensMenuList = itensMenu.ToListEmptyWhenNull();

            // At least one item is required, and the message reuses the not-null text even when
            // the list is merely empty; the company reference must also be non-default.
            AssertionConcern.AssertArgumentTrue(itensMenuList.Any(), string.Format(Messages.exception_NaoPodeSerNulo, nameof(itensMenu), GetType().Name));
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, nameof(EmpresaReferencia), GetType().Name));

            EmpresaReferencia = empresaReferencia;
            Descricao = descricao;
            Imagem = imagem;
            ItensMenuRapido = itensMenuList;
            Impressora = impressora;
            // A null printer leaves ImpressoraReferencia at the default ObjectId rather than null,
            // because ObjectId is a struct.
            ImpressoraReferencia = impressora?.Id ?? new ObjectId();
            MostrarDeliveryOnline = mostrarDeliveryOnline;
            MostrarPedirMenu = mostrarPedirMenu;
            Ifood = ifood;
            Caracteristica = caracteristica;

            // Descricao must not be null here. Split with no arguments breaks on whitespace, so
            // "Menu Almoco Rapido" passes the three words Menu, Almoco and Rapido. Consecutive
            // spaces produce empty strings in the array.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }
        #endregion

        #region 6 - Campos calculados
        #endregion

        #region 2 - Defaults e pesquisa
        #endregion

        #region 7 - Validações que geram eventos de dominio
        #endregion

        #region 3 - Campos estaticos publicos
        #endregion

        #region 5 - Fabricas de Objetos
        #endregion

        #region 8 - Helpers
        #endregion

        #region 4 - Propriedades Virtuais Publicas
        [Index(nameof(EmpresaReferencia))]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual string Descricao { get; protected set; }
        /// <summary>
        /// Follows the ShouldSerialize&lt;Property&gt; naming convention, which serializers that
        /// honour it use to skip Impressora. ImpressoraReferencia still carries the printer's id.
        /// </summary>
        public virtual bool ShouldSerializeImpressora() => false;
        public virtual Impressora Impressora { get; protected set; }
        public virtual ObjectId ImpressoraReferencia { get; protected set; }
        public virtual byte[] Imagem { get; protected set; }
        public virtual IEnumerable<ItemMenuRapido> ItensMenuRapido { get; protected set; }
        public virtual bool MostrarDeliveryOnline { get; protected set; }
        public virtual bool MostrarPedirMenu { get; protected set; }
        public virtual IfoodMenuRapido Ifood { get; protected set; }
        public virtual string Caracteristica { get; protected set; }
        #endregion

        #region 1 - Métodos
        public virtual MenuRapido AdicionarOrdem(int ordem)
        {
            _ordem = ordem;
            return this;
        }

        public virtual void PreencherTabelasPreco(IEnumerable<TabelaPreco> tabelasPreco)
        {
            if (HelperObject.IsNotNull(Ifood))
            {
                Ifood.PreencherTabelasPreco(tabelasPreco);
            }

            // SelectMany flattens the groups of every item, so a group listed under two items is
            // filled twice.
            var grupos = ItensMenuRapido.SelectMany(x => x.GruposMenu);

            foreach (var grupo in grupos)
            {
                grupo.PreencherTabelasPreco(tabelasPreco);
            }
        }

        public virtual void PreencherProdutoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa)
        {
            foreach (var item in ItensMenuRapido)
            {
                // ObterTabelaPreco is called again for every item. A missing Ifood passes null to
                // each item.
                var tabelaPrecoIfood = Ifood is null ? null : Ifood.ObterTabelaPreco();

                item.PreencherProdutoEmpresa(produtosEmpresa, tabelaPrecoIfood);
            }
        }
        public virtual void PreencherGrupos(IEnumerable<GrupoMenu> gruposMenu)
        {
            var grupos = ItensMenuRapido.SelectMany(x => x.GruposMenu);

            foreach (var grupo in grupos)
            {
                grupo.PreencherGruposMenu(gruposMenu);
            }
        }

        public virtual int ObterOrdem()
        {
            return _ordem;
        }

        public virtual void InicializarConfiguracao()
        {
            // Replaces any existing iFood settings with a new instance that has delivery turned
            // on.
            Ifood = IfoodMenuRapido.Criar().ComDelivery(true);
        }

        public virtual void FiltrarSomenteItensVisiveis()
        {
            // Items whose Visivel is unset count as visible. The result is a deferred Where query,
            // so the filter runs again on each enumeration. Calling this twice stacks a second
            // filter over the first.
            ItensMenuRapido = ItensMenuRapido.Where(x => x.Visivel ?? true);
        }

        public virtual void SetarImagem(byte[] imagem)
        {
            Imagem = imagem;
        }
        #endregion
    }
}
