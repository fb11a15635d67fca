/*
 * Wraps a DadosRetiradaDto so the user can edit the pickup party: a name, a choice between natural
 * and legal person, and a nested PessoaHistoricoViewModel holding the document, address, phone and
 * e-mail. ProjectedAsViewModel fills the person-type list and selects an entry. Each change of
 * that selection rebuilds the nested view-model, with a document editor set up for the chosen
 * type. AtualizarDto then copies the edited values into the DadosRetirada of a MovimentacaoDto, so
 * it relies on the nested view-model already existing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.Adapters;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Abas;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
    public class DadosRetiradaViewModel : ViewModelDtoBase<DadosRetiradaDto>
    {
        public DadosRetiradaViewModel(DadosRetiradaDto dto) : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Nome' é obrigatório.")]
        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value); }
        }

        /// <summary>
        /// Holds exactly two entries, keyed by the int value of TipoPessoa, with the enum
        /// description as the text shown to the user.
        /// </summary>
        public Lista<KeyValuePair<int, string>> TiposPessoa { get; set; }

        [Valid]
        public PessoaHistoricoViewModel PessoaHistoricoViewModel
        {
            get { return GetProperty(() => PessoaHistoricoViewModel); }
            set { SetProperty(() => PessoaHistoricoViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Nome = Dto.Nome;

            TiposPessoa = new Lista<KeyValuePair<int, string>>();
            TiposPessoa.AdicionarSemPosicionar(new[] { TipoPessoa.PessoaFisica, TipoPessoa.PessoaJuridica }.ToDictionary(x => (int)x, x => x.RetornarDescricao()));
            // The handler is subscribed before Posicionar, so a selection change made by
            // positioning reaches it and builds PessoaHistoricoViewModel.
            TiposPessoa.AlterouItemSelecionadoEvent += this.TiposPessoaOnAlterouItemSelecionadoEvent;

            // A DadosRetiradaDtoNull null object carries no person type, so a new pickup starts as
            // PessoaFisica.
            var tipoPessoa = Dto.Is<DadosRetiradaDtoNull>() ? TipoPessoa.PessoaFisica : Dto.TipoPessoa;

            this.TiposPessoa.Posicionar(x => x.Key.Equals((int)tipoPessoa));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoSaida = dto as MovimentacaoDto;

            // The document view-model is converted to DocumentoBaseViewModel, and when that yields
            // null the Ie is written as an empty string.
            dtoSaida.DadosRetirada.Ie = this.PessoaHistoricoViewModel.DocumentoViewModel.To<DocumentoBaseViewModel>()?.Ie ?? string.Empty;
            dtoSaida.DadosRetirada.Nome = Nome;
            dtoSaida.DadosRetirada.Email = this.PessoaHistoricoViewModel.Email.ToStringEmptyWhenNull();
            dtoSaida.DadosRetirada.Endereco = PessoaHistoricoViewModel.ObterEndereco();
            dtoSaida.DadosRetirada.Telefone = this.PessoaHistoricoViewModel.Telefone.ToStringEmptyWhenNull();
            dtoSaida.DadosRetirada.CnpjCpf = PessoaHistoricoViewModel.DocumentoViewModel.Documento.ToStringEmptyWhenNull();
            // The selected key is cast back to TipoPessoa, which works because the list keys were
            // built from that enum.
            dtoSaida.DadosRetirada.TipoPessoa = (TipoPessoa)TiposPessoa.ItemSelecionado.Key;

            base.AtualizarDto(ref dtoSaida);
        }

        private void TiposPessoaOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<int, string> tipoPessoa)
        {
            // Builds a document editor that requires a document and hides RG, and its legal-person
            // flags follow the selected key. The stored CnpjCpf goes to Cnpj when 14 characters
            // remain after RemoveCaracteresAlfanumerico and to Cpf when 11 remain. Any other
            // length leaves both empty.
            var documentoViewModel = FluentFactory<DocumentoViewModelFactory>
                .Init()
                .SetarExigirDocumento(true)
                .SetarEsconderRgPessoaFisica(true)
                .SetarJuridica(tipoPessoa.Key.Equals((int)TipoPessoa.PessoaJuridica))
                .SetarCnpj(this.Dto.CnpjCpf.RemoveCaracteresAlfanumerico().Length == 14 ? this.Dto.CnpjCpf : string.Empty)
                .SetarCpf(this.Dto.CnpjCpf.RemoveCaracteresAlfanumerico().Length == 11 ? this.Dto.CnpjCpf : string.Empty)
                .SetarDocumento(this.Dto.CnpjCpf)
                .SetarIe(this.Dto.Ie)
                .SetarDadoRetiradaJuridica(tipoPessoa.Key.Equals((int)TipoPessoa.PessoaJuridica))
                .Criar();

            this.CriarPessoaHistoricoViewModel(documentoViewModel);
        }

        private void CriarPessoaHistoricoViewModel(DocumentoViewModel documentoViewModel)
        {
            // The previous instance is unsubscribed and disposed first, so each selection change
            // leaves only one live handler.
            this.DisposePessoaHistoricoViewModel();

            // Address, phone and e-mail always come from the Dto, so switching the person type
            // does not keep edits made in the earlier instance.
            this.PessoaHistoricoViewModel = new PessoaHistoricoViewModel(documentoViewModel,
                FluentFactory<EnderecoViewModelFactory>.Init().Criar(this.Dto.Endereco),
                this.Dto.Telefone, this.Dto.Email);

            this.PessoaHistoricoViewModel.PropertyChanged += this.PessoaHistoricoViewModelOnPropertyChanged;
        }

        private void DisposePessoaHistoricoViewModel()
        {
            // On the first selection there is no earlier instance to release.
            if (this.PessoaHistoricoViewModel.IsNull()) return;

            this.PessoaHistoricoViewModel.PropertyChanged -= this.PessoaHistoricoViewModelOnPropertyChanged;
            this.PessoaHistoricoViewModel.Dispose();
        }

        private void PessoaHistoricoViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any change inside the nested view-model is re-raised as a change of this property,
            // so bindings and validation on the outer view-model are refreshed.
            this.RaisePropertyChanged(() => this.PessoaHistoricoViewModel);
        }

        public override void Dispose()
        {
            this.TiposPessoa.AlterouItemSelecionadoEvent -= this.TiposPessoaOnAlterouItemSelecionadoEvent;

            base.Dispose();
        }
    }
}
