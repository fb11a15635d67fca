/*
 * Holds the settings for generating an inventory file, built in fluent style: Criar makes an empty
 * instance, and each Com method sets one property and returns that same instance so the calls can
 * be chained. The properties have private setters, so these Com methods are the only way to change
 * them after creation. Nothing checks that all values were set.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario
{
	public class ParametrosArquivoInventario
	{
		public virtual DateTime Data { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
		public virtual bool GerarEstoqueZeradoOuNegativo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
		public virtual TiposTributacaoInventario TipoTributacao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
		public virtual ValorEscriturarInventario ValorEscriturar { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
		public virtual bool MostrarSomenteProdutosAtivos { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

		/// <summary>
		/// Being private, this constructor forces callers to go through Criar.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ParametrosArquivoInventario()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ParametrosArquivoInventario Criar()
		{
			// Until the matching Com method runs, each property keeps its type default:
			// DateTime.MinValue, false, or the enum's zero value.
			return new ParametrosArquivoInventario();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ParametrosArquivoInventario ComData(DateTime data)
		{
			// Stores the result of HelperDate.ToFinalDia, not the date exactly as passed in.
			Data = HelperDate.ToFinalDia(data);
			// Returning this allows chaining, e.g. Criar().ComData(d).ComTipoTributacao(t).
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ParametrosArquivoInventario ComGerarEstoqueZeradoOuNegativo(bool gerarEstoqueZeradoOuNegativo)
		{
			// If this is called twice, the last value wins, as with every Com method.
			GerarEstoqueZeradoOuNegativo = gerarEstoqueZeradoOuNegativo;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ParametrosArquivoInventario ComTipoTributacao(TiposTributacaoInventario tipoTributacao)
		{
			TipoTributacao = tipoTributacao;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ParametrosArquivoInventario ComValorEscriturar(ValorEscriturarInventario valorEscriturar)
		{
			ValorEscriturar = valorEscriturar;
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ParametrosArquivoInventario ComMostrarSomenteProdutosAtivos(bool mostrarSomenteProdutosAtivos)
		{
			MostrarSomenteProdutosAtivos = mostrarSomenteProdutosAtivos;
			return this;
		}
	}
}
