/*
 * View model for the list of movements linked to a CTRC, backed by the MovimentacaoCtrcDto passed
 * to the constructor. ProjectedAsViewModel loads the DTO's movements into an observable Lista. The
 * selection callback and RemoverCommand then edit that list. AtualizarDto writes the edited list
 * back onto a DTO.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcMovimentacoesViewModel : ViewModelDtoBase<MovimentacaoCtrcDto>
    {
        public MovimentacaoCtrcMovimentacoesViewModel(MovimentacaoCtrcDto dto)
            : base(dto)
        {
            // The command is enabled only when its parameter passes the IsNotNull and
            // Is<MovimentacaoBaseDto> checks, so Remover is not reached with a null argument
            // through the command.
            RemoverCommand = new DelegateCommand<MovimentacaoBaseDto>(Remover, PodeRemover);
        }

        private void Remover(MovimentacaoBaseDto obj)
        {
            Movimentacoes.Remover(obj);
        }
        private bool PodeRemover(MovimentacaoBaseDto arg)
        {
            return arg.IsNotNull() && arg.Is<MovimentacaoBaseDto>();
        }

        public SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>> MovimentacaoCommandParameter
        {
            get
            {
                // The getter builds a new parameter on each read. The callback walks the selected
                // movements in order and adds each one that is not yet in the list.
                return new SelecaoCommandParameter<IEnumerable<MovimentacaoBaseDto>>("MovimentacaoEntradaListaView", (movimentacoes) =>
                {
                    foreach (MovimentacaoBaseDto movimentacao in movimentacoes)
                    {
                        // Duplicates are matched by Id. Picking a movement whose Id is already
                        // listed shows a dialog with its type description and number, and it is
                        // not added again.
                        if (Movimentacoes.Itens.Any(x => x.Id == movimentacao.Id))
                        {
                            DialogoFactory.MostrarDialogoConfirma(string.Format("{0} número {1} já está vinculada à este CTRC.", movimentacao.Tipo.RetornarDescricao(), movimentacao.Numero));
                        }
                        else
                        {
                            Movimentacoes.Adicionar(movimentacao);
                        }
                    }
                }, true);
            }
        }

        public Lista<MovimentacaoBaseDto> Movimentacoes
        {
            get { return GetProperty(() => Movimentacoes); }
            set { SetProperty(() => Movimentacoes, value); }
        }
        public ICommand<MovimentacaoBaseDto> RemoverCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            // A new Lista is created on each projection, so items from an earlier projection do
            // not carry over.
            Movimentacoes = new Lista<MovimentacaoBaseDto>();
            Movimentacoes.Adicionar(Dto.Movimentacoes.ToList());
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoCtrcDto = dto as MovimentacaoCtrcDto;
            if (movimentacaoCtrcDto.IsNull())
                return;
            // The DTO receives the list's current Itens, including adds and removes made in this
            // view model, before the base update runs.
            movimentacaoCtrcDto.Movimentacoes = Movimentacoes.Itens;
            base.AtualizarDto(ref movimentacaoCtrcDto);
        }
    }
}
