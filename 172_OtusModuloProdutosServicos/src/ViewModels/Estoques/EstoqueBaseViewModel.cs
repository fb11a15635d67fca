/*
 * Turns a stock DTO into bindable quantity and fractional-sale properties, and writes the edited
 * values back into a product-company DTO. A subclass must assign TiposEstoque before it calls the
 * base ProjectedAsViewModel. The selected stock type decides VendaFracionadaVisivel, once when the
 * view model is projected and again on each later change, through a subscription kept in
 * _subscribe. AtualizarDto starts from the stock DTO that TiposEstoque produces and then overlays
 * the limits, the id and the fractional-sale flag. Dispose releases the subscription and the combo
 * view model.
 */
using System;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public abstract class EstoqueBaseViewModel : ViewModelDtoBase<EstoqueDto>
    {
        /// <summary>
        /// The product type is kept only so that ProjectedAsViewModel can set TipoEstoqueVasilhame.
        /// </summary>
        protected EstoqueBaseViewModel(EstoqueDto estoqueDto, TipoProdutoServico tipo) : base(estoqueDto)
        {
            _tipoProdutoServico = tipo;
        }

        /// <summary>
        /// This must be set before ProjectedAsViewModel runs, and EstoqueNormalViewModel does so.
        /// When it is null, projection shows a dialog instead of subscribing.
        /// </summary>
        public TipoEstoqueNormalComboBoxViewModel TiposEstoque { get; set; }

        [NaoPermitirValorMenorZero(ErrorMessage = "'Quantidade mínima' não pode ser menor que zero.")]
        public decimal QuantidadeMinima
        {
            get { return GetProperty(() => QuantidadeMinima); }
            set { SetProperty(() => QuantidadeMinima, value); }
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "'Quantidade máxima' não pode ser menor que zero.")]
        public decimal QuantidadeMaxima
        {
            get { return GetProperty(() => QuantidadeMaxima); }
            set { SetProperty(() => QuantidadeMaxima, value); }
        }

        /// <summary>
        /// QuantidadeConsignada and QuantidadeSaldo are read from the DTO during projection, but
        /// AtualizarDto does not copy them back.
        /// </summary>
        public decimal QuantidadeConsignada
        {
            get { return GetProperty(() => QuantidadeConsignada); }
            set { SetProperty(() => QuantidadeConsignada, value); }
        }

        public decimal QuantidadeSaldo
        {
            get { return GetProperty(() => QuantidadeSaldo); }
            set { SetProperty(() => QuantidadeSaldo, value); }
        }

        /// <summary>
        /// This is derived from the selected stock type, not from the DTO. It is true only for
        /// Normal or NormalReadOnly.
        /// </summary>
        public bool VendaFracionadaVisivel
        {
            get { return GetProperty(() => VendaFracionadaVisivel); }
            set { SetProperty(() => VendaFracionadaVisivel, value); }
        }

        /// <summary>
        /// This holds the user's choice. It is saved as true only while VendaFracionadaVisivel is
        /// also true.
        /// </summary>
        public bool PermiteVendaFracionada
        {
            get { return GetProperty(() => PermiteVendaFracionada); }
            set { SetProperty(() => PermiteVendaFracionada, value); }
        }

        public bool TipoEstoqueVasilhame
        {
            get { return GetProperty(() => TipoEstoqueVasilhame); }
            set { SetProperty(() => TipoEstoqueVasilhame, value); }
        }

        public override void ProjectedAsViewModel()
        {
            QuantidadeMinima = Dto.QuantidadeMinima;
            QuantidadeMaxima = Dto.QuantidadeMaxima;
            QuantidadeConsignada = Dto.QuantidadeConsignada;
            QuantidadeSaldo = Dto.QuantidadeSaldo;
            PermiteVendaFracionada = Dto.PermiteVendaFracionada;
            TipoEstoqueVasilhame = _tipoProdutoServico.Equals(TipoProdutoServico.Vasilhame);

            // The subscription comes after the values are loaded. Pendencies is then raised so
            // that bindings re-read it against the new values.
            AssinarAlterouItemSelecionadoEstoque();
            RaisePropertyChanged(() => Pendencies);
        }

        private void AssinarAlterouItemSelecionadoEstoque()
        {
            // When there is no combo, the method returns after the dialog. No subscription is
            // made, and VendaFracionadaVisivel keeps its previous value.
            if (TiposEstoque.IsNull())
            {
                DialogoFactory.MostrarDialogoConfirma("É necessário criar o tipo do estoque!", false, HorizontalAlignment.Center);
                return;
            }

            // The current selection is applied at once, so the flag does not wait for the user to
            // change the selection.
            if (TiposEstoque.PossuiItemSelecionado)
                VerificarVendaFracionadaVisivel(TiposEstoque.ItemSelecionado);

            // Any earlier subscription is released first, so projecting a second time does not
            // leave two handlers updating the flag.
            _subscribe?.Dispose();
            _subscribe = TiposEstoque.WhenAlterouItemSelecionado.Subscribe(VerificarVendaFracionadaVisivel);
        }

        private void VerificarVendaFracionadaVisivel(TipoEstoque tipoEstoque)
        {
            // For example, a Normal selection gives true, and any other TipoEstoque subclass gives
            // false.
            VendaFracionadaVisivel = tipoEstoque is Normal || tipoEstoque is NormalReadOnly;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type is left untouched.
            var v = dto as ProdutoServicoEmpresaDto;

            if (v == null)
                return;

            // Estoque is replaced by a fresh DTO from the combo, so the fields below must be
            // assigned after this line. Values set before it would be lost.
            v.ProdutoEmpresa.Estoque = TiposEstoque.Dto();
            v.ProdutoEmpresa.Estoque.QuantidadeMaxima = QuantidadeMaxima;
            v.ProdutoEmpresa.Estoque.QuantidadeMinima = QuantidadeMinima;

            v.ProdutoEmpresa.Estoque.Id = Dto.Id;
            // For example, if the user ticked fractional sale but the selected type is not Normal
            // or NormalReadOnly, the saved value is false.
            v.ProdutoEmpresa.Estoque.PermiteVendaFracionada = VendaFracionadaVisivel && PermiteVendaFracionada ? true : false;

            base.AtualizarDto(ref v);
        }

        public bool TipoVisivel
        {
            get
            {
                // This is recomputed on every read by passing the three profile types to
                // DadosSistema.PodeExecutarFuncao. Nothing is cached.
                return DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
            }
        }

        /// <summary>
        /// The subscription is released before the combo it listens to is disposed.
        /// </summary>
        public override void Dispose()
        {
            _subscribe.Dispose();
            TiposEstoque.Dispose();
            base.Dispose();
        }

        private IDisposable _subscribe;
        private readonly TipoProdutoServico _tipoProdutoServico;
    }
}
