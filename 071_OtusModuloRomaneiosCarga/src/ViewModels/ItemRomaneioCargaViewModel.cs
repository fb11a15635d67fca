/*
 * View model for the romaneio items tab. ProjectedAsViewModel copies the items and the two print
 * flags from a RomaneioCargaDto into observable properties, and AtualizarDto writes them back.
 * Total and Quantidades are recomputed from the item list, and their change notifications follow
 * every list change. Items enter per movement through AdicionarItens and leave by movement
 * reference through RemoverItens, or one at a time through RemoverItemCommand. Itens is only
 * created in ProjectedAsViewModel, so the other members need that call first, and Dispose detaches
 * the list subscription it makes.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;
using System.ComponentModel;
using System.Linq;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
    public class ItemRomaneioCargaViewModel : ViewModelDtoBase<RomaneioCargaDto>
    {
        public ItemRomaneioCargaViewModel(RomaneioCargaDto dto)
            : base(dto)
        {
            RemoverItemCommand = new DelegateCommand<object>(RemoverItem, PodeRemoverItem);
        }

        private bool PodeRemoverItem(object arg)
        {
            var item = arg as ItemRomaneioCargaDto;
            // Removal is enabled only when the command parameter is a non-null
            // ItemRomaneioCargaDto; any other parameter type becomes null through the as cast and
            // disables the command.
            return item.IsNotNull() && item.Is<ItemRomaneioCargaDto>();
        }

        private void RemoverItem(object obj)
        {
            var item = obj as ItemRomaneioCargaDto;
            Itens.Remover(item);
        }

        /// <summary>
        /// The message reports an empty romaneio; Valid is re-raised on every list change, so
        /// bindings to it refresh as items come and go.
        /// </summary>
        [Valid(ErrorMessage = @"Não existem itens no romaneio.")]
        public Lista<ItemRomaneioCargaDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public bool ImprimirItens
        {
            get { return GetProperty(() => ImprimirItens); }
            set { SetProperty(() => ImprimirItens, value); }
        }

        public bool AgruparItensImpressao
        {
            get { return GetProperty(() => AgruparItensImpressao); }
            set { SetProperty(() => AgruparItensImpressao, value); }
        }

        /// <summary>
        /// Both values are summed on each read and never stored; with TotalPesoBruto values 120.5
        /// and 79.5, Total returns 200. Bindings only refresh because ItensOnPropertyChanged raises
        /// their notifications.
        /// </summary>
        public decimal Total => Itens.Itens.Sum(x => x.TotalPesoBruto);
        public decimal Quantidades => Itens.Itens.Sum(x => x.Quantidade);

        public override void ProjectedAsViewModel()
        {
            Itens = new Lista<ItemRomaneioCargaDto>();
            // The handler is attached before the DTO items are added, so notifications from the
            // initial fill already reach the totals.
            Itens.PropertyChanged += ItensOnPropertyChanged;

            Itens.Adicionar(Dto.Itens);
            ImprimirItens = Dto.ImprimirItens;
            AgruparItensImpressao = Dto.AgruparItensImpressao;
        }

        private void ItensOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any property change on the list, whatever its name, re-raises both totals and Valid.
            RaisePropertiesChanged(() => Total, () => Quantidades, () => Valid);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var romaneioCargaDto = dto as RomaneioCargaDto;

            // A dto of another type casts to null and is left untouched, and the base update is
            // skipped as well.
            if (romaneioCargaDto.IsNull())
                return;

            romaneioCargaDto.Itens = Itens.Itens;
            romaneioCargaDto.ImprimirItens = ImprimirItens;
            romaneioCargaDto.AgruparItensImpressao = AgruparItensImpressao;

            // The base update runs only after the item fields are set, and it receives the local
            // cast reference.
            base.AtualizarDto(ref romaneioCargaDto);
        }

        public void AdicionarItens(MovimentacaoDto movimentacaoDto)
        {
            // Cancelled movement items are skipped, and of the rest only those whose product is
            // not a ProdutoDtoNull become romaneio items. Each one stores the movement Id as
            // MovimentacaoReferencia, which is the key RemoverItens matches on later.
            foreach (var itemDto in movimentacaoDto.Itens.Where(x => x.Cancelado == false))
            {
                if (itemDto.ProdutoServico.Produto.Is<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoDtoNull>() == false)
                {
                    // Text fields go through ToStringEmptyWhenNull, while InformacaoAdicional is
                    // copied as it is.
                    Itens.Adicionar(new ItemRomaneioCargaDto
                    {
                        Quantidade = itemDto.Quantidade,
                        TotalPesoBruto = itemDto.TotalPesoBruto,
                        ProdutoDescricao = itemDto.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                        ProdutoEmpresaReferencia = itemDto.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenNull(),
                        CodigoInterno = itemDto.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull(),
                        MovimentacaoReferencia = movimentacaoDto.Id.ToStringEmptyWhenNull(),
                        UnidadeMedida = itemDto.ProdutoServico.UnidadeMedida.Sigla.ToStringEmptyWhenNull(),
                        Localizacao = itemDto.Localizacao.Descricao.ToStringEmptyWhenNull(),
                        InformacaoAdicional = itemDto.Estoque.InformacoesEstoqueImpresso
                    });
                }
            }
        }

        public void RemoverItens(MovimentacaoReferenciadaDto movimentacaoReferenciadaDto)
        {
            // ToList snapshots the matching items first, so that removing them does not alter the
            // sequence still being enumerated.
            Itens.Itens
                .Where(item => item.MovimentacaoReferencia == movimentacaoReferenciadaDto.MovimentacaoReferencia)
                .ToList().ForEach(item => { Itens.Remover(item); });
        }

        /// <summary>
        /// Comando que remove o item.
        /// </summary>
        public ICommand<object> RemoverItemCommand { get; set; }

        #region IDisposable

        /// <summary>
        /// Detaches the handler from the list created in ProjectedAsViewModel before the base
        /// disposal runs.
        /// </summary>
        public override void Dispose()
        {
            Itens.PropertyChanged -= ItensOnPropertyChanged;
            base.Dispose();
        }

        #endregion
    }
}
