/*
 * Edits a "gift" promotion, which is stored as a 100% discount on the benefit products. It
 * composes a condition ItemPromocaoViewModel and a benefit ItemBeneficioViewModel with its
 * quantity field hidden, and projects the given dto into both on construction. AtualizarDto writes
 * the type, condition, benefit and a fixed Desconto of 100. Validity depends only on the two
 * sub-forms.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class OutroProdutoDeBrindeViewModel : TipoPromocaoScanntechViewModel
    {
        public OutroProdutoDeBrindeViewModel(PromocaoScanntechDto promocaoScanntechDto)
            : base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;

            Item = new ItemPromocaoViewModel();

            ItemBeneficio = new ItemBeneficioViewModel();
            // The benefit quantity is hidden, so the gift is described only by its products.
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

        /// <summary>
        /// The prefix already contains the fixed 100, so together with the suffix the view reads as
        /// a 100% discount.
        /// </summary>
        public string PrefixoBeneficioToText => "O cliente recebe um desconto de 100";

        public string SufixoBeneficioToText => "% na compra de qualquer um dos itens";

        #endregion

        #region Métodos públicos

        public override void AtualizarDto(PromocaoScanntechDto promocaoScanntechDto)
        {
            promocaoScanntechDto.Tipo = MelriRa.Infrastructure.Crosscutting.Enum.Scanntech.TipoPromocao.OutroProdutoDeBrinde;
            promocaoScanntechDto.Detalhe.Condicao = Item.ObterCondicao();
            promocaoScanntechDto.Detalhe.Beneficio = ItemBeneficio.ObterBeneficio();
            // The gift is stored as a 100% discount, so no discount field is exposed for editing.
            promocaoScanntechDto.Detalhe.Desconto = 100;
        }

        public void ProjectedAsViewModel()
        {
            Item.ProjectedAsViewModel(Dto);

            // No discount is read back, since it is always written as 100.
            ItemBeneficio.ProjectedAsViewModel(Dto);
        }

        #endregion

        #region Validação

        /// <summary>
        /// With no own field to check, a null sub-form counts as valid.
        /// </summary>
        public override bool Valid => (Item?.Valid ?? true) && (ItemBeneficio?.Valid ?? true);

        public override string[] Pendencies
        {
            get
            {
                var pendencies = base.Pendencies.ToList();
                pendencies.AddRange(Item.Pendencies);
                pendencies.AddRange(ItemBeneficio.Pendencies);

                return pendencies.ToArray();
            }
        }

        #endregion
    }
}
