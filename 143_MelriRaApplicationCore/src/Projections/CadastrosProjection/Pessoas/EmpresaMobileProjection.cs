using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class EmpresaMobileProjection
    {
        public static EmpresaMobileDto ProjectedAsMobileDto(this Pessoa pessoa, IEnumerable<Configuracao> configuracoes)
        {
            var dto = new EmpresaMobileDto
            {
                Ativo = pessoa.Ativo,
                Id = pessoa.Id.ToStringEmptyWhenDefault(),
                Nome = pessoa.Nome.ToStringEmptyWhenNull(),
                CodigoClassificacao = pessoa.Classificacao.Codigo,
                Ie = pessoa.Carteira.Ie?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Email = pessoa.Carteira.EmailPrincipal?.Endereco.ToStringEmptyWhenNull() ?? string.Empty,
                Telefone = pessoa.Carteira.TelefonePrincipal?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Celular = pessoa.Carteira.Celulares?.FirstOrDefault()?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Imagem = pessoa.Imagem.IsNotNull() ? System.Convert.ToBase64String(pessoa.Imagem.Decompress()) : string.Empty,
                Cnpj = pessoa.CpfCnpj.ToStringEmptyWhenNull(),
            };

            // The address fields are filled only from an EnderecoNacional. The municipality
            // supplies the name, the IBGE code and the state abbreviation.
            pessoa.Carteira.EnderecoPrincipal.ToDo((EnderecoNacional nacional) =>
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

            pessoa.ToDo((Juridica juridica) => { dto.NomeFantasia = juridica.NomeFantasia.ToStringEmptyWhenNull(); });

            pessoa.ToDo((Emitente emitente) =>
            {
                // Picks the first configuration tied to this emitter. When none matches,
                // configuracaoAtual is null and every value below falls back to an empty string, 0
                // or false.
                var configuracaoAtual = configuracoes.FirstOrDefault(conf => conf.EmpresaReferencia.Equals(emitente.Id));

                dto.IsMatriz = emitente.Is<Matriz>();
                dto.NomeResponsavel = emitente.NomeDoResponsavel.ToStringEmptyWhenNull();
                // The Tipo enum of the activity branch is sent as its integer value.
                dto.RamoAtividadeCodigo = (int) emitente.RamoAtividade.Tipo;
                dto.ShipayAccessKey = configuracaoAtual?.Geral.AccessKeyShipay?.Valor.ToStringEmptyWhenNull() ?? string.Empty;
                dto.ShipaySecretKey = configuracaoAtual?.Geral.SecretKeyShipay?.Valor.ToStringEmptyWhenNull() ?? string.Empty;
                dto.EmailDePagar = configuracaoAtual?.Geral.EmailDePagar?.Valor.ToStringEmptyWhenNull() ?? string.Empty;
                dto.SenhaDePagar = configuracaoAtual?.Geral.SenhaDePagar?.Valor.ToStringEmptyWhenNull() ?? string.Empty;
                dto.TokenDePagar = configuracaoAtual?.Geral.TokenDePagar?.Valor.ToStringEmptyWhenNull() ?? string.Empty;
                dto.QuantidadeMinimaCreditoDePagar = configuracaoAtual?.Geral.QuantidadeMinimaCreditoDePagar?.Valor ??
                                                     default(int);
                dto.IsMei = emitente.MicroempreendedorIndividual?.Habilitado ?? false;

                // The system type is reduced to two flags: administrator covers both the plain and
                // the industry administrator interfaces, and commercial covers the commercial and
                // ZenriZoMEI ones.
                dto.IsSistemaAdministrador = emitente.Sistema.Is<ISistemaAdministrador>() ||
                                             emitente.Sistema.Is<ISistemaAdministradorIndustria>();
                dto.IsSistemaComercial = emitente.Sistema.Is<ISistemaComercial>() ||
                                         emitente.Sistema.Is<ISistemaZenriZoMEI>();

                // The restaurant and hotel blocks both fill AtividadeRestauranteCodigo from
                // TipoMesaContaCliente as an integer, and the hotel block runs second.
                emitente.RamoAtividade.ToDo((Restaurante restaurante) =>
                {
                    dto.AtividadeRestauranteCodigo = (int) restaurante.TipoMesaContaCliente;
                });

                emitente.RamoAtividade.ToDo((Hotel restaurante) =>
                {
                    dto.AtividadeRestauranteCodigo = (int) restaurante.TipoMesaContaCliente;
                });

                dto.UtilizarValidacaoTicketConsumo = configuracaoAtual?.Saida.UtilizarValidacaoTicketConsumo?.Valor ?? false;
            });

            // The result is cast back to EmpresaMobileDto, so the cast throws if EntityProjection
            // returns an object of any other type.
            return (EmpresaMobileDto) EntityProjection.ProjectedAsDto(dto, pessoa);
        }

        public static IEnumerable<EmpresaMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<Pessoa> pessoas, IEnumerable<Configuracao> configuracoes)
        {
            var enumerablePessoas = pessoas.ToListEmptyWhenNull();
            if (!enumerablePessoas.Any())
            {
                return Enumerable.Empty<EmpresaMobileDto>();
            }

            // Returned lazily over the materialized list, so each enumeration runs the projection
            // again with the same configurations.
            return enumerablePessoas.Select(item => item.ProjectedAsMobileDto(configuracoes));
        }
    }
}
