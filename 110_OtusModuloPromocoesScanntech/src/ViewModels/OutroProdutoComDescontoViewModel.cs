/*
 * Edits a promotion where buying the condition items gives a percentage discount on benefit items.
 * ItemPromocaoViewModel holds the condition, ItemBeneficioViewModel holds the benefit products,
 * and Desconto holds the percentage. The constructor projects the given dto into all three.
 * AtualizarDto writes the type, the condition, the benefit and the discount back into the dto it
 * receives. Validity requires both sub-forms to be valid and Desconto to be positive.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System.Windows;
using System.Linq;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class OutroProdutoComDescontoViewModel : TipoPromocaoScanntechViewModel
    {
        public OutroProdutoComDescontoViewModel(PromocaoScanntechDto promocaoScanntechDto)
            : base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;

            // Both sub-forms are created before ProjectedAsViewModel, which loads data into each.
            Item = new ItemPromocaoViewModel();

            ItemBeneficio = new ItemBeneficioViewModel();
            // The benefit's quantity field is hidden here, because the benefit is defined only by
            // its products and the discount.
            ItemBeneficio.SetarQuantidadeVisivel(Visibility.Collapsed);

            ProjectedAsViewModel();
        }

        #region Propriedades

        public ItemPromocaoViewModel Item
        {
            get => GetProperty(() => Item);
            set => SetProperty(() => Item, value);
        }

        public ItemBeneficioViewModel ItemBeneficio
        {
            get => GetProperty(() => ItemBeneficio);
            set => SetProperty(() => ItemBeneficio, value);
        }

        public PromocaoScanntechDto Dto { get; set; }

        public string PrefixoBeneficioToText => "O cliente recebe um desconto de";

        public string SufixoBeneficioToText => "% na compra de qualquer um dos itens";

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O 'Desconto' deve ser maior que zero.")]
        public decimal Desconto
        {
            get => GetProperty(() => Desconto);
            set => SetProperty(() => Desconto, value, () =>
            {
                RaisePropertyChanged(() => Valid);
            });
        }

        #endregion

        #region Métodos públicos

        public override void AtualizarDto(PromocaoScanntechDto promocaoScanntechDto)
        {
            promocaoScanntechDto.Tipo = MelriRa.Infrastructure.Crosscutting.Enum.Scanntech.TipoPromocao.OutroProdutoComDesconto;
            promocaoScanntechDto.Detalhe.Condicao = Item.ObterCondicao();
            // Unlike the leva/paga and preço fixo forms, the benefit here comes from the benefit
            // sub-form rather than an empty BeneficioDto.
            promocaoScanntechDto.Detalhe.Beneficio = ItemBeneficio.ObterBeneficio();
            promocaoScanntechDto.Detalhe.Desconto = Desconto;
        }

        public void ProjectedAsViewModel()
        {
            Item.ProjectedAsViewModel(Dto);

            ItemBeneficio.ProjectedAsViewModel(Dto);

            // The discount is set last, after both sub-forms have been loaded from the same dto.
            Desconto = Dto.Detalhe.Desconto;
        }

        #endregion

        #region Validação

        /// <summary>
        /// A null sub-form counts as valid; Desconto must still be above zero.
        /// </summary>
        public override bool Valid => (Item?.Valid ?? true) && (ItemBeneficio?.Valid ?? true) && Desconto > 0;

        public override string[] Pendencies
        {
            get
            {
                // Messages are collected in order: base, condition item, benefit item, then the
                // discount check.
                var pendencies = base.Pendencies.ToList();
                pendencies.AddRange(Item.Pendencies);
                pendencies.AddRange(ItemBeneficio.Pendencies);

                if (Desconto <= 0)
                    pendencies.Add("O 'Desconto' é obrigatório.");

                return pendencies.ToArray();
            }
        }

        #endregion
    }
}
