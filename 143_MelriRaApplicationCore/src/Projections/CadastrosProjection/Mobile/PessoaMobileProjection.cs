/*
 * Converts person entities into mobile DTOs, and rebuilds person entities from two kinds of mobile
 * DTO. The outbound path copies base entity fields through EntityProjection, then common person
 * fields, then Fisica or Juridica fields, then contact data from the Carteira. Any exception on
 * that path is logged with the person's id and rethrown. The inbound Morfar overloads assemble a
 * Pessoa with the fluent PessoaFactory, while MorfarCarteira helpers build its address, phones,
 * e-mail and IE. In those helpers an empty input string leaves the matching part null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class PessoaMobileProjection
    {
        /// <summary>
        /// Each person is projected with a null Configuracao, so the Juridica step never receives a
        /// configuration from this path. The Select is lazy and reruns the projection on each
        /// enumeration.
        /// </summary>
        public static IEnumerable<PessoaMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<Pessoa> pessoas)
        {
            var listPessoa = pessoas.ToListEmptyWhenNull();
            if (listPessoa.Any())
                return listPessoa.Select(pessoa => pessoa.ProjectedAsMobileDto(null));

            // A null or empty input gives an empty list, never null.
            IEnumerable<PessoaMobileDto> collect = new List<PessoaMobileDto>();
            return collect;
        }

        /// <summary>
        /// Order matters: the base copy creates the DTO, and each later step only sets more
        /// properties on it. The Carteira step runs last and fills the contact fields.
        /// </summary>
        public static PessoaMobileDto ProjectedAsMobileDto(this Pessoa pessoa, Configuracao configuracao)
        {
            try
            {
                if (pessoa.IsNull())
                    return new PessoaMobileDto();

                // Base entity fields are copied onto a new PessoaMobileDto, and the result is cast
                // back so the later steps can write to it.
                var pessoaDto = (PessoaMobileDto)EntityProjection.ProjectedAsDto(new PessoaMobileDto(), pessoa);
                pessoa.ProjectedAsMobile(pessoaDto);
                pessoa.ToDo<Fisica>(x => x.ProjectedAsFisicaMobile(pessoaDto));
                pessoa.ToDo<Juridica>(x => x.ProjectedAsJuridicaMobile(pessoaDto, configuracao));
                pessoa.Carteira.ProjectAsCarteiraMobile(pessoaDto);
                return pessoaDto;
            }
            catch (Exception)
            {
                // The logger factory is set to a TraceSource log factory here, before a log is
                // created. The person's id is then written as the error message.
                LoggerFactory.SetCurrent(new MelriRa.Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());

                LoggerFactory.CreateLog()
                    .LogError($"Pessoa ID: {pessoa.Id}");
                // A bare throw rethrows the original exception with its stack trace, so logging
                // does not hide the failure from the caller.
                throw;
            }
        }

        /// <summary>
        /// With no Carteira, the address, phone, cell phone, e-mail and IE fields keep their
        /// default values.
        /// </summary>
        private static void ProjectAsCarteiraMobile(this Carteira carteira, PessoaMobileDto pessoaDto)
        {
            if (carteira.IsNull())
                return;

            pessoaDto.Endereco = carteira.EnderecoPrincipal
                                         .ProjectedAsMobileDto();

            pessoaDto.Telefone = carteira.TelefonePrincipal
                                         .ProjectedAsDto();

            // Only the first cell phone is sent. If the list is null or empty, FirstOrDefault
            // passes null to ProjectedAsDto.
            pessoaDto.Celular = carteira.Celulares.ToListEmptyWhenNull()
                                        .FirstOrDefault()
                                        .ProjectedAsDto();

            // The null-conditional chain plus ?? gives an empty string when either the e-mail or
            // its address is missing. The same pattern sets Ie below.
            pessoaDto.Email = carteira.EmailPrincipal?.Endereco?.ToStringEmptyWhenNull() ?? string.Empty;

            pessoaDto.Ie = carteira.Ie?.Numero?.ToStringEmptyWhenNull() ?? string.Empty;
        }

        private static void ProjectedAsMobile(this Pessoa pessoa, PessoaMobileDto pessoaDto)
        {
            pessoaDto.Nome = pessoa.Nome.ToStringEmptyWhenNull();
            pessoaDto.CpfCnpj = pessoa.CpfCnpj.ToStringEmptyWhenNull();
            pessoaDto.Observacao = pessoa.Observacao.ToStringEmptyWhenNull();
            pessoaDto.DiaAcerto = pessoa.DiaAcerto;
            // Both flags come from runtime type checks, so both are false for a Pessoa that is
            // neither Fisica nor Juridica.
            pessoaDto.IsFisica = pessoa is Fisica;
            pessoaDto.IsJuridica = pessoa is Juridica;
            pessoaDto.CodigoClassificacao = pessoa.Classificacao.Codigo;
            // A person counts as an emitente when it is either a Matriz or a Filial.
            pessoaDto.IsEmitente = pessoa.Is<Matriz>() || pessoa.Is<Filial>();
            // The && short-circuits, so the Emitente cast and the PontoDeVenda access run only
            // when Is<Emitente>() is true. IsPaf then needs at least one Ecf.
            pessoaDto.IsPaf = pessoa.Is<Emitente>() && ((Emitente)pessoa).PontoDeVenda.Ecfs.Any();
            // IsVendedor is set only through the Fisica callback, true when a Vendedor exists;
            // otherwise it keeps its default.
            pessoa.ToDo<Fisica>(fisica => pessoaDto.IsVendedor = fisica.Vendedor != null);
        }

        /// <summary>
        /// Builds a new Pessoa from a ClienteMobileDto with a fixed observation text. The client
        /// part carries only the seller and price-table references.
        /// </summary>
        public static Pessoa Morfar(this ClienteMobileDto clienteMobileDto, Autorizacao autorizacao)
        {
            // A non-null autorizacao becomes a one-item list; otherwise null is passed to
            // AdicionarAutorizacoes.
            var autorizacoes = autorizacao.IsNotNull() ? new List<Autorizacao>() { autorizacao } : null;
            // The trade name falls back to the person's name. For example, NomeFantasia "" and
            // Nome "Ana" give "Ana".
            var nomeFantasia = !string.IsNullOrEmpty(clienteMobileDto.NomeFantasia) ? clienteMobileDto.NomeFantasia : clienteMobileDto.Nome;
            // IsEmptyUseNull turns empty CPF, RG and CNPJ strings into null. An RG object is
            // created only when Rg is non-empty.
            return PessoaFactory.Init()
                                .SetarAtivo(clienteMobileDto.Ativo)
                                .SetarNome(clienteMobileDto.Nome)
                                .SetarNomeFantasia(nomeFantasia)
                                .SetarObservacao("Cadastro efetuado através de dispositivo móvel")
                                .SetarDiaAcerto(clienteMobileDto.DiaAcerto)
                                .SetarClassificacao(clienteMobileDto.CodigoClassificacao)
                                .SetarCPF(clienteMobileDto.Cpf.IsEmptyUseNull())
                                .SetarRG(string.IsNullOrEmpty(clienteMobileDto.Rg)
                                             ? null
                                             : FluentFactory<RGFactory>.Init().SetarNumero(clienteMobileDto.Rg.IsEmptyUseNull()).Criar())
                                .SetarCNPJ(clienteMobileDto.Cnpj.IsEmptyUseNull())
                                .SetarCarteira(MorfarCarteira(clienteMobileDto))
                                .SetarCliente(FluentFactory<ClienteFactory>.Init()
                                                                  .SetarVendedorReferencia(clienteMobileDto.VendedorReferencia)
                                                                  .SetarTabelaPrecoReferencia(clienteMobileDto.TabelaPrecoReferencia)
                                                                  .Criar())
                                .AdicionarAutorizacoes(autorizacoes)
                                .Criar();
        }

        /// <summary>
        /// Each contact part is null when its source string is empty. The single cell phone, when
        /// present, is wrapped in a one-item list.
        /// </summary>
        private static Carteira MorfarCarteira(ClienteMobileDto clienteMobileDto)
        {
            var endereco = clienteMobileDto.Morfar();
            var telefoneFixo = clienteMobileDto.Telefone.IsEmpty() ? null : FluentFactory<TelefoneFactory>.Init().SetarNumero(clienteMobileDto.Telefone).Criar<TelefoneFixo>();
            var celulares = clienteMobileDto.Celular.IsEmpty() ? null : FluentFactory<TelefoneFactory>.Init().SetarNumero(clienteMobileDto.Celular).Criar<TelefoneMovel>();
            var emailPrincial = clienteMobileDto.Email.IsEmpty() ? null : FluentFactory<EnderecoEletronicoFactory>.Init().SetarEndereco(clienteMobileDto.Email).Criar<Email>();
            var ie = clienteMobileDto.Ie.IsEmpty() ? null : FluentFactory<IEFactory>.Init().SetarNumero(clienteMobileDto.Ie.ToStringEmptyWhenNull()).Criar();

            return FluentFactory<CarteiraFactory>.Init()
                                                 .SetarEnderecoPrincipal(endereco)
                                                 .SetarTelefonePrincipal(telefoneFixo)
                                                 .AdicionarCelulares(celulares is null ? null : new List<TelefoneMovel>() { celulares })
                                                 .SetarEmailPrincipal(emailPrincial)
                                                 .SetarIE(ie)
                                                 .Criar();
        }

        /// <summary>
        /// Works like the ClienteMobileDto overload but sets no observation. It adds an
        /// IndicadorOperacao built with the fixed argument -1. Its client part also carries the
        /// payment-form, account and payment-species references, and cashback credit is always
        /// turned on.
        /// </summary>
        public static Pessoa Morfar(this PessoaMobileDto2 dto, Autorizacao autorizacao)
        {
            var autorizacoes = autorizacao.IsNotNull() ? new List<Autorizacao>() { autorizacao } : null;
            var nomeFantasia = !string.IsNullOrEmpty(dto.Fantasia) ? dto.Fantasia : dto.Nome;
            return PessoaFactory.Init()
                                .SetarAtivo(dto.Ativo)
                                .SetarNome(dto.Nome)
                                .SetarNomeFantasia(nomeFantasia)
                                .SetarDiaAcerto(dto.DiaAcerto)
                                .SetarClassificacao(dto.CodigoClassificacao)
                                .SetarIndicadorOperacao(FluentFactory<IndicadorOperacaoConsumidorFinalFactory>.Init().Criar(-1))
                                .SetarCPF(dto.Cpf.IsEmptyUseNull())
                                .SetarRG(string.IsNullOrEmpty(dto.Rg)
                                             ? null
                                             : FluentFactory<RGFactory>.Init().SetarNumero(dto.Rg.IsEmptyUseNull()).Criar())
                                .SetarCNPJ(dto.Cnpj.IsEmptyUseNull())
                                .SetarCarteira(MorfarCarteira(dto))
                                .SetarCliente(FluentFactory<ClienteFactory>.Init()
                                                                  .SetarVendedorReferencia(dto.VendedorReferencia)
                                                                  .SetarTabelaPrecoReferencia(dto.TabelaPrecoReferencia)
                                                                  .SetarFormaPagamentoReferencia(dto.FormaPagamentoReferencia)
                                                                  .SetarContaReferencia(dto.ContaReferencia)
                                                                  .SetarCodigoEspeciePagamento(dto.CodigoEspeciePagamento)
                                                                  .SetarGerarCreditoCashback(true)
                                                                  .Criar())
                                .AdicionarAutorizacoes(autorizacoes)
                                .Criar();
        }

        /// <summary>
        /// Same rules as the other MorfarCarteira, plus a WhatsApp number built as a TelefoneMovel
        /// when TelefoneWhatsApp is non-empty.
        /// </summary>
        private static Carteira MorfarCarteira(PessoaMobileDto2 dto)
        {
            var endereco = dto.Morfar();
            var telefoneFixo = dto.Telefone.IsEmpty() ? null : FluentFactory<TelefoneFactory>.Init().SetarNumero(dto.Telefone).Criar<TelefoneFixo>();
            var telefoneWhatsApp = dto.TelefoneWhatsApp.IsEmpty() ? null : FluentFactory<TelefoneFactory>.Init().SetarNumero(dto.TelefoneWhatsApp).Criar<TelefoneMovel>();
            var celulares = dto.Celular.IsEmpty() ? null : FluentFactory<TelefoneFactory>.Init().SetarNumero(dto.Celular).Criar<TelefoneMovel>();
            var emailPrincial = dto.Email.IsEmpty() ? null : FluentFactory<EnderecoEletronicoFactory>.Init().SetarEndereco(dto.Email).Criar<Email>();
            var ie = dto.Ie.IsEmpty() ? null : FluentFactory<IEFactory>.Init().SetarNumero(dto.Ie.ToStringEmptyWhenNull()).Criar();

            return FluentFactory<CarteiraFactory>.Init()
                                                 .SetarEnderecoPrincipal(endereco)
                                                 .SetarTelefonePrincipal(telefoneFixo)
                                                 .SetarTelefoneWhatsApp(telefoneWhatsApp)
                                                 .AdicionarCelulares(celulares is null ? null : new List<TelefoneMovel>() { celulares })
                                                 .SetarEmailPrincipal(emailPrincial)
                                                 .SetarIE(ie)
                                                 .Criar();
        }
    }
}
