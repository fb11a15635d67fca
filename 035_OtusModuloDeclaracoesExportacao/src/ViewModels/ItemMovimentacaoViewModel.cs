/*
 * Wraps one movement DTO as a list row, handing the item and its remove action unchanged to the
 * ItemPesquisaComRemover base.
 */
using System;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;
using MelriRa.Application.Main.Dto.Movimentacoes;
namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
	public class ItemMovimentacaoViewModel : ItemPesquisaComRemover<MovimentacaoDto>
	{
		public ItemMovimentacaoViewModel(MovimentacaoDto item, Action<object> removerCommand)
			: base(item, removerCommand)
		{ }
	}
}
