/*
 * Wraps one BicoDto for the batch edit dialog. The product and the TabelaPreco are exposed as
 * display strings, while the selection commands write the chosen objects straight into the wrapped
 * DTO. Combustivel and TabelaPreco are only text mirrors; Valido and the dialog's save use the DTO
 * itself.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class EditarBicoItemViewModel : BindableBase
    {
        /// <summary>
        /// The constructor is private, so instances come only from Criar. It reads
        /// ProdutoServicoEmpresa.ToText and TabelaPreco.Descricao, so both references on the DTO
        /// must be set, placeholder objects included.
        /// </summary>
        private EditarBicoItemViewModel(BicoDto bicoDto)
        {
            BicoDto = bicoDto;
            Combustivel = bicoDto.ProdutoServicoEmpresa.ToText;
            TabelaPreco = bicoDto.TabelaPreco.Descricao;
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        private void RemoverTabelaPreco()
        {
            // Clears the shown text and puts a TabelaPrecoDtoNull placeholder on the DTO, which
            // then disables this command through PodeRemoverTabelaPreco.
            TabelaPreco = null;
            BicoDto.TabelaPreco = new TabelaPrecoDtoNull();
        }

        private bool PodeRemoverTabelaPreco()
        {
            return BicoDto.TabelaPreco.IsNot<TabelaPrecoDtoNull>();
        }

        /// <summary>
        /// A new parameter is built on every read. It opens ProdutoServicoListaView and accepts
        /// only products whose ProdutoServico.Tipo is Combustivel; an accepted pick updates both
        /// the display text and the DTO.
        /// </summary>
        public SelecaoCommandParameter<ProdutoServicoEmpresaDto> ProdutoCommandParameter => new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>(
            "ProdutoServicoListaView", produto =>
                {
                    Combustivel = produto.ToText;
                    BicoDto.ProdutoServicoEmpresa = produto;
                },
            new ValidateParameter<ProdutoServicoEmpresaDto>(x=>x.ProdutoServico.Tipo == TipoProdutoServico.Combustivel,
                "Selecione um cadastro do tipo 'Combustível'!"));

        /// <summary>
        /// Same pattern for the TabelaPreco, with no type check; the display keeps only its
        /// Descricao.
        /// </summary>
        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter => new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView",
               tabelaPreco =>
                   {
                       TabelaPreco = tabelaPreco.Descricao;
                       BicoDto.TabelaPreco = tabelaPreco;
                   }, true);
                
        [DataAnnotations.Required(AllowEmptyStrings = false,
          ErrorMessage = "O campo 'Combustível' é obrigatório.")]
        public string Combustivel
        {
            get
            {
                return GetProperty(() => Combustivel);
            }
            set { SetProperty(() => Combustivel, value); }
        }

        public string TabelaPreco { get { return GetProperty(() => TabelaPreco); } set { SetProperty(() => TabelaPreco, value); } }

        public BicoDto BicoDto { get; }
        public ICommand RemoverTabelaPrecoCommand { get; set; }

        public static EditarBicoItemViewModel  Criar(BicoDto bicoDto)
        {
            return new EditarBicoItemViewModel(bicoDto);
        }

        public bool Valido
        {
            // True when the DTO holds a real product rather than the ProdutoServicoEmpresaDtoNull
            // placeholder. EditarBicoFichaViewModel enables saving only when every item returns
            // true.
            get{return this.BicoDto.ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>();}
        }        
    }
}
