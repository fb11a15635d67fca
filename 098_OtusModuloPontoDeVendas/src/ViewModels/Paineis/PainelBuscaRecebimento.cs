/*
 * A point-of-sale panel that collects open installments to be received. The installments are found
 * either by a typed reference number or by a chosen customer. The constructor builds a "Buscar
 * por" combo with two options, Cliente and Referência, each holding one input field, plus a list
 * item that shows the found installments and a running total. A reference search adds at most one
 * installment to the list and fixes the customer on the first hit. Choosing a customer replaces
 * the whole list with that customer's pending installments. F2 hands the customer to
 * PainelRecebimento and opens it, but only once at least one installment is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Editors;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
	public class PainelBuscaRecebimento : PainelInteracao<PainelBuscaRecebimento>, IPainelIndicaConsumidor
	{
		private readonly InteracaoComando<string> _interacaoReferencia;
		private readonly InteracaoComando<ConsumidorLocal> _interacaoCliente;
		private readonly ItemInteracaoListaRecebimento _itemListaRecebimento;
		private readonly ItemInteracaoComboBox _comboBoxOrigemBusca;
		private readonly ItemInteracaoTextBlock _total;

		public PainelBuscaRecebimento()
		{
		}

		public PainelBuscaRecebimento(IWService service, Seletor<IPainel> seletor) : base(seletor)
		{
			Service = service;
			// The search command can run only while the reference text is non-empty, as checked by
			// PodePesquisarPorReferencia.
			_interacaoReferencia = InteracaoComando<string>.Criar().ComComando(new DelegateCommand(PesquisarPorReferencia, PodePesquisarPorReferencia)).Build();
			var campoReferencia =
				ItemInteracaoBase<ItemInteracaoTextoComandoFocusable, InteracaoComando<string>>.Criar()
				  .ComDescricao("Referência")
				  .ComValor(_interacaoReferencia)
				  .ComGlyphKind(GlyphKind.Search)
				  .Build();

			var itensComboReferencia = new Lista<IItemInteracao>();
			itensComboReferencia.Adicionar(campoReferencia);

			var comboReferencia =
				ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
				  .ComDescricao("Referência")
				  .ComValor(itensComboReferencia)
				  .Build();
			_interacaoCliente = InteracaoComando<ConsumidorLocal>.Criar().ComComando(new DelegateCommand(PesquisarPorConsumidor)).Build();
			// Each time Consumidor is set to a non-null value, it is copied into the client
			// field's data on the synchronization context captured here. This way the read-only
			// client field shows the customer from either search path.
			WhenPropertyChanged
			   .Where(property => property == nameof(Consumidor))
			   .Select(evt => Consumidor)
			   .Where(consumidor => consumidor != null)
			   .ObserveOn(SynchronizationContext.Current)
			   .Subscribe(resultado =>
			   {
				   _interacaoCliente.ComDado(resultado);
			   });
			var campoCliente = ItemInteracaoBase<ItemInteracaoButtonEditConsumidorReadOnly, InteracaoComando<ConsumidorLocal>>.Criar()
			  .ComDescricao("Cliente")
			  .ComValor(_interacaoCliente)
			  .Build();
			var itensComboCliente = new Lista<IItemInteracao>();
			itensComboCliente.Adicionar(campoCliente);

			var comboCliente =
				ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
				  .ComDescricao("Cliente")
				  .ComValor(itensComboCliente)
				  .Build();
			var itens = new Lista<IItemInteracao>();
			itens.Adicionar(comboCliente, comboReferencia);
			// Switching between the Cliente and Referência options clears every field in Campos,
			// including the installment list inserted below.
			itens.WhenAlterouItemSelecionado.Subscribe(x =>
			{
				foreach (IItemInteracao campo in Campos)
				{
					campo.Limpar();
				}
			});
			_comboBoxOrigemBusca =
				ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
				  .ComDescricao("Buscar por")
				  .ComValor(itens)
				  .Build();
			_total = ItemInteracaoBase<ItemInteracaoTextBlock, string>.Criar().Build();
			_itemListaRecebimento = ItemInteracaoBase<ItemInteracaoListaRecebimento, Lista<Recebimento>>.Criar()
				.ComDescricao("Parcelas em aberto")
				.ComOrigemDaBusca(_comboBoxOrigemBusca)
				.ComTotalizacao(_total)
				.ComValor(new Lista<Recebimento>())
				.Build();
			// Inserting at index 0 makes the installment list the first field of the panel.
			Campos.Insert(0, _itemListaRecebimento);
		}

		private void PesquisarPorReferencia()
		{
			try
			{
				// If the text does not parse, referencia stays 0 and is still sent to the service.
				// The returned result then decides which message is shown.
				long.TryParse(_interacaoReferencia.Dado, out long referencia);
				RecebimentoDto recebimentoDto = Service.Canal<IRecebimentoModuleService, RecebimentoDto>(service => service.ObterPorReferencia(referencia));
				// A RecebimentoDtoNull instance is handled the same way as null: it shows "not
				// found".
				if (recebimentoDto != null && !recebimentoDto.Is<RecebimentoDtoNull>())
				{
					var situacao = recebimentoDto.Situacao;
					if (situacao.PodeSerQuitada)
					{
						PessoaDto pessoa = recebimentoDto.Pessoa;
						// An installment found by reference is created already selected, so it
						// counts toward the total and enables F2.
						var parcela = Recebimento.Criar().ComRecebimentoDto(recebimentoDto).Build().Selecionar(true);
						// The first accepted installment sets the customer. Every later reference
						// must belong to that same person.
						if (Consumidor == null)
						{
							Consumidor = ConsumidorLocal.Criar()
								.ComPessoa(recebimentoDto.Pessoa)
								.ComFuncAtualizarClienteDto(() => Service.Canal<IPessoaModuleService, ClienteDto>(service => service.ObterClienteDto(pessoa.Id.ToString())));
						}
						// The ids are compared as strings. An installment from another customer
						// gets the same message as a duplicate.
						if (Consumidor.Id.ToString() == pessoa.Id)
						{
							// Duplicates are detected by RecebimentoDto.Id.
							if (!_itemListaRecebimento.Valor.Existe(x => x.RecebimentoDto.Id == parcela.RecebimentoDto.Id))
							{
								_itemListaRecebimento.Valor.Adicionar(parcela);
							}
							else
								DialogoFactory.MostrarDialogoConfirma("Parcela já consta na lista ou cliente diferente");
						}
						else
							DialogoFactory.MostrarDialogoConfirma("Parcela já consta na lista ou cliente diferente");
					}
					else
						DialogoFactory.MostrarDialogoConfirma("Parcela não pode ser quitada");
				}
				else
					DialogoFactory.MostrarDialogoConfirma("Nenhum registro localizado!");
			}
			catch (Exception ex)
			{
				DialogoFactory.MostrarDialogoConfirma(ex.Message);
			}
			finally
			{
				// The reference is cleared and refocused in every outcome (found, rejected or
				// exception), so the next reference can be entered straight away.
				_interacaoReferencia.Limpar(() => string.Empty);
				_interacaoReferencia.SetarFocoNoDado();
			}
		}

		private bool PodePesquisarPorReferencia()
		{
			return !string.IsNullOrEmpty(_interacaoReferencia.Dado);
		}

		private void PesquisarPorConsumidor()
		{
			Seletor.Selecionar<PainelBuscaConsumidorRecebimento>();
		}

		public void IndicarConsumidor(ConsumidorLocal consumidorLocal)
		{
			Consumidor = consumidorLocal;
			// A null customer returns early and leaves the current list untouched.
			if (Consumidor == null)
				return;
			try
			{
				// Selection is reset before reloading. If the service call throws, the list stays
				// empty and the error is shown.
				_itemListaRecebimento.Valor.Limpar();
				_itemListaRecebimento.SelecionarTodos = false;
				IEnumerable<RecebimentoDto> resultado = null;
				// The result is captured by assignment inside the lambda. The value returned by
				// Canal is not used.
				Service.Canal<IRecebimentoModuleService, IEnumerable<RecebimentoDto>>(service => resultado = service.ObterPendentesPontoDeVenda(Consumidor.Id.ToString()));
				// Installments are listed by due date, earliest first, and the cursor is then
				// placed on the first one.
				resultado = resultado.OrderBy(x => x.DataVencimento);
				foreach (var recebimentoDto in resultado)
				{
					_itemListaRecebimento.Valor.Adicionar(Recebimento.Criar().ComRecebimentoDto(recebimentoDto).Build());
				}
				_itemListaRecebimento.Valor.PosicionarNoPrimeiro();
			}
			catch (Exception ex)
			{
				DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
			}
		}

		public ConsumidorLocal Consumidor
		{
			get { return GetProperty(() => Consumidor); }
			protected set { SetProperty(() => Consumidor, value); }
		}

		public override void Load()
		{
		}

		public override void FecharMethod()
		{
			// The client field is emptied on close. UnLoad only nulls Consumidor, and the
			// subscription ignores null, so the field would otherwise keep the old customer.
			_interacaoCliente.ComDado(null);
			base.FecharMethod();
		}

		public override void UnLoad()
		{
			Consumidor = null;
		}

		public override bool PodeVoltar()
		{
			return true;
		}

		public override void Dispose()
		{
		}

		protected override void F2Method()
		{
			// The customer shown in the client field is preferred, with Consumidor used as the
			// fallback.
			Seletor.Get<PainelRecebimento>().SetarConsumidor(_interacaoCliente?.Dado ?? Consumidor);
			Seletor.Selecionar<PainelRecebimento>();
		}

		protected override bool CanF2Method()
		{
			// Evaluating whether F2 is allowed also refreshes the total text. For example,
			// selected installments of 50 and 30 display "Total: " followed by 80 as formatted by
			// FormatarCampoValor.
			_total.ComValor
				($"Total: {_itemListaRecebimento.Valor.Itens.Where(x => x.Selecionado).Sum(x => x.RecebimentoDto.ValorTotal).FormatarCampoValor()}");
			if (_itemListaRecebimento?.Valor != null)
				return _itemListaRecebimento.Valor.Itens.Any(x => x.Selecionado);
			return false;
		}

		public override string DescricaoDoBotao => "Receber";

		public PainelBuscaRecebimento ComService(IWService service)
		{
			Service = service;
			return this;
		}

		/// <summary>
		/// Returns an instance from the parameterless constructor, whose fields are not built and
		/// whose service is unset. ComService can assign the service afterwards.
		/// </summary>
		public override PainelBuscaRecebimento Build()
		{
			return new PainelBuscaRecebimento();
		}

		public IWService Service { get; protected set; }
		public override string Titulo => "Busca de parcelas";

		protected override void Limpar()
		{
			for (var index = 0; index < Campos.Count; index++)
			{
				Campos[index].Limpar();
			}
			// After the fields are cleared, the origin combo goes back to its first option,
			// Cliente. The total is cleared and removed from Campos if it is present.
			_comboBoxOrigemBusca.Valor.PosicionarNoPrimeiro();
			_total.Limpar();
			Campos.RemoveIfExists(_total);
			base.Limpar();
		}
	}
}
