/*
 * Person-detail variant whose only change is how the history section is created. The document
 * view-model requires no document, sets the system-reserved consumer flag, and is seeded from the
 * person's CPF/CNPJ, CNPJ, CPF, foreign ID, IE and RG. The address, phone and e-mail come from the
 * person's principal contacts.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System;
using System.Linq.Expressions;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class PessoaSemValidacaoDetalheViewModel : PessoaDetalheViewModel
    {
        /// <summary>
        /// Forwards all arguments and passes true as the fourth base argument.
        /// </summary>
        public PessoaSemValidacaoDetalheViewModel(PessoaDto dto, Action<PessoaDto> callbackSetPessoa, ValidateParameterPessoa<PessoaDto> validateParameterPessoaDto) : base(dto, callbackSetPessoa, validateParameterPessoaDto, true)
        {
        }

        /// <summary>
        /// Built the same way as in PessoaOrcamentoDetalheViewModel; it reads Pessoa's nested DTOs
        /// directly, so Juridica, Estrangeiro, Ie, Fisica.Rg, TelefonePrincipal and EmailPrincipal
        /// must each be non-null.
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
    }
}
