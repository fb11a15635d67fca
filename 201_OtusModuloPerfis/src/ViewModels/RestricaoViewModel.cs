/*
 * Restriction tab model that shows the system restrictions with their rights, lets the user filter
 * and bulk-select them, and writes the result into a profile. ProjectedAsViewModel with the user's
 * restrictions must run first, because Restricoes stays null until then and Dispose, AtualizarDto,
 * filtering and bulk selection all read it. The tab counts as valid while at least one right is
 * selected. This is rechecked on every property change of any right.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Otus.Modulo.Perfis.ViewModels
{
    public class RestricaoViewModel : ViewModelDtoBase<List<RestricaoDto>>
    {
        public RestricaoViewModel(List<RestricaoDto> dto) : base(dto)
        {
            // Publishes the initial checkbox label, which depends on whether Pesquisa is empty.
            RaisePropertyChanged(() => DescricaoSelecionarTodos);
        }

        public ListaRestricaoDetalheViewModel Restricoes { get; protected set; }

        public void ProjectedAsViewModel(IEnumerable<RestricaoDto> restricoesUsuario)
        {
            Restricoes = new ListaRestricaoDetalheViewModel(Dto);

            // Marks the listed items from the user's restrictions, then sorts them by description
            // for display.
            Restricoes.Atualizar(restricoesUsuario);
            Restricoes.Ordenar(a => a.Descricao);

            foreach (var item in Restricoes.Itens.SelectMany(item => item.Direitos.Itens))
            {
                item.PropertyChanged += DireitoPropertyChanged;
            }

            Valido = Restricoes.Itens.Any(x => x.Direitos.Itens.Any(z => z.Selecionado));
        }

        private void DireitoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Valido = Restricoes.Itens.Any(x => x.Direitos.Itens.Any(z => z.Selecionado));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var perfilDto = dto as PerfilDto;

            perfilDto?.AdicionarRestricoes(Restricoes.Dtos);
        }

        public override void Dispose()
        {
            foreach (var item in Restricoes.Itens.SelectMany(item => item.Direitos.Itens))
            {
                item.PropertyChanged -= DireitoPropertyChanged;
            }

            Restricoes.Dispose();
            Restricoes = null;

            base.Dispose();
        }

        public string Pesquisa
        {
            get { return GetProperty(() => Pesquisa); }
            set { SetProperty(() => Pesquisa, value, FiltrarRestricoes); }
        }

        private void FiltrarRestricoes()
        {
            var termoPesquisa = Pesquisa?.Trim().ToLowerInvariant() ?? string.Empty;
            var temPesquisa = !string.IsNullOrEmpty(termoPesquisa);

            foreach (var restricao in Restricoes.Itens)
            {
                // Worked case: with the term "exc" and a restriction "Clientes" holding the rights
                // "Incluir" and "Excluir", the restriction does not match. Only "Excluir" stays
                // visible, and the restriction stays visible and expands because one of its rights
                // does.
                var restricaoCorresponde = !temPesquisa || restricao.Descricao.ToLowerInvariant().Contains(termoPesquisa);

                foreach (var direito in restricao.Direitos.Itens)
                {
                    direito.Visivel = restricaoCorresponde || direito.Descricao.ToLowerInvariant().Contains(termoPesquisa);
                }

                restricao.Visivel = restricaoCorresponde || restricao.Direitos.Itens.Any(d => d.Visivel);
                // With no term, or one made only of whitespace, every restriction and right is
                // visible and all are collapsed.
                restricao.IsExpanded = temPesquisa && restricao.Visivel;
            }

            RaisePropertyChanged(() => DescricaoSelecionarTodos);
        }

        public string DescricaoSelecionarTodos => HelperString.IsNullOrEmpty(Pesquisa) ? "Marcar/Desmarcar todos" : "Marcar/Desmarcar todos os visíveis";

        public bool SelecionarTodos
        {
            get { return GetProperty(() => SelecionarTodos); }
            set
            {
                SetProperty(() => SelecionarTodos, value, () =>
                {
                    // Only visible rights change, so after a search the toggle affects just the
                    // filtered results.
                    foreach (var direito in Restricoes.Itens.SelectMany(item => item.Direitos.Itens.Where(x => x.Visivel)))
                    {
                        direito.Selecionado = value;
                    }
                });
            }
        }

        /// <summary>
        /// Does nothing; projection happens in the overload that takes the user's restrictions.
        /// </summary>
        public override void ProjectedAsViewModel() { }
    }
}
