/*
 * Backs the form for one Shopee listing by copying an AnuncioDto into bindable properties, letting
 * the user pick either a registered product or a kit as the listing's source, and writing the
 * edited values back into the DTO. Picking a product or kit fills the reference fields, the price
 * and the title, and raises AlterouProdutoEvent so listeners can react to the new stock.
 * PodeAlterarPreco, PodeAlterarQuantidade and PodeUtilizarInformacaoCadastroSincronismo are
 * computed on each read from KitReferencia, IsAtivo and UtilizarInformacaoCadastroSincronismo, so
 * every path that changes those inputs must announce them by hand. ProjectedAsViewModel loads the
 * listing and AtualizarDto saves it.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.AnunciosShopee.Views;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    public class AnuncioShopeeViewModel : ViewModelAtivoBase<AnuncioDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Raised from the Preco setter, and only when SetProperty reports that the stored price
        /// changed.
        /// </summary>
        public event EventHandler<decimal> AlterouPrecoEvent;
        /// <summary>
        /// Raised with the selected product's stock, or with an EstoqueDtoNull when a kit replaces
        /// the product.
        /// </summary>
        public event EventHandler<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDto> AlterouProdutoEvent;
        /// <summary>
        /// Raised on every assignment of UtilizarInformacaoCadastroSincronismo, even when the value
        /// is unchanged.
        /// </summary>
        public event EventHandler<bool> AlterouUtilizaInformacaoCadatroEvent;

        public AnuncioShopeeViewModel()
        {
            
        }

        public AnuncioShopeeViewModel(AnuncioDto dto) : base(dto)
        {
            
        }

        #region Sets/Gets

        public ISelecaoCommandParameter ProdutoCommandParameter
        {
            // A new parameter object is built on each read, so its action and validation always
            // act on this instance's current fields.
            get => new SelecaoValidacaoCommandParameter<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto>(
                regionName: "ProdutoServicoListaView",
                action: dto =>
                {
                    
                    // A product with grid stock is refused if it has more than 50 grid entries,
                    // and this happens before any field is touched, so a refused selection leaves
                    // the listing as it was.
                    if (dto.ProdutoEmpresa.Estoque is MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueGradeDto estoqueGrade)
                        if(estoqueGrade.Grades.Count() > 50)
                            throw new Exception("Shopee permite no máximo 50 variações por produto.\nSelecione outro produto.");                        
                    
                    Estoque = dto.ProdutoEmpresa.Estoque as MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDto;
                    Preco = dto.Preco.PrecoVendaVigente;

                    OnAlterouProdutoEvent(dto.ProdutoEmpresa.Estoque);

                    // True only when the stock is an EstoqueGradeDto, the same type the 50-entry
                    // check above looks for.
                    IsGrade = HelperObject.Is<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueGradeDto>(dto.ProdutoEmpresa.Estoque);

                    ProdutoServicoEmpresaCodigoInterno = dto.ProdutoServico.CodigoInterno;
                    ProdutoServicoEmpresaCodigoBarras = dto.ProdutoServico.Produto.CodigoBarras;
                    ProdutoServicoEmpresaPrecoReferencia = dto.Preco.Id;
                    ProdutoServicoEmpresaReferencia = dto.Id;
                    ProdutoServicoEmpresaDescricao = dto.ProdutoServico.Descricao;

                    // Clearing KitReferencia marks the listing as product-based, which can make
                    // PodeAlterarPreco and PodeUtilizarInformacaoCadastroSincronismo true again.
                    KitReferencia = string.Empty;

                    // The title is generated only when it is empty, so a title the user has
                    // already typed survives a product change; for example, brand "Marca",
                    // description "Caneca" and characteristic "300ml" give "Marca Caneca 300ml".
                    if (string.IsNullOrEmpty(this.Titulo))
                        Titulo = $"{dto.ProdutoServico.Produto.Marca.Descricao} {dto.ProdutoServico.Descricao} {dto.ProdutoServico.Caracteristica}"?.Trim();

                    // These flags read KitReferencia and are computed on read, so they must be
                    // announced again after the fields above change.
                    RaisePropertyChanged(() => PodeUtilizarInformacaoCadastroSincronismo);
                    RaisePropertyChanged(() => PodeAlterarPreco);
                    RaisePropertyChanged(() => PodeAlterarQuantidade);
                },
                validate: new ValidateParameter<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto>(x =>
                    HelperObject.IsNot<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDtoNull>(x.ProdutoEmpresa),
                    "Selecione um cadastro do tipo produto.", System.Windows.HorizontalAlignment.Center));
        }

        public ISelecaoCommandParameter KitCommandParameter
        {
            get => new SelecaoCommandParameter<MelriRa.Application.Main.Dto.Cadastros.Kits.KitDto>(
                regionName: "KitListaView",
                action: dto =>
                {
                    // When a kit is chosen, listeners receive an empty EstoqueDtoNull stock object
                    // rather than null.
                    OnAlterouProdutoEvent(new MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDtoNull());

                    // The product references are blanked so that AtualizarDto saves a listing that
                    // points only at the kit.
                    ProdutoServicoEmpresaCodigoInterno = string.Empty;
                    ProdutoServicoEmpresaPrecoReferencia = string.Empty;
                    ProdutoServicoEmpresaReferencia = string.Empty;
                    ProdutoServicoEmpresaDescricao = dto.Descricao;

                    KitReferencia = dto.Id;
                    // Unlike the product path, the kit description always overwrites the title.
                    Titulo = dto.Descricao.Trim();
                    // The price is the kit total: items of 2 × 10.00 and 1 × 5.00 give 25.00, and
                    // AlterouPrecoEvent fires if that total differs from the current price.
                    Preco = dto.Itens.Sum(x => x.Quantidade * x.PrecoVenda);

                    RaisePropertyChanged(() => PodeUtilizarInformacaoCadastroSincronismo);
                    RaisePropertyChanged(() => PodeAlterarPreco);
                    RaisePropertyChanged(() => PodeAlterarQuantidade);

                    // Shown after the fields are filled, warning that invoicing reads the kit's
                    // current data and not what was sent with the listing.
                    DialogoFactory.MostrarDialogoConfirma(
                           "Ao faturar o pedido o sistema sempre usará os dados atuais do Kit, por tanto alterar informações depois de enviar o anúncio podem causar divergências.",
                           false,
                           System.Windows.HorizontalAlignment.Center
                    );
                },
                exibirEstoque: true
            );
        }

        /// <summary>
        /// These plain auto-properties raise no change notifications; only the properties backed by
        /// GetProperty and SetProperty do.
        /// </summary>
        public MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDto Estoque { get; set; }
        public string ProdutoServicoEmpresaPrecoReferencia { get; set; }
        public string ProdutoServicoEmpresaReferencia { get; set; }
        public string ProdutoServicoEmpresaCodigoInterno { get; set; }

        public string ProdutoServicoEmpresaCodigoBarras
        {
            get => GetProperty(() => ProdutoServicoEmpresaCodigoBarras);
            set => SetProperty(() => ProdutoServicoEmpresaCodigoBarras, value);
        }

        public string KitReferencia
        {
            get => GetProperty(() => KitReferencia);
            set => SetProperty(() => KitReferencia, value);
        }

        /// <summary>
        /// Reads and writes the base Ativo value under another name, and a change announces
        /// PodeUtilizarInformacaoCadastroSincronismo again because that flag depends on it.
        /// </summary>
        public bool IsAtivo
        {
            get => GetProperty(() => Ativo);
            set => SetProperty(() => Ativo, value, () =>
                {
                    RaisePropertyChanged(() => PodeUtilizarInformacaoCadastroSincronismo);
                }
            );
        }

        public bool IsGrade
        {
            get => GetProperty(() => IsGrade);
            set => SetProperty(() => IsGrade, value);
        }

        /// <summary>
        /// True only for a product listing that does not take its data from the registration; a kit
        /// always locks the price, which is summed from the kit's items.
        /// </summary>
        public bool PodeAlterarPreco
        {
            get
            {
                if (HelperString.IsNullOrEmpty(KitReferencia) && !this.UtilizarInformacaoCadastroSincronismo)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// The quantity stays editable unless registration data is used, whether the listing is a
        /// kit or a product.
        /// </summary>
        public bool PodeAlterarQuantidade
        {
            get
            {
                if (!UtilizarInformacaoCadastroSincronismo)
                    return true;

                return false;
            }
        }        

        /// <summary>
        /// The registration-sync option is offered only for an active listing that is not a kit.
        /// </summary>
        public bool PodeUtilizarInformacaoCadastroSincronismo
        {
            get
            {
                if (IsAtivo && HelperString.IsNullOrEmpty(KitReferencia))
                    return true;

                return false;
            }
        }

        [Required(ErrorMessage = "O campo 'Produto' é obrigatório.", AllowEmptyStrings = false)]
        public string ProdutoServicoEmpresaDescricao
        {
            get => GetProperty(() => ProdutoServicoEmpresaDescricao);
            set => SetProperty(() => ProdutoServicoEmpresaDescricao, value);
        }

        [Required(ErrorMessage = "O campo 'Título' é obrigatório.", AllowEmptyStrings = false)]
        public string Titulo
        {
            get => GetProperty(() => Titulo);
            set => SetProperty(() => Titulo, value);
        }

        public bool Classificado
        {
            get => GetProperty(() => Classificado);
            set => SetProperty(() => Classificado, value);
        }

        public string NomeFamilia
        {
            get => GetProperty(() => NomeFamilia);
            set => SetProperty(() => NomeFamilia, value);
        }

        /// <summary>
        /// Validation rejects a price of zero or below.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Preço de venda' deve ser maior que zero.")]
        public decimal Preco
        {
            get => GetProperty(() => Preco);
            set
            {
                if(SetProperty(() => Preco, value)) OnAlterouPrecoEvent(value);
            }
        }

        public int Quantidade
        {
            get => GetProperty(() => Quantidade);
            set => SetProperty(() => Quantidade, value);
        }

        public string Condicao { get; set; }

        public bool UtilizarInformacaoCadastroSincronismo
        {
            get => GetProperty(() => UtilizarInformacaoCadastroSincronismo);
            set
            {
                // The callback announces the two derived flags again only on a real change, while
                // the event below is raised on every set.
                SetProperty(() => UtilizarInformacaoCadastroSincronismo, value, () =>
                    {
                        RaisePropertiesChanged(
                            () => PodeAlterarPreco,
                            () => PodeAlterarQuantidade
                        );
                    }
                );

                OnAlterouUtilizaInformacaoCadatroEvent(value);
            }
        }

        [Required(ErrorMessage = "O campo 'Descrição' é obrigatório.", AllowEmptyStrings = false)]
        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value);
        }

        public StatusAnuncioShopee Status
        {
            get => GetProperty(() => Status);
            set => SetProperty(() => Status, value);
        }

        public long IdShopee { get; set; }

        public bool IsTransient { get; set; }

        public bool IsReadOndy { get; set; }

        public bool Deletado { get; set; }

        public string Permalink { get; set; }

        #endregion

        #region Implements of abstract class 

        /// <summary>
        /// Loads the fields shown in the list view. It first fetches the linked product-company
        /// record through the service channel using Dto.ProdutoServicoEmpresaReferencia, because a
        /// listing that uses registration data shows that product's current sale price in place of
        /// its stored Preco.
        /// </summary>
        public override void ProjectedAsListaViewModel()
        {
            var produtoServico = Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IProdutoServicoModuleService, System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto>>(
                       service => service.ObterProdutoServicoEmpresaPorId(new[] { Dto.ProdutoServicoEmpresaReferencia }))
                   .FirstOrDefault();

            // Written to the base directly, which skips the IsAtivo callback; ProjectedAsViewModel
            // announces the dependent flag afterwards.
            base.Ativo = Dto.Ativo;
            Titulo = Dto.Titulo;
            Condicao = Dto.Condicao;
            Preco = Dto.UtilizarInformacaoCadastroSincronismo ? produtoServico.Preco.PrecoVendaVigente : Dto.Preco;
            IdShopee = Dto.IdShopee;
            Status = Dto.Status;
            // Assigned after Preco, so listeners of AlterouUtilizaInformacaoCadatroEvent already
            // see the chosen price.
            UtilizarInformacaoCadastroSincronismo = Dto.UtilizarInformacaoCadastroSincronismo;
        }

        /// <summary>
        /// Full load for the form: it runs the list projection, which includes the service lookup,
        /// and then copies the rest of the DTO.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ProjectedAsListaViewModel();

            IsReadOndy = !Dto.IsTransient();
            IsGrade = Dto.PossuiGrade;
            Quantidade = Dto.QuantidadeDisponivel;
            Condicao = Dto.Condicao;
            Descricao = Dto.Descricao;
            KitReferencia = Dto.KitReferencia;
            ProdutoServicoEmpresaReferencia = Dto.ProdutoServicoEmpresaReferencia;
            ProdutoServicoEmpresaPrecoReferencia = Dto.ProdutoServicoEmpresaPrecoReferencia;
            ProdutoServicoEmpresaDescricao = Dto.ProdutoServicoEmpresaDescricao;
            ProdutoServicoEmpresaCodigoInterno = Dto.ProdutoServicoCodigoInterno;
            ProdutoServicoEmpresaCodigoBarras = Dto.ProdutoServicoEmpresaCodigoBarras;
            Deletado = Dto.Deletado;
            Permalink = Dto.Permalink;

            // Raised last because these flags read KitReferencia, IsAtivo and the sync flag, all
            // of which are set above.
            RaisePropertyChanged(() => PodeUtilizarInformacaoCadastroSincronismo);
            RaisePropertyChanged(() => PodeAlterarPreco);
            RaisePropertyChanged(() => PodeAlterarQuantidade);
        }

        /// <summary>
        /// Copies every editable field back into the DTO. If the DTO is any other type, it is left
        /// untouched and the base update is skipped as well.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is AnuncioDto anuncioDto))
                return;

            anuncioDto.Ativo = base.Ativo;
            anuncioDto.PossuiGrade = IsGrade;
            anuncioDto.IdShopee = IdShopee;
            anuncioDto.Titulo = Titulo;
            anuncioDto.Preco = Preco;
            anuncioDto.QuantidadeDisponivel = Quantidade;
            anuncioDto.Condicao = Condicao;
            anuncioDto.Descricao = Descricao;
            anuncioDto.Status = Status;
            anuncioDto.KitReferencia = KitReferencia;
            anuncioDto.ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresaReferencia;
            anuncioDto.ProdutoServicoEmpresaPrecoReferencia = ProdutoServicoEmpresaPrecoReferencia;
            anuncioDto.ProdutoServicoEmpresaDescricao = ProdutoServicoEmpresaDescricao;
            anuncioDto.ProdutoServicoEmpresaCodigoBarras = ProdutoServicoEmpresaCodigoBarras;
            anuncioDto.Deletado = Deletado;
            anuncioDto.Permalink = Permalink;
            // The names differ here: the view model's ProdutoServicoEmpresaCodigoInterno maps to
            // the DTO's ProdutoServicoCodigoInterno.
            anuncioDto.ProdutoServicoCodigoInterno = ProdutoServicoEmpresaCodigoInterno;
            anuncioDto.UtilizarInformacaoCadastroSincronismo = UtilizarInformacaoCadastroSincronismo;

            // The base update runs after this type's fields are copied, on the same AnuncioDto
            // instance.
            base.AtualizarDto(ref anuncioDto);
        }

        public IFormulario CriarFormulario()
        {
            return new AnuncioShopeeFormulario(Dto);
        }

        public string ToTituloLista() => "Anúncios da Shopee";

        public string ToTituloFicha() => "Anúncio da Shopee";

        /// <summary>
        /// The title needs at least 25 characters and the description at least 10; a null in either
        /// makes the listing invalid.
        /// </summary>
        public override bool Valid => this.Titulo?.Length >= 25 && this.Descricao?.Length >= 10;

        /// <summary>
        /// Returns an empty array when Valid holds, and otherwise one message per failing length
        /// check; for example, a 20-character title with a 15-character description yields only the
        /// title message.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                if (Valid) return new string[] { };

                var pendencias = new System.Collections.Generic.List<string>();

                if (this.Titulo?.Length < 25)
                    pendencias.Add($"Título deve ter entre 25 e 100 caracteres.");

                if (Descricao?.Length < 10)
                    pendencias.Add($"A descrição deve ter no mínimo 10 caracteres.");

                return pendencias.ToArray();
            }
        }

        #endregion

        #region On's

        /// <summary>
        /// Each of these On methods raises its event only when the event has subscribers.
        /// </summary>
        protected virtual void OnAlterouPrecoEvent(decimal e)
        {
            AlterouPrecoEvent?.Invoke(this, e);
        }

        protected virtual void OnAlterouProdutoEvent(MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.EstoqueDto e)
        {
            AlterouProdutoEvent?.Invoke(this, e);
        }

        protected virtual void OnAlterouUtilizaInformacaoCadatroEvent(bool e)
        {
            AlterouUtilizaInformacaoCadatroEvent?.Invoke(this, e);
        }

        #endregion
    }
}
