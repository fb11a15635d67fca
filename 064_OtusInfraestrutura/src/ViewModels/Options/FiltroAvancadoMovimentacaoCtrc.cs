/*
 * Advanced filter over CTRC movements that holds a date range, a situation choice and an optional
 * linked person, and turns them into a PesquisaMovimentacaoCtrcDto in ObterObjetoPesquisa. A
 * person is chosen through PessoaCommandParameter, which also copies the name into Informacao, and
 * DesvincularPessoaCommand clears both.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Infraestrutura.ViewModels.Options{
	public abstract class FiltroAvancadoMovimentacaoCtrc : FiltroAvancadoBase
	{
		protected FiltroAvancadoMovimentacaoCtrc(IWService service) : base(service)
		{
			// Limpar runs before the command and list are created; this class's part of it touches
			// only the dates and Pessoa.
			Limpar();
			DesvincularPessoaCommand = new DelegateCommand(DesvincularPessoa, PodeDesvincularPessoa);
			var tipos = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, int>>
						{
							new System.Collections.Generic.KeyValuePair<string, int>("Todos", 99)
						};
			tipos.Add(new System.Collections.Generic.KeyValuePair<string, int>("Concluído", 2));
			tipos.Add(new System.Collections.Generic.KeyValuePair<string, int>("Cancelado", 4));

			Tipos = new Lista<System.Collections.Generic.KeyValuePair<string, int>>();
			Tipos.Adicionar(tipos);
			Tipos.PosicionarNoPrimeiro();
		}
		
		private bool PodeDesvincularPessoa()
		{
			return HelperObject.IsExactlyObject<PessoaDto>(Pessoa);
		}
		private void DesvincularPessoa()
		{
			// A PessoaDtoNull is stored here rather than null, while Limpar and Dispose set null;
			// ObterObjetoPesquisa sends an empty PessoaReferencia when Pessoa is null.
			Pessoa = new PessoaDtoNull();
			Informacao = string.Empty;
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
		public Lista<System.Collections.Generic.KeyValuePair<string, int>> Tipos { get; protected set; }
		public PessoaDto Pessoa { get; set; }
		public ICommand DesvincularPessoaCommand { get; set; }
		public override PesquisaDto ObterObjetoPesquisa(short pagina = 1, short registrosPorPagina = 30)
		{
			return new PesquisaDto
			{
				Informacao = new PesquisaMovimentacaoCtrcDto
				{
					DataHoraInicial = DataInicial,
					DataHoraFinal =	DataFinal,
					Situacao = Tipos.ItemSelecionado.Value,
					PessoaReferencia = Pessoa?.Id ?? string.Empty
				},

				Pagina = pagina,
				Tamanho = registrosPorPagina
			};
		}
		public sealed override void Limpar()
		{
			DataInicial = DateTime.Now.Date;
			DataFinal = DateTime.Now.AddDays(1).Date;
			Pessoa = null;
			base.Limpar();
		}

		/// <summary>
		/// A new parameter object is built on each get, and its callback stores the chosen person
		/// and shows its Nome in Informacao.
		/// </summary>
		public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter => new SelecaoCommandParameter<PessoaDto>("PessoaListaView", pessoa =>
																																{
																																	Pessoa = pessoa;
																																	Informacao = pessoa.Nome;
																																}, true);

		public override void Dispose()
		{
			base.Dispose();
			Pessoa = null;
		}
	}
}
