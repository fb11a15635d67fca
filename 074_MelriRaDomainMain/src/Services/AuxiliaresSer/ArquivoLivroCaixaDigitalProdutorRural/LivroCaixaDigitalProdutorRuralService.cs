/*
 * Builds the rural producer digital cash book file for the caller's company. The service loads
 * three data sets through read repositories: rural properties found by an active-per-company
 * specification, active accounts of type Agencia or AgenciaBoleto, and account movements matched
 * by a company specification within the parameter dates. It feeds them to a builder that generates
 * and saves the file lines. Movements implementing IMovimentoContaPessoaEspecie get their person
 * data filled from one batched lookup.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;


namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivoLivroCaixaDigitalProdutorRural
{
    [DoNotVirtualize]
    public class LivroCaixaDigitalProdutorRuralService : ILivroCaixaDigitalProdutorRuralService
    {
        private readonly IPropriedadeRuralRepositoryRead _propriedadeRuralRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public LivroCaixaDigitalProdutorRuralService(IPropriedadeRuralRepositoryRead propriedadeRuralRepositoryRead,
            IContaRepositoryRead contaRepositoryRead, IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _propriedadeRuralRepositoryRead = propriedadeRuralRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _movimentoContaRepositoryRead = movimentoContaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public IEnumerable<string> GerarLivroCaixaDigitalProdutorRural(ParametrosArquivoLivroCaixaDigitalProdutorRural parametros, IUsuarioIdentity usuarioIdentity)
        {
            // All three data sets are loaded before GerarArquivo runs, and the result is whatever
            // SalvarAquivo returns. Properties and movements are filtered by
            // usuarioIdentity.IdEmpresa, but accounts are not.
            return ArquivoLivroCaixaDigitalProdutorRuralBuilder.Init(parametros, usuarioIdentity)
                .ComPropriedadesRurais(ObterPropriedadesRurais(usuarioIdentity.IdEmpresa))
                .ComContas(ObterContas())
                .ComMovimentosConta(ObterMovimentosConta(parametros, usuarioIdentity.IdEmpresa))
                .GerarArquivo()
                .SalvarAquivo();
        }

        public IEnumerable<PropriedadeRural> ObterPropriedadesRurais(string idEmpresa)
        {
            return _propriedadeRuralRepositoryRead.Find(EntityEmpresaSpecification<PropriedadeRural>.AtivoPorEmpresa(idEmpresa));
        }

        public IEnumerable<Conta> ObterContas()
        {
            // The type filter is a lazy Where, so it runs only when the builder enumerates the
            // accounts.
            return _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo()).ToListEmptyWhenNull().Where(conta => conta.Is<Agencia>() || conta.Is<AgenciaBoleto>());
        }

        public IEnumerable<MovimentoConta> ObterMovimentosConta(ParametrosArquivoLivroCaixaDigitalProdutorRural parametros, string idEmpresa)
        {
            // The date range narrows the company specification, so only movements that match both
            // are returned.
            var movimentosConta = _movimentoContaRepositoryRead.Find(
                MovimentoContaSpecificationEx.PorData(
                MovimentoContaSpecification.PorAtivoPorEmpresaPorMostrarNoLivroCaixaDigitalProdutorRural(idEmpresa), 
                    parametros.DataInicial, parametros.DataFinal)).ToListEmptyWhenNull();
            // Ids are collected lazily and may repeat when several movements point at the same
            // person; GetIn resolves them all in one call instead of one lookup per movement.
            var idsMovimentoContaPessoaEspecie = movimentosConta.OfType<IMovimentoContaPessoaEspecie>().Select(x => x.PessoaReferencia);
            var pessoasMovimentoEspecie = _pessoaRepositoryRead.GetIn(x => x.Id, idsMovimentoContaPessoaEspecie);

            foreach (var movimentoConta in movimentosConta.OfType<IMovimentoContaPessoaEspecie>())
            {
                // Each movement receives the whole fetched set of persons, not only its own.
                movimentoConta.PreencherPessoa(pessoasMovimentoEspecie);
            }

            // Sorting by Id gives the builder a stable order.
            return movimentosConta.OrderBy(x => x.Id);
        }
    }
}
