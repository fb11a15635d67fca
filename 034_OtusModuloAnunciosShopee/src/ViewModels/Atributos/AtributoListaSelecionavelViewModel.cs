/*
 * Turns a list of attribute options into checkbox-style view models with an optional cap on how
 * many may be chosen. The constructor marks an option as chosen when its Id matches any entry in
 * selecionados. It then listens to every option's PropertyChanged. Each change to Selecionado
 * re-runs AtualizarHabilitados and raises SelecaoAlterada. That keeps the enabled flags in line
 * with the cap and lets listeners react. ObterDto reads the current choices back into a DTO.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.AnunciosShopee.ViewModels.Atributos
{
    public class AtributoListaSelecionavelViewModel : AtributoViewModel
    {
        public AtributoListaSelecionavelViewModel(string valueId, string titulo, IEnumerable<AtributoOpcaoDto> opcoes,
            IEnumerable<AtributoOpcaoDto> selecionados, int maximoSelecionados)
            : base(valueId, titulo)
        {
            // A null selecionados is treated as "nothing chosen", so the Any call below has a
            // sequence to run on.
            if (HelperObject.IsNull(selecionados))
            {
                selecionados = Enumerable.Empty<AtributoOpcaoDto>();
            }

            MaximoSelecionados = maximoSelecionados;

            // ToList builds the option view models once, so the handlers attached below stay bound
            // to the same instances that Opcoes returns later.
            Opcoes = opcoes
                .Select(o => new AtributoOpcaoSelecionavelViewModel(o.Id, o.Valor, selecionados.Any(x => x.Id == o.Id)))
                .ToList();

            foreach (AtributoOpcaoSelecionavelViewModel opcao in Opcoes)
            {
                opcao.PropertyChanged += OpcaoOnPropertyChanged;
            }

            AtualizarHabilitados();
        }

        public IEnumerable<AtributoOpcaoSelecionavelViewModel> Opcoes { get; }

        public int MaximoSelecionados { get; }

        /// <summary>
        /// A value of zero or less means no cap; for example, title "Cor" with a cap of 3 gives
        /// "Cor (até 3)".
        /// </summary>
        public string Cabecalho => MaximoSelecionados > 0 ? $"{Titulo} (até {MaximoSelecionados})" : Titulo;

        /// <summary>
        /// This can be true only when the initial selecionados already held more than the cap,
        /// because the enabled flags block going over it afterwards.
        /// </summary>
        public bool ExcedeLimite => MaximoSelecionados > 0 && Opcoes.Count(o => o.Selecionado) > MaximoSelecionados;

        public IEnumerable<string> ObterSelecionados() =>
            Opcoes.Where(o => o.Selecionado).Select(o => o.Id);

        public string Valor
        {
            get => GetProperty(() => Valor) ?? string.Empty;
            set => SetProperty(() => Valor, value);
        }

        public override AtributoDto ObterDto()
        {
            return new AtributoListaSelecionavelDto()
            {
                Id = ValueId,
                Titulo = Titulo,
                Opcoes = Opcoes.Select(o => new AtributoOpcaoDto() { Id = o.Id, Valor = o.Valor }),
                OpcoesSelecionadas = Opcoes.Where(o => o.Selecionado)
                    .Select(o => new AtributoOpcaoDto() { Id = o.Id, Valor = o.Valor }).ToList()
            };
        }

        public event EventHandler SelecaoAlterada;

        private void OpcaoOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(AtributoOpcaoSelecionavelViewModel.Selecionado))
            {
                return;
            }

            AtualizarHabilitados();
            SelecaoAlterada?.Invoke(this, EventArgs.Empty);
        }

        private void AtualizarHabilitados()
        {
            // The check uses >= so that reaching the cap locks the rest: with a cap of 2 and two
            // chosen, the unchosen options are disabled. Unchecking one drops the count to 1 and
            // enables them all again.
            bool atingiuLimite = MaximoSelecionados > 0 && Opcoes.Count(o => o.Selecionado) >= MaximoSelecionados;
            foreach (AtributoOpcaoSelecionavelViewModel opcao in Opcoes)
            {
                // Chosen options stay enabled so the user can always uncheck them.
                opcao.Habilitado = opcao.Selecionado || !atingiuLimite;
            }
        }
    }
}
