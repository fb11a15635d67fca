/*
 * Lists clients linked to a salesperson for reports, reading people through the person repository
 * and mapping each to a RelacaoVendedorClientesDto. One query filters only by salesperson
 * reference and fills name, document and main phone. The other keeps active clients, narrows by
 * salesperson only when a reference is given, and also fills salesperson, payment form, price
 * table and municipality. Where that client data is missing, it uses fixed texts.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Data.Core.Specification;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class RelacaoVendedorClienteRelatorioAppService: IRelacaoVendedorClienteRelatorioAppService
    {

        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public RelacaoVendedorClienteRelatorioAppService(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            this._pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public IEnumerable<RelacaoVendedorClientesDto> ObterRelacaoVendedorClientes(string vendedorReferencia)
        {
            // No active or client filter is applied here, so every person whose salesperson
            // matches is listed; Telefone stays null when there is no main phone.
            var clientes = this._pessoaRepositoryRead
                .Find(PessoaSpecifications.PorVendedor(vendedorReferencia))
                .Select(x => new RelacaoVendedorClientesDto()
                {
                    NomeCliente = x.Nome,
                    DocumentoCliente = x.CpfCnpjFormatado,
                    Telefone = x.Carteira.TelefonePrincipal?.ToText
                }).ToList();

            return clientes;
        }

        public IEnumerable<RelacaoVendedorClientesDto> ObterClientesPorVendedor(string vendedorReferencia)
        {
            // The default with no salesperson is all active clients, starting from a specification
            // that accepts every person.
            var spec = PessoaSpecifications.Clientes(PessoaSpecifications.PorAtivo(new TrueSpecification<Pessoa>()));
            if (!string.IsNullOrEmpty(vendedorReferencia))
            {
                // A non-empty reference replaces the default with the same client and active
                // filters over the salesperson match, while null and empty both keep the default.
                spec = PessoaSpecifications.Clientes(PessoaSpecifications.PorAtivo(PessoaSpecifications.PorVendedor(vendedorReferencia)));
            }

            // The municipality text joins name and state code with a hyphen, so without a main
            // national address both sides are null and the text is just "-".
            var pessoas = this._pessoaRepositoryRead
                .Find(spec)
                .Select(x => new RelacaoVendedorClientesDto()
                {
                    NomeCliente = x.Nome,
                    DocumentoCliente = x.CpfCnpjFormatado,
                    Telefone = x.Carteira.TelefonePrincipal?.ToText,
                    NomeVendedor = x.Cliente?.ObterVendedor()?.Nome ?? "Sem vendedor",
                    FormaPagamento = x.Cliente?.ObterFormaPagamento()?.Descricao ?? "Sem forma de pagamento",
                    TabelaPreco = x.Cliente?.ObterTabelaPreco()?.Descricao ?? "Sem tabela de preço",
                    MunicipioToText = $"{x.Carteira.EnderecoPrincipalNacional?.Municipio.Nome}-{x.Carteira.EnderecoPrincipalNacional?.Municipio.Uf.Sigla}"
                }).ToList();

            return pessoas;
        }

    }
}
