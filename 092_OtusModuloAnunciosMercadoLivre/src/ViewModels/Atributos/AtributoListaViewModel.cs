/*
 * Edits a list attribute whose choices live in Opcoes; the item selected in Opcoes is mirrored
 * into Selecionado, and ObterDto sends that selection together with the full option list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Atributos
{
    public class AtributoListaViewModel : AtributoViewModel
    {
        public Lista<AtributoOpcaoDto> Opcoes { get; set; } = new Lista<AtributoOpcaoDto>();

        public AtributoListaViewModel(string valueId, string titulo, IEnumerable<AtributoOpcaoDto> opcoes,
            AtributoOpcaoDto selecionado) : base(valueId, titulo)
        {
            // The options are loaded first so that Posicionar below has entries to search.
            Opcoes.AdicionarSemPosicionar(opcoes);

            // Each selection change in Opcoes is copied into Selecionado; subscribing before
            // Posicionar means a selection made there is copied too.
            Opcoes.WhenAlterouItemSelecionado
                .Subscribe(itemSelecionado => Selecionado = itemSelecionado);

            if (selecionado.IsNotNull())
            {
                // Options are matched by Id rather than by reference, so a selected option from
                // another instance still finds its entry; with no selecionado, Selecionado keeps
                // its default.
                Opcoes.Posicionar(x => x.Id.Equals(selecionado.Id));
            }
        }

        [Required(ErrorMessage = "Campo obrigatório.")]
        public virtual AtributoOpcaoDto Selecionado
        {
            get => GetProperty(() => Selecionado);
            set => SetProperty(() => Selecionado, value);
        }

        public override AtributoDto ObterDto()
        {
            var dto = new AtributoListaDto
            {
                Id = ValueId,
                Titulo = Titulo,
                Opcoes = Opcoes.Itens,
                OpcaoSelecionada = Selecionado
            };

            return dto;
        }
    }
}
