/*
 * Maps one grid value to a chosen option: the option selected in Opcoes becomes Selecionado and
 * raises AlterouSelecionado, and the properties below derive the value and id to send, falling
 * back to the grid value.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Variacoes
{
    public class ValorVariacaoViewModel : BindableBase
    {
        public event EventHandler AlterouSelecionado;

        public string ValorGrade { get; private set; }
        public Lista<AtributoOpcaoDto> Opcoes { get; set; } = new Lista<AtributoOpcaoDto>();

        public ValorVariacaoViewModel(string valorGrade, IEnumerable<AtributoOpcaoDto> opcoes, AtributoOpcaoDto selecionado)
        {
            ValorGrade = valorGrade;
            Opcoes.AdicionarSemPosicionar(opcoes);

            // Selecionado is set before the event fires, so handlers read the new selection.
            Opcoes.WhenAlterouItemSelecionado.Subscribe(item =>
            {
                Selecionado = item;
                AlterouSelecionado?.Invoke(this, EventArgs.Empty);
            });

            if (selecionado != null)
            {
                Opcoes.Posicionar(x => x.Id.Equals(selecionado.Id));
            }
        }

        public AtributoOpcaoDto Selecionado { get => GetProperty(() => Selecionado); set => SetProperty(() => Selecionado, value); }
        public bool ListaLivre { get; set; }
        public bool PodeSelecionar => !ListaLivre;
        /// <summary>
        /// With ListaLivre true the value counts as resolved even without a selection; otherwise it
        /// needs a selection with a non-empty Id.
        /// </summary>
        public bool Resolvido => ListaLivre || (Selecionado != null && !string.IsNullOrEmpty(Selecionado.Id));

        /// <summary>
        /// Example: with no selection, or one whose Valor is empty, the grid value "P" is sent;
        /// with Valor "Pequeno" that text is sent instead.
        /// </summary>
        public string ValorEnviado => (Selecionado == null || string.IsNullOrEmpty(Selecionado.Valor)) ? ValorGrade : Selecionado.Valor;

        public string ValueIdEnviado => Selecionado == null ? string.Empty : Selecionado.Id;
    }
}
