/*
 * Builds a two-field input panel: a combo list of active nozzles fetched from the service, and a
 * three-decimal value field whose label is given to the constructor. Load clears what a previous
 * load left, fetches the nozzles through the overridable ObterBicos, sorts them by Numero and adds
 * both fields to Campos. Any exception while loading is shown and the selector steps back. F2 is
 * enabled only once a nozzle is selected and the value is above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

public class PainelBicosValor : PainelInteracao<PainelBicosValor>
{
	protected readonly string _descricaoValorDecimal;
	protected readonly IWService _service;
	protected readonly IEventPublisher _eventPublisher;

	protected Lista<IItemInteracao> _listaBicos;
	protected ItemInteracaoDecimalTresCasas _valor;

	protected IEnumerable<BicoDto> _bicos;

	public PainelBicosValor() { }

	public PainelBicosValor(
		string descricaoValorDecimal,
		IWService service,
		IEventPublisher eventPublisher,
		Seletor<IPainel> seletor)
		: base(seletor)
	{
		_descricaoValorDecimal = descricaoValorDecimal;
		_service = service;
		_eventPublisher = eventPublisher;
	}

	public override void Load()
	{
		// The null-conditional calls cover the first Load, when neither field exists yet; later
		// loads empty the old items before Campos is cleared.
		_listaBicos?.Limpar();
		_valor?.Limpar();
		Campos.Clear();

		try
		{
			// Runs before the new list is created, so a failing service call reaches the catch
			// with no new fields added.
			ObterBicos();

			_listaBicos = new();
			// Each nozzle becomes a text item that shows ToText and carries the nozzle Id as its
			// value.
			foreach (var bico in _bicos.OrderBy(x => x.Numero))
			{
				var itemInteracao = ItemInteracaoBase<ItemInteracaoTexto, string>
					.Criar()
					.ComDescricao(bico.ToText)
					.ComValor(bico.Id)
					.Build();

				_listaBicos.Adicionar(itemInteracao);
			}

			Campos.Add(ItemInteracaoBase<ItemInteracaoComboBoxFocusable, Lista<IItemInteracao>>
				.Criar()
				.ComDescricao("Bico")
				.ComValor(_listaBicos)
				.Build());

			// Starts at zero, which keeps CanF2Method false until a positive value is typed.
			_valor = ItemInteracaoBase<ItemInteracaoDecimalTresCasas, decimal>
				.Criar()
				.ComDescricao(_descricaoValorDecimal)
				.ComValor(decimal.Zero)
				.Build();
			Campos.Add(_valor);
		}
		catch (Exception ex)
		{
			ex.ShowLastException();
			Seletor.Voltar();
		}
	}

	protected virtual void ObterBicos()
	{
		// Result blocks until the async call ends, and a faulted task throws here, where Load's
		// catch handles it.
		var paginaEntityDto = _service.Canal<IBicoModuleService, Task<PaginaEntityDto>>(x => x.PesquisarAtivosAsync(string.Empty, 1, 100)).Result;
		// Cast is deferred, so an element that is not a BicoDto throws only when Load enumerates
		// it, still inside the try.
		_bicos = paginaEntityDto.Lista.Cast<BicoDto>();
	}

	public override void UnLoad() { }

	public override bool PodeVoltar() => true;

	/// <summary>
	/// The null checks come first so a failed Load does not throw here; for example, a value of 0
	/// gives false, while 12.345 with a selected nozzle gives true.
	/// </summary>
	protected override bool CanF2Method() => _listaBicos.IsNotNull() && _valor.IsNotNull() && _valor.Valor > decimal.Zero && _listaBicos.PossuiItemSelecionado;

	public override void Dispose() { }

	protected override void F2Method() { }

	public override string Titulo => string.Empty;
}
