/*
 * Wraps one price-table item search DTO for editing in a list. ProjectedAsViewModel copies the
 * DTO's fields into properties. Changing Preco or PercentualComissaoItem raises AlterouPrecoEvent
 * with a fresh ItemTabelaPrecoDto built from the current values. RemoverCommand raises
 * RemoverEvent with the wrapped DTO, so the owning list can remove it.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TabelasPreco.ViewModels
{
    public class ItemTabelaPrecoViewModel : ViewModelDtoBase<ItemTabelaPrecoPesquisaDto>, IViewModelTitulo
    {
        /// <summary>
        /// Raised through the SetProperty callback, so it fires only when Preco or
        /// PercentualComissaoItem actually changes value, including during ProjectedAsViewModel.
        /// </summary>
        public event EventHandler<ItemTabelaPrecoDto> AlterouPrecoEvent;

        public event EventHandler<ItemTabelaPrecoPesquisaDto> RemoverEvent;

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public ItemTabelaPrecoViewModel() : base(new ItemTabelaPrecoPesquisaDto())
        {

        }

        /// <summary>
        /// Only this constructor creates RemoverCommand.
        /// </summary>
        public ItemTabelaPrecoViewModel(ItemTabelaPrecoPesquisaDto item) : base(item)
        {
            RemoverCommand = new DelegateCommand(OnRemoverEvent);
        }

        /// <summary>
        /// Validation rejects zero and negative prices, so 0 or -1 produce the given error message.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Preço' deve ser maior que zero.")]
        public decimal Preco
        {
            get => GetProperty(() => Preco);
            set => SetProperty(() => Preco, value, OnAlterouPrecoEvent);
        }

        public decimal PercentualComissaoItem
        {
            get => GetProperty(() => PercentualComissaoItem);
            set => SetProperty(() => PercentualComissaoItem, value, OnAlterouPrecoEvent);
        }

        public string PrecoReferencia { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal CustoMedio { get; set; }
        public decimal PrecoVenda { get; set; }
        public string ProdutoServicoDescricao { get; set; }
        public string ProdutoServicoCodigoInterno { get; set; }
        public TipoOperacaoDto Operacao { get; set; }

        /// <summary>
        /// Order matters: Preco is assigned before Operacao and PercentualComissaoItem, so the
        /// change event raised by Preco carries their previous values. The event raised by
        /// PercentualComissaoItem, assigned last, carries them all as loaded.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PrecoReferencia = Dto.PrecoReferencia;
            PrecoVenda = Dto.PrecoVenda;
            PrecoCusto = Dto.PrecoCusto;
            CustoMedio = Dto.CustoMedio;
            ProdutoServicoDescricao = Dto.ProdutoServicoDescricao;
            ProdutoServicoCodigoInterno = Dto.ProdutoServicoCodigoInterno;
            Preco = Dto.Preco;
            Operacao = Dto.TipoOperacao;
            PercentualComissaoItem = Dto.PercentualComissaoItem;
        }
        
        public override void AtualizarDto<T>(ref T dto)
        {
            
        }

        public string ToTituloLista() => "Itens da tabela de preço";

        /// <summary>
        /// Builds a new DTO with only price, reference price, operation and commission. The
        /// null-conditional call skips it when nothing is subscribed.
        /// </summary>
        protected virtual void OnAlterouPrecoEvent()
        {
            AlterouPrecoEvent?.Invoke(this, new ItemTabelaPrecoDto
            {
                Preco = Preco,
                PrecoReferencia = PrecoReferencia,
                TipoOperacao = Operacao,
                PercentualComissaoItem = PercentualComissaoItem
            });
        }

        protected virtual void OnRemoverEvent()
        {
            // Passes the original DTO, not a copy of the edited properties.
            RemoverEvent?.Invoke(this, Dto);
        }

        public ICommand RemoverCommand { get; set; }
    }
} 
