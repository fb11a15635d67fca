/*
 * Gathers the constructor arguments for a MenuRapido one at a time. Each Setar method stores its
 * value in a private field and returns the factory, so calls can be chained. Nothing is checked
 * until Build, which hands every field to the MenuRapido constructor together with Ativo, Versao
 * and Id inherited from the base factory. Setters may be called in any order or repeated, and the
 * last value wins. A field never set reaches the constructor as its default: null for references,
 * false for flags and the default ObjectId for the company reference.
 */
using System.Collections.Generic;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public class MenuRapidoFactory : FactoryEntityBase<MenuRapidoFactory>
	{
        private ObjectId _empresaReferencia;
        private string _descricao;
        private Impressora _impressora;
        private byte[] _imagem;
        private IEnumerable<ItemMenuRapido> _itens;
        private bool _mostrarPedirMenu;
        private bool _mostrarDeliveryOnline;
        private IfoodMenuRapido _ifood;
        private string _caracteristica;

        #region 9 - Construtores [Protected e/ou Private]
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
        #endregion

        #region 1 - Métodos
        public virtual MenuRapidoFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
		{
			_empresaReferencia = empresaReferencia;
			return this;
		}

		public virtual MenuRapidoFactory SetarDescricao(string descricao)
		{
			_descricao = descricao;
			return this;
		}

		public virtual MenuRapidoFactory SetarImpressora(Impressora impressora)
        {
			_impressora = impressora;
			return this;
        }

		public virtual MenuRapidoFactory SetarImagem(byte[] imagem)
        {
			_imagem = imagem;
			return this;
        }

		public virtual MenuRapidoFactory SetarItens(IEnumerable<ItemMenuRapido> itens)
        {
			_itens = itens;
			return this;
        }

		public virtual MenuRapidoFactory SetarMostrarPedirMenu(bool mostrarPedirMenu)
        {
			_mostrarPedirMenu = mostrarPedirMenu;
			return this;
        }

		public virtual MenuRapidoFactory SetarMostrarDeliveryOnline(bool mostrarDeliveryOnline)
        {
			_mostrarDeliveryOnline = mostrarDeliveryOnline;
			return this;
		}

		public virtual MenuRapidoFactory SetarIfood(IfoodMenuRapido ifood)
        {
			_ifood = ifood;
			return this;
        }

		public virtual MenuRapidoFactory SetarCaracteristica(string caracteristica)
        {
			_caracteristica = caracteristica;
			return this;
        }

		/// <summary>
		/// Argument order matters here: the constructor takes MostrarDeliveryOnline before
		/// MostrarPedirMenu, the reverse of the field order. The constructor rejects an empty item
		/// list and a default company reference. In practice that makes SetarItens and
		/// SetarEmpresaReferencia required.
		/// </summary>
		public virtual MenuRapido Build()
		{
			return new MenuRapido(_empresaReferencia, _descricao, _impressora,
                _imagem, _itens, _mostrarDeliveryOnline, _mostrarPedirMenu, _ifood, _caracteristica, Ativo, Versao, Id);
		}
        #endregion
    }
}
