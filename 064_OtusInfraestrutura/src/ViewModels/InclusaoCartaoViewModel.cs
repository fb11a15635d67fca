/*
 * Edits a card entry: the user picks a Juridica person whose card administrator lists networks,
 * and one of those networks is chosen. Setting Pessoa keeps PessoaDescricao in sync and rebuilds
 * Redes, while clearing the description swaps Pessoa for a PessoaDtoNull. ProjectedAsViewModel
 * loads the properties from the dto, and AtualizarDto writes back the person, network description,
 * card type, selected rate and authorization code. The class is also the main view model of its
 * own form, created through CriarFormulario.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;
using Otus.Infraestrutura.Commands;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Infraestrutura.ViewModels
{
    public class InclusaoCartaoViewModel : ViewModelDtoBase<CartaoDto>, IViewModelPrincipal
    {
        #region Propriedades de Comando

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                // Each read builds a new parameter; a picked person is assigned to Pessoa after
                // passing ValidatePessoaCommandParameter.
                return new SelecaoValidacaoInformacaoCommandParameter<PessoaDto>("Administradora", "PessoaListaView", pessoa => Pessoa = pessoa, ValidatePessoaCommandParameter);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter
        {
            get
            {
                // The check runs IsExactlyObject<AdministradoraCartaoDto> on the person's
                // Juridica.AdministradoraCartao; when it fails, the message asks for an
                // "Administradora de cartão" record.
                return new ValidateParameterPessoa<PessoaDto>(s => IsExactlyObject<AdministradoraCartaoDto>(s.Juridica.AdministradoraCartao), 
                    "Selecione um cadastro do tipo 'Administradora de cartão'!", TipoPessoaCadastro.Juridica, HorizontalAlignment.Center);
            }
        }               

        public ICommand PesquisarPessoaCommand { get { return new DelegateCommand<ICommand>(PesquisarPessoa); } }

        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            // Searches with the typed description, restricted to Juridica, applies the same
            // validation as the selection dialog, and hands navegarCommand.Execute on as a
            // callback.
            await PesquisaPessoa.ExecutarAsync(PessoaDescricao, TipoPessoaCadastro.Juridica, pessoa => Pessoa = pessoa, navegarCommand.Execute, true,
                ValidatePessoaCommandParameter, null, "Administradora");
        }

        #endregion

        #region Propriedades de Dto

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Pessoa' é obrigatório.")]
        public string PessoaDescricao
        {
            get { return GetProperty(() => PessoaDescricao); }
            set { SetProperty(() => PessoaDescricao, value, RemoverPessoaQuandoDescricaoApagada); }
        }
        
        private void RemoverPessoaQuandoDescricaoApagada()
        {
            // The IsNot<PessoaDtoNull> check ends the cycle: setting Pessoa writes an empty
            // description, which calls back here and finds the null object already in place.
            if (IsNullOrEmpty(PessoaDescricao) && IsNotNull(Pessoa) && IsNot<PessoaDtoNull>(Pessoa))
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set
            {
                // The description mirrors the person's ToText, or becomes empty for null or a
                // PessoaDtoNull.
                this.SetProperty(() => Pessoa, value, () => PessoaDescricao = IsNull(Pessoa) || Is<PessoaDtoNull>(Pessoa) ?
                    string.Empty : Pessoa.ToText);
                // Redes is created on first use so the steps below can clear and fill it.
                if (IsNull(Redes))
                {
                    Redes = new Lista<RedeViewModel>();
                }
                // For a PessoaDtoNull the existing network list and TemRedes are left unchanged.
                if (IsExactlyObject<PessoaDtoNull>(Pessoa))
                {
                    return;
                }
                // Rebuilds the list from the administrator's networks, positions on the first one
                // and sets TemRedes from the count; for example, three networks give TemRedes true
                // with the first selected.
                Redes.Limpar();
                Redes.Adicionar(Pessoa.Juridica.AdministradoraCartao.Redes.Select(CriarViewModel));
                Redes.Posicionar(r => r == Redes.Itens.FirstOrDefault());
                TemRedes = Redes.Numero > 0;
            }
        }

        private RedeViewModel CriarViewModel(RedeDto dto)
        {
            // Each network view model also gets this view model's card dto and is projected at
            // once, so its own properties are loaded before it is listed.
            RedeViewModel viewModel = new RedeViewModel(dto, Dto);
            viewModel.ProjectedAsViewModel();
            return viewModel;
        }

        public Lista<RedeViewModel> Redes
        {
            get { return GetProperty(() => Redes); }
            set { SetProperty(() => Redes, value); }
        }

        public bool TemRedes
        {
            get { return GetProperty(() => TemRedes); }
            set { SetProperty(() => TemRedes, value); }
        }

        public string CodigoAutorizacaoTransacao
        {
            get { return GetProperty(() => CodigoAutorizacaoTransacao); }
            set { SetProperty(() => CodigoAutorizacaoTransacao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Assigning Pessoa runs its setter, which already fills Redes and TemRedes; the next
            // line then sets TemRedes again from the dto's networks.
            Pessoa = Dto.Pessoa;
            TemRedes = Dto.Pessoa.Juridica.AdministradoraCartao.Redes.Any();
            CodigoAutorizacaoTransacao = Dto.CodigoAutorizacaoTransacao;            
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var cartaoDto = (dto as CartaoDto);
            // A network must be selected here, since Redes.ItemSelecionado is read for the
            // description and the card type.
            var redeSelecionada = Redes.ItemSelecionado;
            cartaoDto.Pessoa = Pessoa;
            cartaoDto.Rede = redeSelecionada.Dto.Descricao;
            cartaoDto.CodigoAutorizacaoTransacao = CodigoAutorizacaoTransacao;
            cartaoDto.TipoCartao = redeSelecionada.ObterTipoCartao();
            // When the network has no rate list or no rate is selected, a TaxaDtoNull is stored
            // instead of null.
            cartaoDto.TaxaDto = redeSelecionada.Taxas?.ItemSelecionado?.TaxaDto ?? new TaxaDtoNull();
            base.AtualizarDto(ref cartaoDto);
        }

        #endregion

        #region Construtores

        public InclusaoCartaoViewModel() { }

        public InclusaoCartaoViewModel(CartaoDto cartaoDto) : base(cartaoDto) { }

        #endregion

        #region Métodos da Interface IViewModelPrincipal

        public virtual string ToTituloLista()
        {
            return string.Empty;
        }

        public virtual IFormulario CriarFormulario()
        {
            // The form is built over this view model's Dto, so it creates another
            // InclusaoCartaoViewModel that shares that dto.
            return new InclusaoCartaoFormulario(Dto);
        }

        public virtual string ToTituloFicha()
        {
            return "Inclusão de cartão";
        }

        #endregion
    }
}
