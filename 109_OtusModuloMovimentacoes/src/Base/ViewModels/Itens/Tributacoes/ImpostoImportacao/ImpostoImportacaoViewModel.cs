/*
 * Holds the import values of an item (ValorBaseCalculoImportacao, ValorDespesaAduaneira,
 * ValorImportacao, ValorIof, NumeroControleFichaConteudoImportacao) and its list of import
 * declarations as bindable properties. ProjectedAsViewModel copies them from the ItemDto and
 * builds the declaration list, and AtualizarDto writes them back into an ItemDto. The declaration
 * list is edited through a caller-supplied action. The command hands that action the current items
 * and a callback that receives the new ones. ProjectedAsViewModel has to run before the command is
 * used, because the list only exists once it is projected.
 */
namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.ImpostoImportacao
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Otus.Infraestrutura.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    public class ImpostoImportacaoViewModel : ViewModelDtoBase<ItemDto>
    {
        #region Construtores

        /// <summary>
        /// declararImportacao receives the current declarations and a callback. Whatever collection
        /// it passes to that callback becomes the new content of the list.
        /// </summary>
        public ImpostoImportacaoViewModel(
            ItemDto dto, 
            Action<IEnumerable<DeclaracaoImportacaoDto>, Action<IEnumerable<DeclaracaoImportacaoDto>>> declararImportacao)
            : base(dto)
        {
            DeclaracaoImportacaoCommand = new DelegateCommand(() =>
            {
                declararImportacao(DeclaracoesImportacao.Itens, (declaracoesImportacao) =>
                {
                    // Clearing before adding makes the callback a full replacement rather than an
                    // append, so passing the same declarations back does not duplicate them.
                    DeclaracoesImportacao.Limpar();

                    DeclaracoesImportacao.Adicionar(declaracoesImportacao);
                    
                    // The list keeps the same instance, so the property would not report a change
                    // on its own. This notification lets bindings refresh.
                    RaisePropertyChanged(() => DeclaracoesImportacao);
                });
            });
        }

        #endregion

        #region Propriedades

        public ICommand DeclaracaoImportacaoCommand { get; set; }

        public decimal ValorBaseCalculoImportacao
        {
            get { return GetProperty(() => ValorBaseCalculoImportacao); }
            set { SetProperty(() => ValorBaseCalculoImportacao, value); }
        }

        public decimal ValorDespesaAduaneira
        {
            get { return GetProperty(() => ValorDespesaAduaneira); }
            set { SetProperty(() => ValorDespesaAduaneira, value); }
        }

        public decimal ValorImportacao
        {
            get { return GetProperty(() => ValorImportacao); }
            set { SetProperty(() => ValorImportacao, value); }
        }

        public decimal ValorIof
        {
            get { return GetProperty(() => ValorIof); }
            set { SetProperty(() => ValorIof, value); }
        }

        public string NumeroControleFichaConteudoImportacao
        {
            get { return GetProperty(() => NumeroControleFichaConteudoImportacao); }
            set { SetProperty(() => NumeroControleFichaConteudoImportacao, value); }
        }

        public Lista<DeclaracaoImportacaoDto> DeclaracoesImportacao
        {
            get { return GetProperty(() => DeclaracoesImportacao); }
            set { SetProperty(() => DeclaracoesImportacao, value); }
        }

        #endregion

        #region Métodos

        public override void ProjectedAsViewModel()
        {
            ValorBaseCalculoImportacao = Dto.ValorBaseCalculoImportacao;
            ValorDespesaAduaneira = Dto.ValorDespesaAduaneira;
            ValorImportacao = Dto.ValorImportacao;
            ValorIof = Dto.ValorIof;
            NumeroControleFichaConteudoImportacao = Dto.NumeroControleFichaConteudoImportacao;

            // A new list is built on every projection, so declarations set earlier through the
            // command are dropped and replaced by those on Dto.
            DeclaracoesImportacao = new Lista<DeclaracaoImportacaoDto>();

            DeclaracoesImportacao.Adicionar(Dto.DeclaracoesImportacao);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;

            // When dto is not an ItemDto, the as cast yields null and nothing is written, and the
            // base class update is skipped as well.
            if (HelperObject.IsNull(itemDto))
                return;

            itemDto.ValorBaseCalculoImportacao = ValorBaseCalculoImportacao;
            itemDto.ValorDespesaAduaneira = ValorDespesaAduaneira;
            itemDto.ValorImportacao = ValorImportacao;
            itemDto.ValorIof = ValorIof;
            itemDto.NumeroControleFichaConteudoImportacao = NumeroControleFichaConteudoImportacao;
            itemDto.DeclaracoesImportacao = DeclaracoesImportacao.Itens;

            base.AtualizarDto(ref itemDto);
        }

        #endregion Métodos
    }
}
