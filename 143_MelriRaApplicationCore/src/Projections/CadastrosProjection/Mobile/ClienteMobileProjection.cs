using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using System;
using System.Collections.Generic;
using System.Linq;


namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class ClienteMobileProjection
    {
        public static ClienteMobileDto ProjectedAsClienteMobileDto(this Pessoa pessoa)
        {
            try
            {
                // A null pessoa yields an empty DTO rather than null, so callers never receive
                // null from this method.
                if (pessoa == null) return new ClienteMobileDto();

                // Optional sub-objects such as Ie, EmailPrincipal, TelefonePrincipal and the first
                // entry of Celulares go through ?. and ??, so a missing one gives an empty string
                // instead of an exception.
                var clienteDto = new ClienteMobileDto
                {
                    Ativo = pessoa.Ativo,
                    IdServidor = pessoa.Id.ToStringEmptyWhenDefault(),
                    Nome = pessoa.Nome.ToStringEmptyWhenNull(),
                    DiaAcerto = pessoa.DiaAcerto,
                    CodigoClassificacao = pessoa.Classificacao.Codigo,
                    Ie = pessoa.Carteira.Ie?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                    Email = pessoa.Carteira.EmailPrincipal?.Endereco.ToStringEmptyWhenNull() ?? string.Empty,
                    Telefone = pessoa.Carteira.TelefonePrincipal?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                    Celular = pessoa.Carteira.Celulares?.FirstOrDefault()?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                    CpfCnpj = pessoa.CpfCnpj.ToStringEmptyWhenNull(),
                    Cpf = pessoa.Cpf.ToStringEmptyWhenNull(),
                };


                var dto = clienteDto;

                // The seller, price table and credit limit exist only for the client role; without
                // Cliente those DTO properties keep their defaults.
                if (pessoa.Cliente != null)
                {
                    dto.VendedorReferencia = pessoa.Cliente.VendedorReferencia.ToStringEmptyWhenDefault();
                    dto.TabelaPrecoReferencia = pessoa.Cliente.TabelaPrecoReferencia.ToStringEmptyWhenDefault();
                    dto.LimiteCredito = pessoa.Cliente.LimiteCredito;
                }

                // The block typed for EnderecoNacional fills postcode, street, number, district
                // and the municipality name, IBGE code and state abbreviation from the linked
                // Municipio.
                pessoa.Carteira.EnderecoPrincipal.ToDo<EnderecoNacional>(nacional =>
                {
                    dto.Cep = nacional.Cep.ToStringEmptyWhenNull();
                    dto.Logradouro = nacional.Logradouro.ToStringEmptyWhenNull();
                    dto.Municipio = nacional.Municipio.Nome.ToStringEmptyWhenNull();
                    dto.CodigoIbgeMunicipio = nacional.Municipio.CodigoIbge;
                    dto.Uf = nacional.Municipio.Uf.Sigla.ToStringEmptyWhenNull();
                    dto.Complemento = nacional.Complemento.ToStringEmptyWhenNull();
                    dto.Numero = nacional.Numero.ToStringEmptyWhenNull();
                    dto.Bairro = nacional.Bairro.ToStringEmptyWhenNull();
                });

                // The block typed for EnderecoExterior uses CodigoPostal as Cep and writes fixed
                // municipality values: the name "Exterior", code 9999999, and Uf as the country
                // name plus " - EX". For example, a country named Chile gives "Chile - EX".
                pessoa.Carteira.EnderecoPrincipal.ToDo<EnderecoExterior>(exterior =>
                {
                    dto.Cep = exterior.CodigoPostal.ToStringEmptyWhenNull();
                    dto.Logradouro = exterior.Logradouro.ToStringEmptyWhenNull();
                    dto.Numero = exterior.Numero.ToStringEmptyWhenNull();
                    dto.Bairro = exterior.Bairro.ToStringEmptyWhenNull();
                    dto.Complemento = exterior.Complemento.ToStringEmptyWhenNull();
                    dto.Municipio = "Exterior";
                    dto.CodigoIbgeMunicipio = 9999999;
                    dto.Uf = $"{exterior.Pais.Nome} - EX";
                });

                // Rg falls back to an empty string when the Fisica has no Rg document.
                pessoa.ToDo<Fisica>(fisica =>
                {
                    dto.Rg = fisica.Rg?.Numero.ToStringEmptyWhenNull() ?? string.Empty;
                });

                pessoa.ToDo<Juridica>(juridica =>
                {
                    dto.NomeFantasia = juridica.NomeFantasia.ToStringEmptyWhenNull();
                    dto.Cnpj = juridica.Cnpj.ToStringEmptyWhenNull();
                });

                // ProjectedAsDto receives the partly filled dto and the pessoa, and its result is
                // cast back. It must return a ClienteMobileDto, or the cast throws
                // InvalidCastException.
                return (ClienteMobileDto)dto.ProjectedAsDto(pessoa);
            }
            catch (Exception)
            {
                // The log factory is set to TraceSourceLogFactory before the error is written. The
                // bare throw then rethrows the original exception with its stack trace intact.
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"Cliente ID: {pessoa.Id}");
                throw;
            }
        }

        public static IEnumerable<ClienteMobileDto> ProjectedAsClienteMobileCollectionDto(this IEnumerable<Pessoa> pessoas)
        {
            // The input is copied to a list once, so the emptiness check and the projection do not
            // enumerate the source twice.
            var pessoaList = pessoas.ToListEmptyWhenNull();

            if (!pessoaList.Any())
            {
                return Enumerable.Empty<ClienteMobileDto>();
            }

            // Select is deferred: each Pessoa is projected only when the result is enumerated. An
            // exception from one element appears at that point, not when this method returns.
            return pessoaList.Select(ProjectedAsClienteMobileDto);
        }
    }
}
