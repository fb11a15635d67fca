/*
 * Manages the tiered wholesale prices of an ad. The user enters a minimum quantity, a maximum
 * quantity and a unit price, and a command appends them as a tier. Each new tier must start above
 * the previous maximum and cost less per unit. Existing tiers are loaded from `Dto.Wholesale` in
 * `ProjectedAsViewModel` and written back in `AtualizarDto`. Price-change events from the parent
 * ad view model, and from an optionally linked variation view model, update `Dto.Preco` and switch
 * tier entry on or off, until `Dispose` detaches the handlers.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Anuncios;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    public class AnuncioShopeeAtacadoViewModel : ViewModelDtoBase<AnuncioDto>
    {
        /// <summary>
        /// Tiers are kept in insertion order, and the last item is treated as the highest quantity
        /// range; `Remover`, `PodeRemover` and `PodeAdicionar` all rely on that.
        /// </summary>
        public Lista<Wholesale> QuantidadePrecoAtacado { get; set; } = new Lista<Wholesale>();
        /// <summary>
        /// Subscribed to in the constructor and unsubscribed in `Dispose`.
        /// </summary>
        private readonly AnuncioShopeeViewModel _anuncioViewModel;
        /// <summary>
        /// At most one variation view model is linked at a time, replaced through
        /// `VincularVariacao`.
        /// </summary>
        private AnuncioShopeeVariacaoViewModel _anuncioVariacaoViewModel;
        /// <summary>
        /// False after a price event reports zero or less; this blocks adding tiers and produces
        /// the "same price" message.
        /// </summary>
        public bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            set
            {
                SetProperty(() => Habilitado, value);
            }
        }
        /// <summary>
        /// Minimum quantity for the next tier. Once a tier exists, it is set automatically to the
        /// last tier's maximum plus one.
        /// </summary>
        public int QuantideMinima
        {
            get { return GetProperty(() => QuantideMinima); }
            set
            {
                SetProperty(() => QuantideMinima, value);
            }
        }
        public int QuantidadeMaxima
        {
            get { return GetProperty(() => QuantidadeMaxima); }
            set
            {
                SetProperty(() => QuantidadeMaxima, value);
            }
        }
        /// <summary>
        /// True only while no tier exists, because later minimums are derived from the previous
        /// maximum.
        /// </summary>
        public bool PodeEditarQuantidadeMinima
        {
            get { return GetProperty(() => PodeEditarQuantidadeMinima); }
            set
            {
                SetProperty(() => PodeEditarQuantidadeMinima, value);
            }
        }
        public decimal PrecoUnitario
        {
            get { return GetProperty(() => PrecoUnitario); }
            set
            {
                SetProperty(() => PrecoUnitario, value);
            }
        }
        /// <summary>
        /// Newline-joined validation messages, rebuilt every time `PodeAdicionar` is evaluated.
        /// </summary>
        public string ToolTipError
        {
            get { return GetProperty(() => ToolTipError); }
            set
            {
                SetProperty(() => ToolTipError, value);
            }
        }
        public ICommand AdicionarQuantidadePrecoAtacadoCommand { get; set; }
        public ICommand RemoverCommand { get; set; }
        /// <summary>
        /// `Habilitado` starts true, so tiers can be added until a price event reports a
        /// non-positive price.
        /// </summary>
        public AnuncioShopeeAtacadoViewModel(AnuncioDto dto, AnuncioShopeeViewModel AnuncioViewModel) : base(dto)
        {

            _anuncioViewModel = AnuncioViewModel;
            _anuncioViewModel.AlterouPrecoEvent += AlterouPrecoEvent;
            AdicionarQuantidadePrecoAtacadoCommand = new DelegateCommand(AdicionarQuantidadePrecoAtacado, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
            Habilitado = true;
        }
        /// <summary>
        /// Only the last tier can be removed (see `PodeRemover`), so the next minimum becomes the
        /// new last maximum plus one. With tiers 2–5 and 6–10, removing 6–10 sets the minimum to 6.
        /// When the list empties, the minimum resets to 2 and becomes editable again.
        /// </summary>
        protected virtual void Remover(object variacao)
        {
            QuantidadePrecoAtacado.Remover(variacao as Wholesale);
            if (QuantidadePrecoAtacado.Itens.Any())
            {
                QuantideMinima = QuantidadePrecoAtacado.Itens.LastOrDefault().max_count + 1;
            }
            else
            {
                QuantideMinima = 2;
                PodeEditarQuantidadeMinima = true;
            }
        }
        /// <summary>
        /// Allowing removal of only the last tier keeps the quantity ranges contiguous.
        /// </summary>
        protected bool PodeRemover(object variacao)
        {
            return QuantidadePrecoAtacado.Itens.Any() && QuantidadePrecoAtacado.Itens.Last().Equals(variacao as Wholesale);
        }
        /// <summary>
        /// Unlinks any earlier variation first, so only one variation's events reach this object.
        /// Parent and variation price changes share the same handler.
        /// </summary>
        public void VincularVariacao(AnuncioShopeeVariacaoViewModel anuncioShopeeVariacaoViewModel)
        {
            DesvincularVariacao();
            _anuncioVariacaoViewModel = anuncioShopeeVariacaoViewModel;
            _anuncioVariacaoViewModel.AlterouPrecoVariacoesEvent += AlterouPrecoEvent;
        }
        public void DesvincularVariacao()
        {
            if (HelperObject.IsNotNull(_anuncioVariacaoViewModel))
            {
                _anuncioVariacaoViewModel.AlterouPrecoVariacoesEvent -= AlterouPrecoEvent;
            }
            _anuncioVariacaoViewModel = null;
        }
        /// <summary>
        /// A non-positive price disables tier entry and leaves `Dto.Preco` unchanged. A positive
        /// price is stored. `Valid` and `Pendencies` are re-raised because the first tier may no
        /// longer be cheaper than the product.
        /// </summary>
        private void AlterouPrecoEvent(object sender, decimal novoPreco)
        {
            Habilitado = novoPreco > decimal.Zero;
            if (Habilitado)
            {
                Dto.Preco = novoPreco;
            }
            RaisePropertiesChanged(() => Valid, () => Pendencies);
        }
        /// <summary>
        /// Appends a tier from the current inputs, then prepares the next one. Min 2 and max 5 give
        /// a next minimum of 6, with max and price cleared to 0 and the minimum locked.
        /// </summary>
        public void AdicionarQuantidadePrecoAtacado()
        {
            QuantidadePrecoAtacado.Adicionar(new Wholesale
            {
                min_count = QuantideMinima,
                max_count = QuantidadeMaxima,
                unit_price = PrecoUnitario
            });
            QuantideMinima = QuantidadeMaxima + 1;
            PodeEditarQuantidadeMinima = false;
            QuantidadeMaxima = 0;
            PrecoUnitario = 0;
        }
        /// <summary>
        /// Copies each stored `WholesaleDto` into a new `Wholesale`. If tiers exist, the next
        /// minimum follows the last maximum and is locked.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            QuantidadePrecoAtacado.Adicionar(Dto.Wholesale.Select(x => new Wholesale
            {
                min_count = x.min_count,
                max_count = x.max_count,
                unit_price = x.unit_price
            }));
            if (QuantidadePrecoAtacado.Itens.Any())
            {
                QuantideMinima = QuantidadePrecoAtacado.Itens.LastOrDefault().max_count + 1;
                PodeEditarQuantidadeMinima = false;
            }
            else
            {
                PodeEditarQuantidadeMinima = true;
            }
            RaisePropertiesChanged(() => Valid, () => Error);
        }
        /// <summary>
        /// Used as the add command's can-execute check. For the first tier it requires a minimum of
        /// at least 2, a maximum no lower than the minimum, and a price above 0 and below
        /// `Dto.Preco`. For later tiers it requires a minimum above the last maximum, a maximum
        /// above the minimum, a price below the last unit price, and fewer than 5 tiers. Example:
        /// last tier 2–5 at 9.00; min 6, max 10 and 8.50 pass, but 9.00 fails.
        /// </summary>
        protected bool PodeAdicionar()
        {
            List<string> erros = new List<string>();
            if (QuantidadePrecoAtacado.Itens.Count == 0)
            {
                if (Dto.Preco == 0 && Habilitado)
                {
                    erros.Add("Informe o produto do anúncio antes de prosseguir.");
                }
                if (!Habilitado)
                {
                    erros.Add("Variações devem possuir todas o mesmo preço para utilizar o preço de atacado.");
                }
                if (QuantideMinima < 2)
                {
                    erros.Add("Quantidade mínima deve ser maior que 2.");
                }
                if (QuantidadeMaxima < QuantideMinima)
                {
                    erros.Add("Quantidade máxima deve ser maior que a quantidade mínima.");
                }
                if (PrecoUnitario > Dto.Preco)
                {
                    erros.Add("Preço unitário deve ser menor que o preço do produto.");
                }
                if (PrecoUnitario == 0)
                {
                    erros.Add("Preço deve ser maior que zero.");
                }
            }
            else
            {
                if (QuantideMinima <= QuantidadePrecoAtacado.Itens.Last().max_count)
                {
                    erros.Add("Quantidade mínima deve ser maior que a quantidade máxima já informada.");
                }
                if (QuantidadeMaxima <= QuantideMinima)
                {
                    erros.Add("Quantidade máxima deve ser maior que a quantidade mínima.");
                }
                if (PrecoUnitario >= QuantidadePrecoAtacado.Itens.Last()?.unit_price)
                {
                    erros.Add("Preço unitário deve ser menor que o preço unitário já informado.");
                }
                if (PrecoUnitario == 0)
                {
                    erros.Add("Preço deve ser maior que zero.");
                }
                if (QuantidadePrecoAtacado.Itens.Count == 5)
                {
                    erros.Add("Limite máximo de preços diferenciados é 5.");
                }
            }
            // The tooltip is refreshed as a side effect of each can-execute query.
            ToolTipError = string.Join("\n", erros);
            if (QuantidadePrecoAtacado.Itens.Count == 0)
            {
                return QuantideMinima >= 2 && QuantidadeMaxima >= QuantideMinima && PrecoUnitario < Dto.Preco && PrecoUnitario > 0
                    && QuantidadePrecoAtacado.Itens.Count < 6 && Habilitado;
            }
            else
            {
                return QuantideMinima > QuantidadePrecoAtacado.Itens.Last().max_count && QuantidadeMaxima > QuantideMinima && PrecoUnitario < QuantidadePrecoAtacado.Itens.Last().unit_price
                    && PrecoUnitario > 0 && QuantidadePrecoAtacado.Itens.Count < 5 && Habilitado;
            }
        }
        /// <summary>
        /// Always empty; problems are reported through `Valid`, `Pendencies` and `ToolTipError`
        /// instead.
        /// </summary>
        public override string Error
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// Only the first tier is compared, since every later tier must be cheaper than it.
        /// Example: first tier at 9.00 and product price lowered to 8.00 makes this false; an empty
        /// list is always valid.
        /// </summary>
        public override bool Valid
        {
            get
            {
                return (QuantidadePrecoAtacado.Itens?.FirstOrDefault()?.unit_price < Dto.Preco) || !QuantidadePrecoAtacado.Itens.Any();
            }
        }
        /// <summary>
        /// Returns the single warning message only when `Valid` is false; otherwise an empty array.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                return
                (Valid) ? new string[0] :
                new List<string>()
                {
                    "O preço do produto foi alterado para um preço menor que o de atacado, ajuste os valores antes de salvar."
                }.ToArray();
            }
        }
        /// <summary>
        /// Detaches this object's handler from the parent and from any linked variation before base
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            _anuncioViewModel.AlterouPrecoEvent -= AlterouPrecoEvent;
            DesvincularVariacao();
            base.Dispose();
        }
        /// <summary>
        /// Expects `dto` to be an `AnuncioDto`. It replaces its `Wholesale` with `WholesaleDto`
        /// copies of the current tiers, then lets the base class apply the rest.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            AnuncioDto anuncio = dto as AnuncioDto;
            anuncio.Wholesale = QuantidadePrecoAtacado.Itens.Select(x => new WholesaleDto
            {
                min_count = x.min_count,
                max_count = x.max_count,
                unit_price = x.unit_price
            });
            base.AtualizarDto(ref anuncio);
        }
    }
}
