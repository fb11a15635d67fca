/*
 * Person detail view model for electronic invoice movements. It stores the movement type and
 * overrides history creation so that the person's documents, main address, phone, main email and
 * NFe email list feed a PessoaNotaFiscalEletronicaHistoricoViewModel.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module.Pessoas.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels.PessoaViewModel;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class PessoaNotaFiscalEletronicaDetalheViewModel : PessoaDetalheViewModel
    {
        public PessoaNotaFiscalEletronicaDetalheViewModel(PessoaDto dto, Action<PessoaDto> callbackSetPessoa, 
            ValidateParameterPessoa<PessoaDto> validateParameterPessoaDto, TipoMovimentacao tipo)
            : base(dto, callbackSetPessoa, validateParameterPessoaDto, true)
        {
            Tipo = tipo;
        }

        public TipoMovimentacao Tipo { get; }

        protected override PessoaHistoricoViewModel CriarPessoaHistoricoViewModel()
        {
            // Document fields come straight from Pessoa. The request to update the CPF is switched
            // on only for TipoMovimentacao.PaginaVenda, so a purchase movement, for example,
            // leaves it off. The address view model is built from EnderecoPrincipal, and EmailsNfe
            // is passed through unchanged for the NFe email list.
            return new PessoaNotaFiscalEletronicaHistoricoViewModel(
                FluentFactory<DocumentoViewModelFactory>.Init()
                    .SetarExigirDocumento(_exigirDocumento)
                    .SetarJuridica(Pessoa.Juridica.IsExactlyObject<JuridicaDto>())
                    .SetarConsumidorReservadoSistema(Pessoa.ConsumidorReservadoSistema)
                    .SetarDocumento(Pessoa.CpfCnpj)
                    .SetarCnpj(Pessoa.Juridica.Cnpj)
                    .SetarCpf(Pessoa.Cpf)
                    .SetarIdEstrangeiro(Pessoa.Estrangeiro.IdEstrangeiro)
                    .SetarIe(Pessoa.Ie.Numero)
                    .SetarRg(Pessoa.Fisica.Rg.Numero)
                    .SetarSolicitarAtualizarCpf(Tipo == TipoMovimentacao.PaginaVenda)
                    .Criar(),
                FluentFactory<EnderecoViewModelFactory>.Init()
                    .Criar(Pessoa.EnderecoPrincipal),
                Pessoa.TelefonePrincipal.Numero,
                Pessoa.EmailPrincipal.Endereco,
                Pessoa.EmailsNfe);
        }
    }
}
