/*
 * Edits a single nozzle record. ProjectedAsViewModel copies the BicoDto fields into observable
 * properties, the user changes them through bindings and selection parameters, and AtualizarDto
 * writes them back into a BicoDto before calling the base version. The validation attributes
 * reject a zero Numero or PosicaoRetorno, an empty BicoConcentrador and a missing product. Product
 * and price table are picked from list views named in the selection parameters. The price table is
 * cleared by replacing it with a null-object DTO rather than null.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BicoViewModel : ViewModelAtivoBase<BicoDto>, IViewModelPrincipal
    {
        public BicoViewModel()
        {
        }

        public BicoViewModel(BicoDto dto) : base(dto)
        {
            // The command is enabled only while PodeRemoverTabelaPreco returns true.
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        #region RemoverTabelaPreco

        private void RemoverTabelaPreco()
        {
            // Uses the null-object DTO instead of null, so PodeRemoverTabelaPreco returns false
            // afterwards and the command disables itself.
            TabelaPreco = new TabelaPrecoDtoNull();
        }

        private bool PodeRemoverTabelaPreco()
        {
            // Both null and TabelaPrecoDtoNull count as "no table", so removal is possible only
            // when a real table is set.
            return TabelaPreco.IsNotNull() && !TabelaPreco.Is<TabelaPrecoDtoNull>();
        }

        #endregion

        /// <summary>
        /// Builds a new parameter on each read. Items from ProdutoServicoListaView are accepted
        /// only when ProdutoServico.Tipo is Combustivel; otherwise the given message is shown,
        /// centred. An accepted item goes into Produto, which also refreshes ProdutoInfo.
        /// </summary>
        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoCommandParameter => new SelecaoValidacaoCommandParameter
            <ProdutoServicoEmpresaDto>(
                "ProdutoServicoListaView",
                produto => Produto = produto, new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Tipo == TipoProdutoServico.Combustivel), "Selecione um cadastro do tipo 'Combustível'!", HorizontalAlignment.Center);

        /// <summary>
        /// Unlike the product selection, there is no validator here: any table picked from
        /// TabelaPrecoListaView is assigned to TabelaPreco.
        /// </summary>
        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter =>
            new SelecaoCommandParameter<TabelaPrecoDto>(
                "TabelaPrecoListaView",
                tabelaPreco => TabelaPreco = tabelaPreco, true);

        #region Properties

        /// <summary>
        /// The range starts at 1, so the default value 0 fails and is reported as a missing
        /// required field.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Número' é obrigatório.")]
        public int Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        /// <summary>
        /// With AllowEmptyStrings false, null, empty and whitespace-only text all fail.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Bico no concentrador' é obrigatório.")]
        public string BicoConcentrador
        {
            get { return GetProperty(() => BicoConcentrador); }
            set { SetProperty(() => BicoConcentrador, value); }
        }

        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Posição de retorno' é obrigatório.")]
        public int PosicaoRetorno
        {
            get { return GetProperty(() => PosicaoRetorno); }
            set { SetProperty(() => PosicaoRetorno, value); }
        }

        public ProdutoServicoEmpresaDto Produto
        {
            get { return GetProperty(() => Produto); }
            set
            {
                // The callback raises a change for ProdutoInfo, because that property is computed
                // from Produto and has no setter of its own.
                SetProperty(() => Produto, value,
                    () => RaisePropertyChanged(() => ProdutoInfo));
            }
        }

        /// <summary>
        /// Product validation works through this derived text. With no product or the null-object
        /// product it returns an empty string, so Required fails; a fuel product yields its
        /// Descricao and passes.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Combustível' é obrigatório.")]
        public string ProdutoInfo
        {
            get
            {
                return Produto.IsNull() || Produto.Is<ProdutoServicoEmpresaDtoNull>()
                    ? string.Empty
                    : Produto.ProdutoServico.Descricao;
            }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // Assigning Produto below also notifies ProdutoInfo, so validation and display reflect
            // the loaded product.
            Ativo = Dto.Ativo;
            Numero = Dto.Numero;
            BicoConcentrador = Dto.BicoConcentrador;
            PosicaoRetorno = Dto.PosicaoRetorno;
            Produto = Dto.ProdutoServicoEmpresa;
            TabelaPreco = Dto.TabelaPreco;
        }

        public override void AtualizarDto<TDto>(ref TDto dto)
        {
            // Any argument that is not a BicoDto leaves it untouched and returns early.
            var bico = dto as BicoDto;
            if (bico.IsNull()) return;

            bico.BicoConcentrador = BicoConcentrador;
            bico.Ativo = Ativo;
            bico.Numero = Numero;
            bico.PosicaoRetorno = PosicaoRetorno;
            bico.ProdutoServicoEmpresa = Produto;
            bico.TabelaPreco = TabelaPreco;

            // The base version receives the same object after all nozzle fields have been written
            // into it.
            base.AtualizarDto(ref bico);
        }

        public string ToTituloLista() => "Bicos";

        /// <summary>
        /// The form is built from the Dto object held by this view model.
        /// </summary>
        public IFormulario CriarFormulario() => new BicoFormulario(Dto);

        public string ToTituloFicha() => "Bico";

        #region Commands

        public ICommand RemoverTabelaPrecoCommand { get; set; }

        #endregion
    }
}
