/*
 * Maps a domain Pessoa onto the PessoaDigiWeb payload through a fluent chain of builder calls,
 * each returning the builder that the next call continues. Identity, role flags, dates and the
 * Matriz emitente's DigiWeb code are always set. Contact fields are added only when the person has
 * a Carteira, and address fields only when that Carteira also has a main address.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class PessoaProjection
    {
        public static PessoaDigiWeb Morfar(this Pessoa pessoa, IEnumerable<Emitente> empresas)
        {
            // The first Matriz among empresas supplies the EmpresaId sent with the person.
            Emitente matriz = empresas.FirstOrDefault(empresa => empresa is Matriz);
            var cpfCnpj = HelperString.RemoveCaracteresAlfanumerico(pessoa.CpfCnpj);

            // A document that is null or empty after stripping goes out as "Não informado". Rg and
            // the last-sale date come through the Fisica view, so other persons send a null Rg and
            // DateTime.MinValue for the last sale; a person without a Fornecedor likewise sends
            // MinValue for the last purchase. is_reservado_sistema is true only for a Consumidor.
            var pessoaApi = PessoaDigiWeb.Criar().Comcpf_cnpj(string.IsNullOrEmpty(cpfCnpj) ? "Não informado" : cpfCnpj).ComRg(pessoa.To<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica>()?.Rg?.Numero)
                .Comis_cliente(pessoa.Cliente != null).Comis_fornecedor(pessoa.Fornecedor != null).Comis_transportador(pessoa.To<Juridica>()?.Transportadora != null).Comnome(pessoa.Nome.CopiarTexto(150))
                .Comdata_cadastro(pessoa.DataInclusao).Comdata_ultima_compra(pessoa.Fornecedor?.DataUltimaCompra ?? DateTime.MinValue).Comdata_ultima_venda(pessoa.To<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Fisica>()?.Cliente?.DataUltimaVenda ?? DateTime.MinValue)
                .Comobservacao(pessoa.Observacao.CopiarTexto(255)).Comis_reservado_sistema(pessoa is Consumidor).Comtipo(pessoa.ObterTipo().RetornarDescricao()).Comclassificacao(pessoa.Classificacao.Descricao)
                .ComExternalCode(pessoa.Id.ToStringEmptyWhenDefault()).ComAtivo(pessoa.Ativo).ComEmpresaId(matriz.DigiWebExternalCode);

            if (pessoa.Carteira.IsNotNull())
            {
                // Celular is the first entry of Celulares, and ToListEmptyWhenNull lets a null
                // collection give a null celular.
                pessoaApi = pessoaApi.ComIe(pessoa.Carteira.Ie?.Numero).Comemail_principal(pessoa.Carteira.EmailPrincipal?.Endereco.CopiarTexto(100)).Comtelefone(pessoa.Carteira.TelefonePrincipal?.Numero.CopiarTexto(15))
                    .Comcelular(pessoa.Carteira.Celulares.ToListEmptyWhenNull().FirstOrDefault()?.Numero.CopiarTexto(15)).Comwhatsapp(pessoa.Carteira.TelefoneWhatsApp?.Numero.CopiarTexto(15));

                if (pessoa.Carteira.EnderecoPrincipal.IsNotNull())
                {
                    pessoaApi = pessoaApi.Comendereco_logradouro(pessoa.Carteira.EnderecoPrincipal?.Logradouro.CopiarTexto(150)).Comendereco_numero(pessoa.Carteira.EnderecoPrincipal?.Numero.CopiarTexto(10)).Comendereco_bairro(pessoa.Carteira.EnderecoPrincipal?.Bairro.CopiarTexto(50))
                        .Comendereco_complemento(pessoa.Carteira.EnderecoPrincipal?.Complemento.CopiarTexto(150));

                    // Both lambdas reassign the captured pessoaApi, so whichever one matches the
                    // address type sets country, municipality and postal code. A foreign address
                    // sends a fixed municipality code and its CodigoPostal; a national one sends
                    // its Municipio's IBGE code and its Cep.
                    pessoa.Carteira.EnderecoPrincipal.ToDo<EnderecoExterior>(exterior =>
                    {
                        pessoaApi = pessoaApi.ComCodigoPais(exterior.Pais.CodigoBacen.ToString()).ComCodigoMunicipio("9999999")
                        .Comendereco_cep(exterior.CodigoPostal.CopiarTexto(15));
                    });

                    pessoa.Carteira.EnderecoPrincipal.ToDo<EnderecoNacional>(nacional =>
                    {
                        pessoaApi = pessoaApi.ComCodigoPais(nacional.Municipio.Uf.Pais.CodigoBacen.ToString()).ComCodigoMunicipio(nacional.Municipio.CodigoIbge.ToString())
                        .Comendereco_cep(nacional.Cep);
                    });
                }
            }

            return pessoaApi;
        }
    }
}
