/*
 * Builds a selectable list of price-tag references from ReferenciasPrecoEtiqueta.Dados and keeps
 * the dto's calculation base next to it. The constructor positions the list on the reference the
 * dto names, or on the first entry, and ObterDto turns the current selection and BaseCalculo back
 * into a dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Produtos
{
	public class ReferenciaPretoEtiquetaCombobox : MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ReferenciaPrecoEtiqueta>
	{
	    public ReferenciaPretoEtiquetaCombobox(ReferenciaPrecoEtiquetaDto dto)
	    {
	        BaseCalculo = dto.BaseCalculo;
	        Adicionar(ReferenciasPrecoEtiqueta.Dados);
	        // A Codigo of zero or below means no reference was chosen, so the first entry is
	        // selected instead of searching.
	        if (dto.Codigo > 0)
	        {
	            Posicionar(x => x.Codigo == dto.Codigo);
	        }
	        else
	        {
                PosicionarNoPrimeiro();
	        }
	    }

		public decimal BaseCalculo
		{
			get { return GetProperty(() => BaseCalculo); }
			set { SetProperty(() => BaseCalculo, value); }
		}

		public ReferenciaPrecoEtiquetaDto ObterDto()
		{
			// With nothing selected this returns a ReferenciaPrecoEtiquetaDtoNull instead of null,
			// so callers always get an object.
			if (PossuiItemSelecionado == false)
				return new ReferenciaPrecoEtiquetaDtoNull();

			return new ReferenciaPrecoEtiquetaDto
			{
				Codigo = ItemSelecionado.Codigo, 
				Descricao = ItemSelecionado.Descricao, 
				BaseCalculo = BaseCalculo
			};
		}
	}
}
