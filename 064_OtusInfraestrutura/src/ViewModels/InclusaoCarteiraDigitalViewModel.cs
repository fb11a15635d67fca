/*
 * Edits a digital-wallet card transaction: the user picks a person through a selection screen or a
 * search, and both paths accept only a card administrator with at least one network flagged
 * CarteiraDigital. Setting Pessoa keeps PessoaDescricao in step and rebuilds Redes from that
 * person's digital-wallet networks, selecting the first one. Clearing the description resets
 * Pessoa to a PessoaDtoNull. ProjectedAsViewModel loads these properties from the Dto, and
 * AtualizarDto writes them back, taking the network name and rate from the selected Redes item.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// Implements IViewModelPrincipal so a ficha can get its title and form from it through
    /// ToTituloFicha and CriarFormulario.
    /// </summary>
    public class InclusaoCarteiraDigitalViewModel : ViewModelDtoBase<TransacaoCarteiraDigitalDto>, IViewModelPrincipal
    {
        #region Constructor
        /// <summary>
        /// Construtor padrão.
        /// </summary>
        public InclusaoCarteiraDigitalViewModel()
        {
        }
        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="carteiraDigitalDto"></param>
        public InclusaoCarteiraDigitalViewModel(TransacaoCarteiraDigitalDto carteiraDigitalDto) : base(carteiraDigitalDto)
        {
        }
        #endregion

        #region Commands
        /// <summary>
        /// Parâmetro do comando de seleção de pessoa.
        /// </summary>
        public ISelecaoCommandParameter PessoaCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView",
                                                                                                                  pessoa => Pessoa = pessoa,
                                                                                                                  ValidatePessoaCommandParameter);
        /// <summary>
        /// Parametro de validação da pessoa
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter => new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Juridica.AdministradoraCartao.IsExactlyObject() 
                                                                                                                                         && pessoaDto.Juridica.AdministradoraCartao.Redes.Any(rede => rede.CarteiraDigital),
                                                                                                                           "Selecione um cadastro do tipo 'Administradora de cartão' que possua pelo menos uma Rede do tipo 'Carteira Digital'!", 
                                                                                                                           TipoPessoaCadastro.AdministradoraCartao,
                                                                                                                           HorizontalAlignment.Center);
        /// <summary>
        /// Comando pesquisar pessoa.
        /// </summary>
        public ICommand PesquisarPessoaCommand => new DevExpress.Mvvm.DelegateCommand<ICommand>(PesquisarPessoa);
        #endregion

        #region Private Event Methods
        /// <summary>
        /// Método que pesquisa uma pessoa.
        /// </summary>
        /// <param name="navegarCommand"></param>
        private async void PesquisarPessoa(ICommand navegarCommand) => await PesquisaPessoa.ExecutarAsync(PessoaDescricao,
                                                                                                          TipoPessoaCadastro.AdministradoraCartao,
                                                                                                          pessoa => Pessoa = pessoa,
                                                                                                          parametros => navegarCommand.Execute(parametros),
                                                                                                          true,
                                                                                                          ValidatePessoaCommandParameter);
        #endregion

        #region Private Properties Backing Fields
        /// <summary>
        /// Descrição da Pessoa.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Pessoa' é obrigatório.")]
        public String PessoaDescricao
        {
            get => GetProperty(() => PessoaDescricao);
            // Each change runs RemoverPessoaQuandoDescricaoApagada, so erasing the text in the
            // view also drops the chosen person.
            set => SetProperty(() => PessoaDescricao, value, RemoverPessoaQuandoDescricaoApagada);
        }
        private void RemoverPessoaQuandoDescricaoApagada()
        {
            // Acts only when the text is empty and a real person is set; a null Pessoa, or one
            // that is already a PessoaDtoNull, is left as it is.
            if (HelperString.IsNullOrEmpty(PessoaDescricao) && Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
            {
                // Assigning through the Pessoa setter sets PessoaDescricao to String.Empty, which
                // matches the text the user already cleared.
                Pessoa = new PessoaDtoNull();
            }
        }
        /// <summary>
        /// Pessoa da transação.
        /// </summary>
        public PessoaDto Pessoa
        {
            get => GetProperty(() => Pessoa);
            set
            {
                // The callback reads Pessoa after the new value is stored. A null Pessoa or a
                // PessoaDtoNull gives an empty description; any other person gives its ToText.
                SetProperty(() => Pessoa, value, () => PessoaDescricao = (Pessoa.IsNull() || Pessoa.Is<PessoaDtoNull>()) ? String.Empty : Pessoa.ToText);

                // Redes is created on the first assignment, so the calls below never see a null
                // list.
                if (Redes.IsNull())
                {
                    Redes = new Lista<RedeCarteiraDigitalViewModel>();
                }

                // An exact PessoaDtoNull stops here, so Redes and TemRedes keep the contents they
                // had for the previous person.
                if (Pessoa.IsExactlyObject<PessoaDtoNull>())
                {
                    return;
                }

                Redes.Limpar();
                // Only networks flagged CarteiraDigital are wrapped, each through CriarViewModel.
                // For example, an administrator with three networks, two of them digital wallets,
                // gives two items and sets TemRedes to true.
                Redes.Adicionar(Pessoa.Juridica.AdministradoraCartao.Redes.Where(rede => rede.CarteiraDigital).Select(CriarViewModel));
                // Selects the first item. With no items, FirstOrDefault yields null and no network
                // is selected, while AtualizarDto reads Redes.ItemSelecionado.Dto and so needs a
                // selection.
                Redes.Posicionar(r => r == Redes.Itens.FirstOrDefault());
                TemRedes = Redes.Numero > 0;
            }
        }
        /// <summary>
        /// Each network view model receives the transaction Dto along with its own RedeDto, and it
        /// is projected before it is added to Redes.
        /// </summary>
        private RedeCarteiraDigitalViewModel CriarViewModel(RedeDto dto)
        {
            RedeCarteiraDigitalViewModel viewModel = new RedeCarteiraDigitalViewModel(dto,
                                                                                      Dto);
            viewModel.ProjectedAsViewModel();
            return viewModel;
        }
        /// <summary>
        /// Redes da juridica do cliente.
        /// </summary>
        public Lista<RedeCarteiraDigitalViewModel> Redes
        {
            get => GetProperty(() => Redes);
            set => SetProperty(() => Redes, value);
        }
        /// <summary>
        /// Indica se o cliente possui redes de carteira digital.
        /// </summary>
        public Boolean TemRedes
        {
            get => GetProperty(() => TemRedes);
            set => SetProperty(() => TemRedes, value);
        }
        /// <summary>
        /// Código de autorização da transação no cartão.
        /// </summary>
        public String CodigoAutorizacaoTransacao
        {
            get => GetProperty(() => CodigoAutorizacaoTransacao);
            set => SetProperty(() => CodigoAutorizacaoTransacao, value);
        }
        #endregion
        /// <summary>
        /// Projeta a DTO como a ViewModel.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            // Goes through the Pessoa setter, which also fills PessoaDescricao and rebuilds Redes.
            Pessoa = Dto.Pessoa;
            CodigoAutorizacaoTransacao = Dto.CodigoAutorizacaoTransacao;
            // Runs after the Pessoa assignment, so it replaces the value the setter computed. Here
            // any network counts, not only the digital-wallet ones.
            TemRedes = Dto.Pessoa.Juridica.AdministradoraCartao.Redes.Any();
            // Sends a change notice for PessoaDescricao once all fields are loaded.
            RaisePropertyChanged(() => PessoaDescricao);
        }
        /// <summary>
        /// Atualiza a Dto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            // The as cast yields null for any other DTO type, and the lines below dereference the
            // result, so callers must pass a TransacaoCarteiraDigitalDto.
            TransacaoCarteiraDigitalDto carteiraDigitalDto = dto as TransacaoCarteiraDigitalDto;
            RedeCarteiraDigitalViewModel redeSelecionada = Redes.ItemSelecionado;

            carteiraDigitalDto.Pessoa = Pessoa;
            // Only the network's Descricao is stored, not the RedeDto itself.
            carteiraDigitalDto.Rede = redeSelecionada.Dto.Descricao;
            carteiraDigitalDto.CodigoAutorizacaoTransacao = CodigoAutorizacaoTransacao;
            // Falls back to a TaxaDtoNull when the network has no Taxas list or no rate is
            // selected, so TaxaDto is never set to null.
            carteiraDigitalDto.TaxaDto = redeSelecionada.Taxas?.ItemSelecionado?.TaxaDto ?? new TaxaDtoNull();

            // The base update runs last, after the transaction-specific fields are copied.
            base.AtualizarDto(ref carteiraDigitalDto);
        }

        /// <summary>
        /// Modelo destinado a emplementação na view model Json.
        /// </summary>
        /// <returns></returns>
        public virtual string ToTituloLista() => string.Empty;

        /// <summary>
        /// Modelo destinado a emplementação na view model Json.
        /// </summary>
        /// <returns></returns>
        public virtual IFormulario CriarFormulario() => new InclusaoCarteiraDigitalFormulario(Dto);

        /// <summary>
        /// Modelo destinado a emplementação na view model Json.
        /// </summary>
        /// <returns></returns>
        public virtual string ToTituloFicha() => "Dados do pagamento digital";

    }
}
