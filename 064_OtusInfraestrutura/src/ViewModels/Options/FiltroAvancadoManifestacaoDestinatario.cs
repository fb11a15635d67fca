/*
 * Advanced filter over recipient manifestations: the constructor resets the dates and fills three
 * selection lists (date type, situation, history). ObterObjetoPesquisa later reads the selected
 * items, the date range and the typed text into a PesquisaManifestacaoDestinatarioDto. Limpar is
 * sealed, so these date defaults always come before the base reset.
 */
using System;
using MelriRa.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options{
	public abstract class FiltroAvancadoManifestacaoDestinatario : FiltroAvancadoBase
	{
		protected FiltroAvancadoManifestacaoDestinatario(IWService service) : base(service)
		{
			// Limpar runs first, so DataInicial becomes today at midnight and DataFinal tomorrow
			// at midnight; called at 15:00, the range is 00:00 of that day to 00:00 of the next.
			Limpar();
			// Label "Emissão" maps to 0 and "Autorização" to 1; only the number is sent, as
			// TipoData, and the first entry starts selected.
			var tipos = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>>
						{
							new System.Collections.Generic.KeyValuePair<string, int>("Emissão", 0)
						};
			tipos.Add(new System.Collections.Generic.KeyValuePair<string, int>("Autorização", 1));

			TipoData = new Lista<System.Collections.Generic.KeyValuePair<string, int>>();
			TipoData.Adicionar(tipos);
			TipoData.PosicionarNoPrimeiro();

			OpcoesSituacao = new Lista<SituacaoManifestacaoDestinatario>();
			OpcoesSituacao.Adicionar(new AutorizadoUso(),
									 new CienciaOperacao(),
									 new ConfirmadaOperacao(),
									 new DesconhecidaOperacao(),
									 new OperacaoNaoRealizada(),
									 new Todos());

			OpcoesSituacao.PosicionarNoUltimo();

			OpcoesHistorico = new Lista<SituacaoManifestacaoDestinatario>();
			OpcoesHistorico.Adicionar(new DownloadXml(),
									 new XmlImportado(),
									 new Todos());

			OpcoesHistorico.PosicionarNoUltimo();
		}

		public DateTime DataInicial
		{
			get => GetProperty(() => DataInicial);
			set => SetProperty(() => DataInicial, value);
		}

		public DateTime DataFinal
		{
			get => GetProperty(() => DataFinal);
			set => SetProperty(() => DataFinal, value);
		}
		public Lista<System.Collections.Generic.KeyValuePair<string, int>> TipoData { get; protected set; }

		public Lista<SituacaoManifestacaoDestinatario> OpcoesSituacao
		{
			get => GetProperty(() => OpcoesSituacao);
			set => SetProperty(() => OpcoesSituacao, value);
		}

		public Lista<SituacaoManifestacaoDestinatario> OpcoesHistorico
		{
			get => GetProperty(() => OpcoesHistorico);
			set => SetProperty(() => OpcoesHistorico, value);
		}

		public override PesquisaDto ObterObjetoPesquisa(short pagina = 1, short registrosPorPagina = 30)
		{
			// Builds a fresh request from the current selections on each call; ObterSituacao
			// copies Codigo and Descricao of each selected item, and page and size pass through as
			// given.
			return new PesquisaDto
			{
				Informacao = new PesquisaManifestacaoDestinatarioDto
				{
					Situacao = ObterSituacao(OpcoesSituacao.ItemSelecionado),
					Historico = ObterSituacao(OpcoesHistorico.ItemSelecionado),
					TipoData =  TipoData.ItemSelecionado.Value,
					DataHoraInicial = DataInicial,
					DataHoraFinal = DataFinal,
					Informacao = Informacao
				},

				Pagina = pagina,
				Tamanho = registrosPorPagina
			};
		}

		private CodigoDescricaoDto ObterSituacao(SituacaoManifestacaoDestinatario situacaoMovimentacao)
		{
			return new CodigoDescricaoDto { Codigo = situacaoMovimentacao.Codigo, Descricao = situacaoMovimentacao.Descricao };
		}
		public sealed override void Limpar()
		{
			// The end is the start of the next day, so the range spans the whole current day.
			DataInicial = DateTime.Now.Date;
			DataFinal = DateTime.Now.AddDays(1).Date;

			base.Limpar();
		}
	}
}
