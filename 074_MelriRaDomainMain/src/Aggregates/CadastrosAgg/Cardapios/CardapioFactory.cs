/*
 * Fluent builder for Cardapio. Each Setar method stores one value and returns the factory for
 * chaining. Build passes the stored values, plus Ativo, Versao and Id from FactoryEntityBase, to
 * the full Cardapio constructor. Nothing is checked until Build, where the constructor's
 * assertions apply.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MongoDB.Bson;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
	public class CardapioFactory : FactoryEntityBase<CardapioFactory>
	{
		#region Atributos

		/// <summary>
		/// If never set, this keeps the default ObjectId, which the Cardapio constructor rejects,
		/// so SetarEmpresaReferencia must be called before Build.
		/// </summary>
		private ObjectId _empresaReferencia;
		private string _descricao;
		private MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras.Impressora _impressora;
		private byte[] _imagem;
		/// <summary>
		/// Must hold at least one item by the time Build runs; a null or empty sequence fails the
		/// constructor's item check.
		/// </summary>
		private IEnumerable<ItemCardapio> _itens;
		private bool _mostrarOnline;
		private bool _mostrarPedirMenu;
		private bool _mostrarDeliveryOnline;
		/// <summary>
		/// If never set, Build passes null and the resulting Cardapio has no Ifood, unlike one made
		/// by the parameterless constructor.
		/// </summary>
		private Ifood _ifood;
		private string _caracteristica;
		#endregion


		#region Metodos Publicos

		public virtual CardapioFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
		{
			_empresaReferencia = empresaReferencia;
			return this;
		}

		public virtual CardapioFactory SetarDescricao(string descricao)
		{
			_descricao = descricao;
			return this;
		}

		public virtual CardapioFactory SetarImpressora(MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras.Impressora impressora)
		{
			_impressora = impressora;
			return this;
		}
	   
		public virtual CardapioFactory SetarImagem(byte[] imagem)
		{
			_imagem = imagem;
			return this;
		}

		public virtual CardapioFactory SetarItens(IEnumerable<ItemCardapio> itens)
		{
			_itens = itens;
			return this;
		}

		public virtual CardapioFactory SetarMostrarOnline(bool mostrarOnline)
		{
			_mostrarOnline = mostrarOnline;
			return this;
		}

		public virtual CardapioFactory SetarMostrarPedirMenu(bool mostrarPedirMenu)
		{
			_mostrarPedirMenu = mostrarPedirMenu;
			return this;
		}

		public virtual CardapioFactory SetarMostrarDeliveryOnline(bool mostrarDeliveryOnline)
		{
			_mostrarDeliveryOnline = mostrarDeliveryOnline;
			return this;
		}

		public virtual CardapioFactory SetarIfood(Ifood ifood)
		{
			_ifood = ifood;
			return this;
		}

		public virtual CardapioFactory SetarCaracteristica(string caracteristica)
		{
			_caracteristica = caracteristica;
			return this;
		}

		/// <summary>
		/// The argument order follows the constructor signature, where mostrarOnline comes before
		/// the item list. Each call creates a new Cardapio from the factory's current values.
		/// </summary>
		public virtual Cardapio Build()
		{
			return new Cardapio(_empresaReferencia, _descricao, _impressora, _imagem, _mostrarOnline, _itens,_mostrarDeliveryOnline,_mostrarPedirMenu,_ifood,_caracteristica,Ativo, Versao, Id);
		}

		#endregion
	}
}
