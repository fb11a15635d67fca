/*
 * Edits the notes and priority of a movement, backed by a MovimentacaoDto.
 * ProjectedAsPartialViewModel loads the notes and builds the priority list from the shared
 * priority data. AtualizarDto writes the notes and the selected priority back. A selection-view
 * parameter appends chosen stock notes to the current text.
 */
using System.Linq;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Entities.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;

namespace Otus.Modulo.Deliveries.ViewModels.Base
{
    public class DadosMovimentacaoViewModel : ViewModelPartialBase<MovimentacaoDto>
    {
        #region Construtores
        public DadosMovimentacaoViewModel(MovimentacaoDto dto) : base(dto)
        {
        }
        #endregion

        #region Metodos
        protected override void ProjectedAsPartialViewModel()
        {
            Observacao = Dto.Observacao;

            // A new list is created on each projection, so earlier selections are discarded and
            // the entry with Codigo 2 becomes the preselected item.
            Prioridades = new Lista<CodigoDescricaoDto>();
            var listaPrioridadeDto = CodigoDescricaoProjection.ProjectedAsCollectionDto(MelriRa.Infrastructure.Crosscutting.Model.Prioridades.Prioridades.Dados);
            Prioridades.Adicionar(listaPrioridadeDto);
            Prioridades.Posicionar(x => x.Codigo == 2);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // The caller must pass a MovimentacaoDto. For any other type the cast yields null and
            // the next assignment throws a NullReferenceException.
            var movimentacaoDto = dto as MovimentacaoDto;

            movimentacaoDto.Observacao = Observacao;
            movimentacaoDto.Prioridade = Prioridades.ItemSelecionado;
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// A new parameter object is built on every read, and multiSelecao allows several notes to
        /// be chosen at once.
        /// </summary>
        public SelecaoCommandParameter<System.Collections.Generic.IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<System.Collections.Generic.IEnumerable<ObservacaoDadoAdicionalDto>>(
                    "ObservacaoDadoAdicionalListaView",
                    observacao =>
                    {
                        // TrimEnd with an empty array strips trailing whitespace, and then one
                        // space is added as a separator. For example, "abc  " plus the selections
                        // "x" and "y" becomes "abc x y".
                        if (!(string.IsNullOrEmpty(Observacao)))
                            Observacao = Observacao.TrimEnd(new char[] { }) + " ";
                        // When Observacao is null or empty, the joined selection text alone
                        // becomes the value.
                        Observacao += string.Join(" ", observacao.Select(x => x.Conteudo));
                    },
                    multiSelecao: true);
            }
        }

        public string Observacao
        {
            get => GetProperty(() => Observacao);
            set => SetProperty(() => Observacao, value);
        }

        public Lista<CodigoDescricaoDto> Prioridades
        {
            get => GetProperty(() => Prioridades);
            set => SetProperty(() => Prioridades, value);
        }
        #endregion
    }
}
