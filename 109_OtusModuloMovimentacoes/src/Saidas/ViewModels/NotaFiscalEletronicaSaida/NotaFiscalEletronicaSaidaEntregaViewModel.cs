/*
 * Edits the delivery data of an outgoing electronic invoice, starting from a saved DadosEntregaDto
 * and the customer's PessoaDto. The customer's delivery addresses are loaded into a selectable
 * list, which opens on the address saved in the Dto. Changing the address or the person type
 * rebuilds PessoaHistoricoViewModel, which holds the document, address, phone and email. Those
 * values come from the customer when the Dto is the DadosEntregaDtoNull null object, and from the
 * Dto otherwise. AtualizarDto writes a new DadosEntregaDto into the MovimentacaoDto, and Dispose
 * detaches every event handler this class attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
    public class NotaFiscalEletronicaSaidaEntregaViewModel : ViewModelDtoBase<DadosEntregaDto>
    {
        private readonly PessoaDto _pessoaDto;
        private bool _alterouEnderecoEntrega;

        public NotaFiscalEletronicaSaidaEntregaViewModel(DadosEntregaDto dto, PessoaDto pessoaDto) : base(dto)
        {
            _pessoaDto = pessoaDto;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Nome' é obrigatório.")]
        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value); }
        }

        public Lista<KeyValuePair<int, string>> TiposPessoa { get; set; }
        public Lista<EnderecoDto> EnderecosEntrega { get; set; }
        /// <summary>
        /// Visible only when EnderecosEntrega exists and its Numero is greater than 1, so a
        /// single-address list stays hidden.
        /// </summary>
        public Visibility MostrarEnderecosEntrega => EnderecosEntrega != null && EnderecosEntrega.Numero > 1 ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Falls back to a null object, so callers test Is&lt;EnderecoDtoNull&gt;() instead of
        /// checking for null.
        /// </summary>
        private EnderecoDto EnderecoEntregaSalvo => Dto.Endereco ?? new EnderecoDtoNull();

        private EnderecoDto EnderecoEntregaSelecionado
        {
            get
            {
                // A saved address wins until the user picks another one. After that, or when
                // nothing was saved, the list selection is used, then the customer's
                // EnderecoEntrega if the list or its selection is null.
                if (_alterouEnderecoEntrega || EnderecoEntregaSalvo.Is<EnderecoDtoNull>())
                    return EnderecosEntrega?.ItemSelecionado ?? _pessoaDto.EnderecoEntrega;

                return EnderecoEntregaSalvo;
            }
        }

        [Valid]
        public PessoaHistoricoViewModel PessoaHistoricoViewModel
        {
            get { return GetProperty(() => PessoaHistoricoViewModel); }
            set { SetProperty(() => PessoaHistoricoViewModel, value); }
        }

        private void MontarEnderecosEntrega()
        {
            // A null collection becomes empty and null-object entries are dropped. If nothing
            // remains, the customer's single EnderecoEntrega is used, so the list always gets one
            // item.
            var enderecosEntrega = _pessoaDto.EnderecosEntrega.ToListEmptyWhenNull().Where(x => !x.Is<EnderecoDtoNull>()).ToList();

            // Detaches and disposes the previous list before it is replaced, so the old list can
            // no longer call the handler.
            DisposeEnderecosEntrega();

            EnderecosEntrega = new Lista<EnderecoDto>();
            EnderecosEntrega.AdicionarSemPosicionar(!enderecosEntrega.Any() ? new List<EnderecoDto> { _pessoaDto.EnderecoEntrega } : enderecosEntrega);

            // Positioning happens before the handler is attached, so it cannot set
            // _alterouEnderecoEntrega.
            PosicionarEnderecoEntrega();
            EnderecosEntrega.AlterouItemSelecionadoEvent += EnderecosEntregaOnAlterouItemSelecionadoEvent;
        }

        private void PosicionarEnderecoEntrega()
        {
            // With no saved address the list opens on its first item; otherwise it opens on the
            // item whose key matches.
            var enderecoDto = EnderecoEntregaSalvo;
            if (enderecoDto.Is<EnderecoDtoNull>())
            {
                EnderecosEntrega.PosicionarNoPrimeiro();
                return;
            }

            var chave = ObterChaveEndereco(enderecoDto);
            EnderecosEntrega.Posicionar(x => ObterChaveEndereco(x).Equals(chave));
        }

        /// <summary>
        /// Builds a comparison key that ignores surrounding spaces and letter case. For example,
        /// Logradouro "rua a ", Numero "10", Bairro "Centro", Cep "12345678", with the other texts
        /// null and Municipio null, gives "RUA A|10||CENTRO|12345678||0". A null address gives an
        /// empty key.
        /// </summary>
        private static string ObterChaveEndereco(EnderecoDto enderecoDto)
        {
            if (enderecoDto.IsNull())
                return string.Empty;

            return string.Join("|",
                enderecoDto.Logradouro.ToStringEmptyWhenNull().Trim(),
                enderecoDto.Numero.ToStringEmptyWhenNull().Trim(),
                enderecoDto.Complemento.ToStringEmptyWhenNull().Trim(),
                enderecoDto.Bairro.ToStringEmptyWhenNull().Trim(),
                enderecoDto.Cep.ToStringEmptyWhenNull().ApenasNumeros(),
                enderecoDto.CodigoPostal.ToStringEmptyWhenNull().Trim(),
                enderecoDto.Municipio?.CodigoIbge ?? 0).ToUpper();
        }

        private void EnderecosEntregaOnAlterouItemSelecionadoEvent(object sender, EnderecoDto enderecoDto)
        {
            // Address changes are ignored until TiposPessoa exists, because rebuilding needs the
            // selected person type.
            if (TiposPessoa.IsNull())
                return;

            // The flag is never reset, so from now on EnderecoEntregaSelecionado always follows
            // the list.
            _alterouEnderecoEntrega = true;
            CriarPessoaHistoricoViewModel(CriarDocumentoViewModel(TiposPessoa.ItemSelecionado.Key));
        }


        private void TiposPessoaOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<int, string> keyValuePair)
        {
            CriarPessoaHistoricoViewModel(CriarDocumentoViewModel(keyValuePair.Key));
        }

        /// <summary>
        /// With no saved delivery data, CNPJ and IE take the receiver values of the selected
        /// address when these are filled, else the customer's. CPF, document and foreign ID come
        /// from the customer. With saved data, every document field takes Dto.CnpjCpfIdEstrangeiro,
        /// and IE takes Dto.Ie.
        /// </summary>
        private DocumentoViewModel CriarDocumentoViewModel(int tipoPessoa)
        {
            var enderecoEntrega = EnderecoEntregaSelecionado;

            return FluentFactory<DocumentoViewModelFactory>.Init()
                .SetarExigirDocumento(true)
                .SetarEsconderRgPessoaFisica(true)
                .SetarJuridica(tipoPessoa.Equals((int)TipoPessoa.Juridica))
                .SetarCnpj(Dto.Is<DadosEntregaDtoNull>() ? (enderecoEntrega.CnpjRecebedor.IsNullOrEmpty() ? _pessoaDto.Juridica.Cnpj : enderecoEntrega.CnpjRecebedor) : Dto.CnpjCpfIdEstrangeiro)
                .SetarCpf(Dto.Is<DadosEntregaDtoNull>() ? _pessoaDto.Cpf : Dto.CnpjCpfIdEstrangeiro)
                .SetarIe(Dto.Is<DadosEntregaDtoNull>() ? (enderecoEntrega.IeRecebedor.IsNullOrEmpty() ? _pessoaDto.Ie.Numero : enderecoEntrega.IeRecebedor) : Dto.Ie)
                .SetarDocumento(Dto.Is<DadosEntregaDtoNull>() ? _pessoaDto.CpfCnpj : Dto.CnpjCpfIdEstrangeiro)
                .SetarIdEstrangeiro(Dto.Is<DadosEntregaDtoNull>() ? _pessoaDto.Estrangeiro.IdEstrangeiro : Dto.CnpjCpfIdEstrangeiro)
                .Criar();
        }

        private void CriarPessoaHistoricoViewModel(DocumentoViewModel documentoViewModel)
        {
            // Detaches and disposes the previous child before replacing it.
            DisposePessoaHistoricoViewModel();

            // Phone and email follow the same rule as the documents: customer values when the Dto
            // is the null object, saved values otherwise.
            PessoaHistoricoViewModel = new PessoaHistoricoViewModel(documentoViewModel, FluentFactory<EnderecoViewModelFactory>.Init().Criar(EnderecoEntregaSelecionado),
                Dto.Is<DadosEntregaDtoNull>() ? _pessoaDto.TelefonePrincipal.Numero : Dto.Telefone, Dto.Is<DadosEntregaDtoNull>() ? _pessoaDto.EmailPrincipal.Endereco : Dto.Email);

            PessoaHistoricoViewModel.PropertyChanged += PessoaHistoricoViewModelOnPropertyChanged;
        }

        private void DisposePessoaHistoricoViewModel()
        {
            if (PessoaHistoricoViewModel.IsNull())
                return;

            PessoaHistoricoViewModel.PropertyChanged -= PessoaHistoricoViewModelOnPropertyChanged;
            PessoaHistoricoViewModel.Dispose();
        }

        private void PessoaHistoricoViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Relays any change inside the child as a change of PessoaHistoricoViewModel itself,
            // so bindings and validation on that property run again.
            RaisePropertyChanged(() => PessoaHistoricoViewModel);
        }

        /// <summary>
        /// Builds a fresh DadosEntregaDto from the current screen state instead of editing Dto. It
        /// needs dto to be a MovimentacaoDto, and TiposPessoa and PessoaHistoricoViewModel to be
        /// set.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            movimentacaoDto.DadosEntrega = new DadosEntregaDto
            {
                TipoPessoa = (TipoPessoa)TiposPessoa.ItemSelecionado.Key,
                Nome = Nome,
                Email = PessoaHistoricoViewModel.Email,
                Telefone = PessoaHistoricoViewModel.Telefone,
                CnpjCpfIdEstrangeiro = PessoaHistoricoViewModel.DocumentoViewModel.Documento,
                Ie = PessoaHistoricoViewModel.DocumentoViewModel.To<DocumentoBaseViewModel>().Ie,
                Endereco = PessoaHistoricoViewModel.ObterEndereco()
            };
            // The customer's delivery address is also overwritten with the edited address.
            movimentacaoDto.Pessoa.EnderecoEntrega = PessoaHistoricoViewModel.ObterEndereco();

            base.AtualizarDto(ref movimentacaoDto);
        }

        public override void Dispose()
        {
            DisposePessoaHistoricoViewModel();

            // TiposPessoa is used here without a null check, unlike the other two cleanups.
            TiposPessoa.AlterouItemSelecionadoEvent -= TiposPessoaOnAlterouItemSelecionadoEvent;
            TiposPessoa.Dispose();

            DisposeEnderecosEntrega();

            base.Dispose();
        }

        private void DisposeEnderecosEntrega()
        {
            if (EnderecosEntrega.IsNull())
                return;

            EnderecosEntrega.AlterouItemSelecionadoEvent -= EnderecosEntregaOnAlterouItemSelecionadoEvent;
            EnderecosEntrega.Dispose();
        }
    }
}
