/*
 * Models one company's menu: its items, an optional printer, an image, online visibility flags, a
 * characteristic text and Ifood settings. The full constructor checks its input, assigns every
 * property and adds the description's words as search terms. The parameterless constructor only
 * installs a default Ifood configuration. After loading, PreencherProdutoEmpresa gives each item
 * the company's products and the price table Ifood holds at that moment, or null when there is no
 * Ifood.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Impressora = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras.Impressora;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
	[CollectionName("Cardapios")]
	public class Cardapio : Domain.Core.Entity , IEntityEmpresa
	{
		#region Propriedades

		/// <summary>
		/// Display order, set only through AdicionarOrdem. Neither constructor sets it, so it is 0
		/// until that call.
		/// </summary>
		private int _ordem;

		[Index("EmpresaReferencia")]
		public virtual ObjectId EmpresaReferencia { get; protected set; }

		public virtual string Descricao { get; protected set; }

		/// <summary>
		/// Returning false tells serializers that follow the ShouldSerialize naming pattern to omit
		/// Impressora; the printer's id stays available through ImpressoraReferencia.
		/// </summary>
		public virtual bool ShouldSerializeImpressora()
		{
			return false;
		}
		public virtual Impressora Impressora { get; protected set; }

		public virtual ObjectId ImpressoraReferencia { get; protected set; }

		public virtual byte[] Imagem { get; protected set; }

		public virtual IEnumerable<ItemCardapio> ItensCardapio { get; protected set; }

		public virtual bool MostrarOnline { get; protected set; }

		public virtual bool MostrarDeliveryOnline { get; protected set; }
		
		public virtual bool MostrarPedirMenu { get; protected set; }

		public virtual string Caracteristica { get; protected set; }

		public virtual Ifood Ifood { get; protected set; }
		#endregion

		#region Construtores

		public Cardapio(ObjectId empresaReferencia, string descricao, Impressora impressora, byte[] imagem, bool mostrarOnline, IEnumerable<ItemCardapio> itensCardapio, bool mostrarDeliveryOnline, bool mostrarPedirMenu, Ifood ifood, string caracteristica, bool ativo = true, System.TimeSpan versao = default(System.TimeSpan), ObjectId id = new ObjectId())
			: base(ativo, versao, id)
		{
			var itensCardapioCollection = itensCardapio.ToListEmptyWhenNull();

			// A menu must have at least one item, and EmpresaReferencia must not be a default or
			// empty id; either failure stops construction before any property is set.
			AssertionConcern.AssertArgumentTrue(itensCardapioCollection.Any(), string.Format(Messages.exception_NaoPodeSerNulo, "ItensCardapio", GetType().Name));
			AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));

			EmpresaReferencia = empresaReferencia;
			Descricao = descricao;
			Imagem = imagem;
			ItensCardapio = itensCardapioCollection;
			Impressora = impressora;
			// With no printer, the reference falls back to a newly constructed default ObjectId.
			ImpressoraReferencia = impressora?.Id ?? new ObjectId();
			MostrarOnline = mostrarOnline;
			MostrarDeliveryOnline = mostrarDeliveryOnline;
			MostrarPedirMenu = mostrarPedirMenu;
			Ifood = ifood;
			Caracteristica = caracteristica;
			// Split() with no arguments breaks on whitespace, so a description such as "Pratos do
			// dia" adds three search terms: Pratos, do and dia.
			AdicionarInformacaoPesquisa(Descricao.Split());
		}

		/// <summary>
		/// Unlike the full constructor, which keeps whatever Ifood the caller passes, even null,
		/// this one always starts with an Ifood that has delivery enabled.
		/// </summary>
		public Cardapio() { InicializarConfiguracao(); }

		#endregion

		#region Métodos
		/// <summary>
		/// Returns the same instance so the call can be chained.
		/// </summary>
		public virtual Cardapio AdicionarOrdem(int ordem)
		{
			_ordem = ordem;
			return this;
		}

		public virtual int ObterOrdem()
		{
			return _ordem;
		}

		public virtual void PreencherTabelasPreco(IEnumerable<TabelaPreco> tabelasPreco)
		{
			if (Ifood.IsNotNull())
			{
				Ifood.PreencherTabelasPreco(tabelasPreco);
			}
		}

		public virtual void PreencherProdutoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa)
		{
			foreach (var itemCardapio in ItensCardapio)
			{
				// Because of Ifood?., each item receives null as its price table when no Ifood is
				// configured.
				itemCardapio.PreencherProdutoEmpresa(produtosEmpresa, Ifood?.ObterTabelaPreco());
			}
		}

		public virtual void InicializarConfiguracao()
		{
			Ifood = Ifood.Criar().ComDelivery(true);
		}

		public virtual void FiltrarSomenteItensVisiveis()
		{
			// Items whose Visivel is null count as visible. Where is deferred, so ItensCardapio
			// becomes a lazy query over the previous sequence and is filtered again on each
			// enumeration.
			ItensCardapio = ItensCardapio.Where(x => x.Visivel ?? true);
		}

		#endregion
	}
}
