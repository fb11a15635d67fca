/*
 * Edits the import declarations of a movement item as a list with a detail record, holding the
 * movement the declarations can be copied from. On projection, if the list is still empty, it
 * takes the declarations of the last item in the movement that has real, non-empty ones and opens
 * a record on the first of them. AtualizarDto writes the edited list back into a caller's list,
 * and CriarFormulario builds a form over the same list and movement.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao
{
    public class DeclaracaoImportacaoViewModel : ViewModelDetalheBase<DeclaracaoImportacaoDto, DeclaracaoImportacaoListaManutencaoDetalhe, DeclaracaoImportacaoFichaManutencaoDetalhe>,
        IViewModelPrincipal, IViewModelTitulo, IViewModelDtoBase, IViewModelBase
    {
        /// <summary>
        /// Set only by the two-argument constructor; it is the source of the copied declarations
        /// and is passed on to the form.
        /// </summary>
        private readonly MovimentacaoDto _movimentacao;

        public DeclaracaoImportacaoViewModel() : base(new List<DeclaracaoImportacaoDto>())
        {
        }

        /// <summary>
        /// Copies the sequence into a new list, so edits change this list and not the caller's
        /// sequence.
        /// </summary>
        public DeclaracaoImportacaoViewModel(IEnumerable<DeclaracaoImportacaoDto> declaracoesImportacao, MovimentacaoDto movimentacao)
            : base(new List<DeclaracaoImportacaoDto>(declaracoesImportacao))
        {
            _movimentacao = movimentacao;
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Replication runs only after the base projection has finished.
            ReplicarUltimaDeclaracao();
        }

        private void ReplicarUltimaDeclaracao()
        {
            // Picks the last item whose declarations are neither the null-object type nor empty.
            // For items A with [d1], B with a null-object list and C with [], it picks A. The ?.
            // yields null when no item matches.
            IEnumerable<DeclaracaoImportacaoDto> declaracoesImportacaoDto = _movimentacao.Itens
                                                                                          .LastOrDefault(i => i.DeclaracoesImportacao.IsNot<IEnumerable<DeclaracaoImportacaoDtoNull>>()
                                                                                                              && i.DeclaracoesImportacao.Any())?
                                                                                          .DeclaracoesImportacao;

            // Stops when no source was found, when this view model already holds declarations (so
            // existing entries are not replaced), or when the source is empty.
            if (!declaracoesImportacaoDto.IsNotNull() || Dto.Any() || !declaracoesImportacaoDto.Any())
                return;

            // The record starts from the first declaration of that item only.
            FichaDetalheViewModel = new DeclaracaoImportacaoFichaManutencaoDetalhe(declaracoesImportacaoDto.FirstOrDefault());
            FichaDetalheViewModel.ProjectedAsViewModel();

            AtualizarIndice();
            // Shows the record instead of the list.
            IsLista = false;
        }

        /// <summary>
        /// Clears and refills the caller's list in place, so every holder of that reference sees
        /// the edited declarations.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var declaracoes = dto as List<DeclaracaoImportacaoDto>;
            declaracoes.Clear();
            declaracoes.AddRange(Dto);
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            // The form receives the current list and the same movement, so its tab can replicate
            // declarations in the same way.
            return new DeclarcaoImportacaoFormulario(Dto, _movimentacao);
        }

        public string ToTituloFicha()
        {
            return "Declarações Importação";
        }
    }
}
