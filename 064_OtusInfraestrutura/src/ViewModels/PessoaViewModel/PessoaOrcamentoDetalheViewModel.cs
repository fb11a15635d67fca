/*
 * Person-detail variant that builds its history section with documents not required and the
 * system-reserved consumer flag set, and adds a PermiteDigitar flag driven by the current person.
 * ObterDto copies the entered name into the held PessoaDto and lets the history section write
 * contacts, documents and address into it.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System;
using System.Linq.Expressions;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class PessoaOrcamentoDetalheViewModel : PessoaDetalheViewModel
    {
        /// <summary>
        /// Forwards every argument and passes true as the fourth base argument, just as
        /// PessoaSemValidacaoDetalheViewModel does.
        /// </summary>
        public PessoaOrcamentoDetalheViewModel(PessoaDto dto, Action<PessoaDto> callbackSetPessoa, ValidateParameterPessoa<PessoaDto> validateParameterPessoaDto) : base(dto, callbackSetPessoa, validateParameterPessoaDto, true)
        {
        }

        public bool PermiteDigitar
        {
            get { return GetProperty(() => PermiteDigitar); }
            set { SetProperty(() => PermiteDigitar, value); }
        }

        /// <summary>
        /// Every nested value read here (Juridica, Estrangeiro, Ie, Fisica.Rg, TelefonePrincipal,
        /// EmailPrincipal) is dereferenced with no null check, so Pessoa must hold a non-null
        /// object in each.
        /// </summary>
        protected override PessoaHistoricoViewModel CriarPessoaHistoricoViewModel()
        {
            return new PessoaHistoricoViewModel(
                                                FluentFactory<DocumentoViewModelFactory>.Init()
                                                             .SetarExigirDocumento(false)
                                                             .SetarConsumidorReservadoSistema(true)
                                                             .SetarJuridica(HelperObject.IsExactlyObject<JuridicaDto>(Pessoa.Juridica))
                                                             .SetarDocumento(Pessoa.CpfCnpj)
                                                             .SetarCnpj(Pessoa.Juridica.Cnpj)
                                                             .SetarCpf(Pessoa.Cpf)
                                                             .SetarIdEstrangeiro(Pessoa.Estrangeiro.IdEstrangeiro)
                                                             .SetarIe(Pessoa.Ie.Numero)
                                                             .SetarRg(Pessoa.Fisica.Rg.Numero)
                                                             .Criar(),
                                                FluentFactory<EnderecoViewModelFactory>.Init()
                                                             .Criar(Pessoa.EnderecoPrincipal),
                                                Pessoa.TelefonePrincipal.Numero,
                                                Pessoa.EmailPrincipal.Endereco
                                                );
        }

        /// <summary>
        /// Returns the same object held in Pessoa, so the name and history changes are applied to
        /// it in place.
        /// </summary>
        public override PessoaDto ObterDto()
        {
            var pessoaDto = Pessoa;
            pessoaDto.Nome = NomePessoa;
            PessoaHistoricoViewModel.AtualizarDto(pessoaDto);
            return pessoaDto;
        }

        /// <summary>
        /// Runs the base logic first, then enables typing only for a non-null Pessoa whose
        /// ConsumidorReservadoSistema is true.
        /// </summary>
        protected override void CallBackSetPropriedadePessoa()
        {
            base.CallBackSetPropriedadePessoa();
            PermiteDigitar = HelperObject.IsNotNull(Pessoa) && Pessoa.ConsumidorReservadoSistema;
        }
    }
}
