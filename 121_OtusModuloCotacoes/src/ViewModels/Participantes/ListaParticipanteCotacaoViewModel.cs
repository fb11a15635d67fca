/*
 * Keeps a CotacaoDto's participants as a Lista of ParticipanteCotacaoViewModel rows. The
 * constructor builds the rows through ProjectedAsViewModel, and AtualizarDto writes them back into
 * a CotacaoDto. Suppliers come in through the person search: both PesquisarPessoa and the
 * selection parameter end in SelecionouPessoa, which calls AdicionarFornecedor and then clears the
 * search text. Adding and removing both call NotificarAlteracao, so the counters and the
 * missing-email warning refresh in the view. The remove command is enabled only while the
 * quotation allows changes and a row is selected.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Otus.Modulo.Cotacoes.ViewModels.Participantes
{
    public class ListaParticipanteCotacaoViewModel : ViewModelDtoBase<CotacaoDto>
    {
        public ListaParticipanteCotacaoViewModel()
        {
        }

        public ListaParticipanteCotacaoViewModel(CotacaoDto dto)
            : base(dto)
        {
            // Created before ProjectedAsViewModel runs, because that method starts by calling
            // Limpar on this list.
            Participantes = new Lista<ParticipanteCotacaoViewModel>();
            // PodeRemover is the command's CanExecute, so the button follows both the quotation
            // state and the current selection.
            RemoverParticipanteCommand = new DelegateCommand(RemoverParticipante, PodeRemover);

            ProjectedAsViewModel();
        }

        #region Propriedades

        public Lista<ParticipanteCotacaoViewModel> Participantes
        {
            get { return GetProperty(() => Participantes); }
            set { SetProperty(() => Participantes, value); }
        }

        public ICommand RemoverParticipanteCommand { get; private set; }

        // Texto da busca de fornecedor; é ele que o comando de pesquisa lê.
        public string NomePessoa
        {
            get { return GetProperty(() => NomePessoa); }
            set { SetProperty(() => NomePessoa, value); }
        }

        // Seleção de fornecedor via busca.
        public ISelecaoCommandParameter PessoaCommandParameter
        {
            // A new parameter object is built on every read. It pairs the person list view name
            // with SelecionouPessoa as the callback and ValidacaoPessoa as the check.
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>(
                    "PessoaListaView",
                    SelecionouPessoa,
                    ValidacaoPessoa);
            }
        }

        public ICommand PesquisarPessoaCommand
        {
            // Also a new command on every read. Its parameter is the navigation command that the
            // search uses when it has to open the list view.
            get { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        // Só fornecedores podem participar de uma cotação.
        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
        {
            get
            {
                // Accepts a person only when IsExactlyObject<FornecedorDto> holds for its
                // Fornecedor; otherwise the given message is the one to show.
                return new ValidateParameterPessoa<PessoaDto>(
                    pessoaDto => HelperObject.IsExactlyObject<FornecedorDto>(pessoaDto.Fornecedor),
                    "Selecione um cadastro do tipo 'Fornecedor'!",
                    TipoPessoaCadastro.Fornecedor);
            }
        }

        public bool PodeAlterarParticipantes
        {
            // Needs both EmAndamento and a Situacao whose Codigo is 1. The null check comes first
            // so that Codigo is never read from a missing Situacao.
            get { return Dto.EmAndamento && Dto.Situacao != null && Dto.Situacao.Codigo == 1; }
        }

        public int Quantidade
        {
            get { return Participantes.Numero; }
        }

        // Fornecedores que receberão a cotação mas não podem ser contatados por e-mail.
        public int QuantidadeSemEmail
        {
            // Counts the rows whose PossuiEmail is false, that is, rows whose Email is null, empty
            // or only whitespace.
            get { return Participantes.Itens.Count(x => !x.PossuiEmail); }
        }

        public string AvisoSemEmail
        {
            get
            {
                // With 0 the result is an empty string, with 1 the singular text, and with 3 it is
                // "3 fornecedores não possuem e-mail cadastrado".
                if (QuantidadeSemEmail > 0)
                {
                    return QuantidadeSemEmail == 1
                        ? "1 fornecedor não possui e-mail cadastrado"
                        : string.Format("{0} fornecedores não possuem e-mail cadastrado", QuantidadeSemEmail);
                }

                return string.Empty;
            }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // Clearing first means that running the projection again rebuilds the rows instead of
            // appending duplicates.
            Participantes.Limpar();

            Participantes.Adicionar((Dto.Participantes.ToListEmptyWhenNull()).Select(x => new ParticipanteCotacaoViewModel(x)));
        }

        public IEnumerable<ParticipanteCotacaoDto> ObterParticipantes()
        {
            // Returns each row's own Dto object, in list order, collected into a new list.
            return Participantes.Itens.Select(x => x.Dto).ToList();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // T is generic, so the cast goes through object. Any DTO that is not a CotacaoDto is
            // left untouched.
            var cotacao = (object)dto as CotacaoDto;
            if (cotacao != null)
            {
                cotacao.Participantes = ObterParticipantes();
            }
        }

        #region Acoes

        public void AdicionarFornecedor(PessoaDto pessoaDto)
        {
            if (HelperObject.IsNull(pessoaDto) || HelperObject.Is<PessoaDtoNull>(pessoaDto))
            {
                return;
            }

            // A supplier counts as a duplicate when an existing row's Fornecedor.PessoaReferencia
            // equals the selected person's Id. In that case a dialog is shown and nothing is
            // added.
            if (Participantes.Itens.Any(x => x.Dto.Fornecedor.PessoaReferencia == pessoaDto.Id))
            {
                DialogoFactory.MostrarDialogoConfirma(
                    string.Format("O fornecedor {0} já participa desta cotação.", pessoaDto.Nome),
                    false);
                return;
            }

            // The supplier data is copied into the new participant at selection time, with email,
            // phone and state resolved by the helpers below.
            var cotacaoDto = new ParticipanteCotacaoDto
            {
                Fornecedor = new FornecedorCotacaoDto
                {
                    PessoaReferencia = pessoaDto.Id,
                    Nome = pessoaDto.Nome,
                    Documento = pessoaDto.CpfCnpj,
                    Email = ObterEmail(pessoaDto),
                    Telefone = ObterTelefone(pessoaDto),
                    SiglaUf = ObterSiglaUf(pessoaDto)
                }
            };

            Participantes.Adicionar(new ParticipanteCotacaoViewModel(cotacaoDto));
            NotificarAlteracao();
        }

        private void SelecionouPessoa(PessoaDto pessoaDto)
        {
            AdicionarFornecedor(pessoaDto);
            // The search text is cleared after every selection, even when AdicionarFornecedor
            // rejected the person as empty or duplicate.
            NomePessoa = string.Empty;
        }

        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            // Passes the current search text, the supplier type filter, SelecionouPessoa as the
            // callback, the navigation command's Execute and the same validation used by the
            // selection parameter.
            await PesquisaPessoa.ExecutarAsync(NomePessoa, TipoPessoaCadastro.Fornecedor, SelecionouPessoa, navegarCommand.Execute, true, ValidacaoPessoa);
        }

        private void RemoverParticipante()
        {
            // This guard is kept separately from the command's CanExecute, so a call with no
            // selected row does nothing.
            if (Participantes.PossuiItemSelecionado == false)
            {
                return;
            }

            Participantes.Remover(Participantes.ItemSelecionado);
            NotificarAlteracao();
        }

        private void NotificarAlteracao()
        {
            // These three values are computed getters with no backing field, so the view only
            // refreshes them when the change is raised here.
            RaisePropertyChanged(() => Quantidade);
            RaisePropertyChanged(() => QuantidadeSemEmail);
            RaisePropertyChanged(() => AvisoSemEmail);
        }

        private bool PodeRemover()
        {
            return PodeAlterarParticipantes && Participantes.PossuiItemSelecionado;
        }

        #endregion

        #region Auxiliares

        /// <summary>
        /// Tries the quotation phone first, then the WhatsApp phone, then the main phone. For
        /// example, a blank quotation number with a WhatsApp number set returns the WhatsApp
        /// number.
        /// </summary>
        private static string ObterTelefone(PessoaDto pessoaDto)
        {
            // o telefone de cotações é o preferido
            var telefoneCotacao = ObterNumero(pessoaDto.TelefoneCotacao);
            if (string.IsNullOrWhiteSpace(telefoneCotacao) == false)
            {
                return telefoneCotacao;
            }

            var telefoneWhatsApp = ObterNumero(pessoaDto.TelefoneWhatsApp);
            if (string.IsNullOrWhiteSpace(telefoneWhatsApp) == false)
            {
                return telefoneWhatsApp;
            }

            return ObterNumero(pessoaDto.TelefonePrincipal);
        }

        private static string ObterNumero(TelefoneDto telefone)
        {
            // Both null and the TelefoneDtoNull object count as no phone and give an empty string.
            return telefone != null && HelperObject.Is<TelefoneDtoNull>(telefone) == false
                ? HelperString.ToStringEmptyWhenNull(telefone.Numero)
                : string.Empty;
        }

        /// <summary>
        /// When several addresses exist in the chosen group, they are joined with ";". For example,
        /// two quotation addresses give "first;second", and the purchase-order group is never
        /// consulted.
        /// </summary>
        private static string ObterEmail(PessoaDto pessoaDto)
        {
            // o de cotações tem prioridade; cai no de pedido de compra e, por último,
            // no principal, que pode nem estar cadastrado
            var emailCotacoes = ObterEnderecos(pessoaDto.EmailsCotacao);
            if (emailCotacoes.Any())
            {
                return string.Join(";", emailCotacoes);
            }

            var emailPedido = ObterEnderecos(pessoaDto.EmailsPedidoCompra);
            if (emailPedido.Any())
            {
                return string.Join(";", emailPedido);
            }

            return pessoaDto.EmailPrincipal != null ? pessoaDto.EmailPrincipal.Endereco : string.Empty;
        }

        private static List<string> ObterEnderecos(IEnumerable<EnderecoEletronicoDto> enderecos)
        {
            // Blank addresses are dropped, so a group made only of blank entries falls through to
            // the next group.
            return enderecos.ToListEmptyWhenNull()
                            .Where(x => string.IsNullOrWhiteSpace(x.Endereco) == false)
                            .Select(x => x.Endereco)
                            .ToList();
        }

        private static string ObterSiglaUf(PessoaDto pessoaDto)
        {
            // A missing address or municipality gives an empty state code; UF is checked
            // separately below.
            if (pessoaDto.EnderecoPrincipal == null || pessoaDto.EnderecoPrincipal.Municipio == null)
            {
                return string.Empty;
            }

            var uf = pessoaDto.EnderecoPrincipal.Municipio.UF;

            return uf != null ? uf.Sigla : string.Empty;
        }

        #endregion
    }
}
