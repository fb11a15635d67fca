/*
 * Edits an attribute where exactly one option is picked from a list. The constructor loads the
 * options into a Lista and mirrors each item-selected change of that Lista into Selecionado. It
 * then positions on the option whose Id matches the given selecionado, if one was given. ObterDto
 * hands back the options and the current pick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AnunciosShopee.ViewModels.Atributos
{
    public class AtributoListaViewModel : AtributoViewModel
    {
        public AtributoListaViewModel(string valueId, string titulo, IEnumerable<AtributoOpcaoDto> opcoes,
            AtributoOpcaoDto selecionado)
            : base(valueId, titulo)
        {
            Opcoes.AdicionarSemPosicionar(opcoes);

            // This subscription is made before Posicionar, so any selection change reported during
            // that initial positioning already reaches Selecionado.
            Opcoes.WhenAlterouItemSelecionado.Subscribe(itemSelecionado => Selecionado = itemSelecionado);

            if (HelperObject.IsNotNull(selecionado))
            {
                Opcoes.Posicionar(x => x.Id.Equals(selecionado.Id));
            }
        }

        public Lista<AtributoOpcaoDto> Opcoes { get; set; } = new Lista<AtributoOpcaoDto>();

        [Required(ErrorMessage = "Campo obrigatório.")]
        public virtual AtributoOpcaoDto Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public override AtributoDto ObterDto()
        {
            return new AtributoListaDto()
            {
                Id = ValueId,
                Titulo = Titulo,
                Opcoes = Opcoes.Itens,
                OpcaoSelecionada = Selecionado ?? new AtributoOpcaoDto()
            };
        }
    }
}
