/*
 * Loads the lookup data for an AlteracaoRapida and runs its filter and update steps over Pessoa
 * records through the class's read and write repositories. ObterDto returns measurement units and
 * active accounts as DTOs. ObterPessoas turns CampoFiltro into a repository query for the matching
 * people. AplicarAlteracaoPessoas takes a set of people and, depending on CampoAlterar, either
 * calls a bulk repository update with their ids or changes the entities through a helper and saves
 * them with Update. Field options with no branch in a switch raise an Exception naming the field
 * and the Origem.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AlteracoesRapidasModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MoreLinq;
using OpcaoCampoAlteracaoRapida = MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas.OpcaoCampoAlteracaoRapida;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class AlteracaoRapidaAppService : IAlteracaoRapidaAppService, IReferenciaEmpresaAppService<AlteracaoRapidaDto>
    {
        /// <summary>
        /// Each query is awaited before the next one starts, so they run one after the other; the
        /// variables ending in Task already hold the results, not tasks.
        /// </summary>
        public async Task<AlteracaoRapidaDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            var unidadesMedidaTask = await _unidadeMedidaRepositoryRead.FindAsync(EntityBaseSpecification<UnidadeMedida>.All());
            // Unlike the units, which use All, accounts are limited to the active ones by
            // EntitySpecification.Ativo.
            var contasTask = await _contaRepositoryRead.FindAsync(EntitySpecification<Conta>.Ativo());

            var unidadesMedida = unidadesMedidaTask;
            var contas = contasTask;
            return new AlteracaoRapidaDto
            {
                UnidadesMedida = UnidadeMedidaProjection.ProjectedAsCollectionDto(unidadesMedida),
                Contas = ContaProjection.ProjectedAsCollectionDto(contas)
            };
        }

        /// <summary>
        /// Chooses a PessoaSpecifications query from CampoFiltro.Campo and reads the filter value
        /// with To&lt;T&gt;() or an as cast, depending on the case.
        /// </summary>
        private IEnumerable<Pessoa> ObterPessoas(AlteracaoRapida alteracaoRapida)
        {
            switch (alteracaoRapida.CampoFiltro.Campo)
            {
                case OpcaoCampoAlteracaoRapida.ClienteGeraCashback:
                    var campoClienteGeraCashback = alteracaoRapida.CampoFiltro.To<CampoAlteracaoRapidaBoolean>().Valor;
                    return _pessoaRepositoryRead.Find(PessoaSpecifications.ClienteGeraCashback(campoClienteGeraCashback));

                case OpcaoCampoAlteracaoRapida.LimiteCredito:
                    var valorLimite = alteracaoRapida.CampoFiltro.To<CampoAlteracaoRapidaDecimal>().Valor;
                    return _pessoaRepositoryRead.Find(PessoaSpecifications.LimiteCredito(valorLimite));

                case OpcaoCampoAlteracaoRapida.SaldoCashback:
                    // Ignores the filter's own value: it fetches people with cashback enabled and
                    // then keeps, in memory, those whose Cliente.TotalCashback is above zero.
                    return _pessoaRepositoryRead.Find(PessoaSpecifications.ClienteGeraCashback(true)).Where(x => x.Cliente.TotalCashback > 0);

                case OpcaoCampoAlteracaoRapida.DiaAcerto:
                    var diaAcerto = alteracaoRapida.CampoFiltro.To<CampoAlteracaoRapidaInteiro>().Valor;
                    return _pessoaRepositoryRead.Find(PessoaSpecifications.DiaAcerto(diaAcerto));

                case OpcaoCampoAlteracaoRapida.TipoSegmentacao:
                    // If CampoFiltro is another subtype, the as cast yields null and reading
                    // Referencia throws a NullReferenceException; the same holds for the other as
                    // casts in both switches.
                    var campoAlteracaoRapidaReferencia = alteracaoRapida.CampoFiltro as CampoAlteracaoRapidaReferencia;

                    return _pessoaRepositoryRead.Find(PessoaSpecifications.TipoSegmentacao(campoAlteracaoRapidaReferencia.Referencia.ToString()));

                case OpcaoCampoAlteracaoRapida.Vendedor:
                    var campoAlteracaoRapida = alteracaoRapida.CampoFiltro as CampoAlteracaoRapidaReferencia;

                    return _pessoaRepositoryRead.Find(PessoaSpecifications.PorVendedor(campoAlteracaoRapida.Referencia.ToString()));

                case OpcaoCampoAlteracaoRapida.TipoPessoaCadastro:
                    var campoAlteracaoRapidaTipoPessoa = alteracaoRapida.CampoFiltro as CampoAlteracaoRapidaCodigoDescricao;
                    // The numeric Codigo is first mapped to the enum; for example Codigo 7 gives
                    // Fornecedor, and an unknown code gives SemCadastro instead of throwing.
                    var tipoPessoa = ObterTipoCadastro(campoAlteracaoRapidaTipoPessoa.Codigo);

                    return _pessoaRepositoryRead.Find(PessoaSpecifications.PorTipoCadastro(EntityBaseSpecification<Pessoa>.All(), tipoPessoa));

                case OpcaoCampoAlteracaoRapida.Classificacao:
                    var campoAlteracaoRapidaClassificacao = alteracaoRapida.CampoFiltro as CampoAlteracaoRapidaCodigoDescricao;

                    // Unlike the TipoPessoaCadastro case, Codigo is passed to the specification as
                    // is, without mapping.
                    return _pessoaRepositoryRead.Find((PessoaSpecifications.PorClassificacao(EntityBaseSpecification<Pessoa>.All(), campoAlteracaoRapidaClassificacao.Codigo)));
                    
                default:
                    throw new Exception($"Campo {alteracaoRapida.CampoFiltro.Campo.RetornarDescricao()} não implementado para filtrar em {alteracaoRapida.Origem.RetornarDescricao()}!");
            }
        }

        /// <summary>
        /// Maps codes 1 to 16 to TipoPessoaCadastro values one by one; any other value, including
        /// 0, negatives or 17, returns SemCadastro. For example, 5 gives Ambos.
        /// </summary>
        public TipoPessoaCadastro ObterTipoCadastro(int tipoPessoa)
        {
            switch (tipoPessoa)
            {
                case 1:
                    return TipoPessoaCadastro.Cliente;
                case 2:
                    return TipoPessoaCadastro.Transportador;
                case 3:
                    return TipoPessoaCadastro.Empresa;
                case 4:
                    return TipoPessoaCadastro.Funcionario;
                case 5:
                    return TipoPessoaCadastro.Ambos;
                case 6:
                    return TipoPessoaCadastro.Prestador;
                case 7:
                    return TipoPessoaCadastro.Fornecedor;
                case 8:
                    return TipoPessoaCadastro.Todos;
                case 9:
                    return TipoPessoaCadastro.ClienteFornecedor;
                case 10:
                    return TipoPessoaCadastro.ClienteMala;
                case 11:
                    return TipoPessoaCadastro.ClienteTemporario;
                case 12:
                    return TipoPessoaCadastro.Fabricante;
                case 13:
                    return TipoPessoaCadastro.Importador;
                case 14:
                    return TipoPessoaCadastro.Representante;
                case 15:
                    return TipoPessoaCadastro.Seguradora;
                case 16:
                    return TipoPessoaCadastro.Motorista;

                default:
                    return TipoPessoaCadastro.SemCadastro;
            }
        }

        /// <summary>
        /// The id-based cases send only pessoas.Select(x =&gt; x.Id) and the new value to the
        /// repository. TransferirSaldoCashback, TipoSegmentacao and Vendedor build the entity list
        /// through a helper and save it with Update.
        /// </summary>
        public void AplicarAlteracaoPessoas(AlteracaoRapida alteracaoRapida, IEnumerable<Pessoa> pessoas)
        {
            switch (alteracaoRapida.CampoAlterar.Campo)
            {
                case OpcaoCampoAlteracaoRapida.ClienteGeraCashback:
                    var campoClienteGeraCashback = alteracaoRapida.CampoAlterar.To<CampoAlteracaoRapidaBoolean>();
                     _pessoaRepositoryWrite.AtualizarUtilizarCashback(pessoas.Select(x => x.Id), campoClienteGeraCashback.Valor);
                    break;
                case OpcaoCampoAlteracaoRapida.LimiteCredito:
                    var campoLimiteCredito = alteracaoRapida.CampoAlterar.To<CampoAlteracaoRapidaDecimal>();
                    _pessoaRepositoryWrite.AtualizarLimiteCredito(pessoas.Select(x => x.Id), campoLimiteCredito.Valor);
                    break;
                case OpcaoCampoAlteracaoRapida.TransferirSaldoCashback:
                    // Reads no value from CampoAlterar; only the people that ZerarCashbackCliente
                    // returns, those with cashback entries, reach Update.
                    var pessoasZeradas = ZerarCashbackCliente(pessoas);
                    _pessoaRepositoryWrite.Update(pessoasZeradas);
                    break;
                  case OpcaoCampoAlteracaoRapida.DiaAcerto:
                    var campoDiaAcerto = alteracaoRapida.CampoAlterar.To<CampoAlteracaoRapidaInteiro>();
                    _pessoaRepositoryWrite.AtualizarDiaAcerto(pessoas.Select(x => x.Id), campoDiaAcerto.Valor);
                    break;
                   case OpcaoCampoAlteracaoRapida.TipoSegmentacao:
                    var campoTipoSegmentacao = AtualizarTipoSegmentacao(alteracaoRapida, pessoas);
                    _pessoaRepositoryWrite.Update(campoTipoSegmentacao);
                    break;
                   case OpcaoCampoAlteracaoRapida.Vendedor:
                    var campoVendedores = AtualizarVendedor(alteracaoRapida, pessoas);
                    _pessoaRepositoryWrite.Update(campoVendedores);
                    break;
                case OpcaoCampoAlteracaoRapida.TipoPessoa:
                    var campoAlteracaoRapidaCodigoDescricao = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaCodigoDescricao;
                    // Codigo is written straight into the operation indicator, with no mapping
                    // through ObterTipoCadastro.
                    _pessoaRepositoryWrite.AtualizarIndicadorOperacao(pessoas.Select(x => x.Id), campoAlteracaoRapidaCodigoDescricao.Codigo);
                    break;

                case OpcaoCampoAlteracaoRapida.Conta:
                    var campoAlteracaoRapidaReferencia = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia;
                    // Referencia is passed as is, while the filter cases convert it with ToString.
                    _pessoaRepositoryWrite.AtualizarConta(pessoas.Select(x => x.Id), campoAlteracaoRapidaReferencia.Referencia);
                    break;

                case OpcaoCampoAlteracaoRapida.EspecieFormaPagamentoEmissaoNfe:
                    var campoEspeciePagamentoNfe = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaCodigoDescricao;
                    _pessoaRepositoryWrite.AtualizarCodigoEspeciePagamento(pessoas.Select(x => x.Id), campoEspeciePagamentoNfe.Codigo);
                    break;

                default:
                    // SaldoCashback, TipoPessoaCadastro and Classificacao can be used to filter
                    // but have no update branch, so choosing them as CampoAlterar ends here.
                    throw new Exception($"Campo {alteracaoRapida.CampoAlterar.Campo.RetornarDescricao()} não implementado para alteração em {alteracaoRapida.Origem.RetornarDescricao()}!");
            }
        }

        /// <summary>
        /// For each person that has cashback entries, adds one ItemDebitoCashbackAlteracaoRapida
        /// whose value is the sum of those entries' Valor; for example, entries of 10 and 5 give
        /// one item of 15. People with no entries are left out of the result. The returned Pessoa
        /// objects are not changed here.
        /// </summary>
        private IEnumerable<Pessoa> ZerarCashbackCliente(IEnumerable<Pessoa> pessoas)
        {
            var listaPessoasZeradas = new List<Pessoa>();

            foreach (var pessoa in pessoas)
            {
                // Runs one repository query per person, so the cost grows with the number of
                // people selected.
                var debitosCashback = _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x => x.PessoaReferencia.Equals(pessoa.Id));

                if (debitosCashback.Any())
                {
                    // Sums every matching entry's Valor as stored, with no split by sign or kind.
                    var totalDebitosCashback = debitosCashback.Sum(x => x.Valor);

                    ItemDebitoCashbackAlteracaoRapida itemDebitoCashbackAlteracaoRapida = new ItemDebitoCashbackAlteracaoRapida(pessoa.Id, totalDebitosCashback);

                    // The item is added before the caller's Update on the people runs, so it is
                    // saved in a separate call to a different repository.
                    _itemDebitoCreditoCashbackRepositoryWrite.Add(itemDebitoCashbackAlteracaoRapida);

                    listaPessoasZeradas.Add(pessoa);
                }
            }

            return listaPessoasZeradas;
        }

        /// <summary>
        /// Loads every TipoSegmentacao once and assigns the one whose Id equals the Referencia of
        /// CampoAlterar to each person.
        /// </summary>
        private IEnumerable<Pessoa> AtualizarTipoSegmentacao(AlteracaoRapida alteracaoRapida, IEnumerable<Pessoa> pessoas)
        {
            var campoTipoSegmentacao = alteracaoRapida.CampoAlterar as CampoAlteracaoRapidaReferencia;

            // Loaded outside the lambda so the lookup is not repeated for each person; matching is
            // done in memory.
            var tiposSegmentacao = _tipoSegmentacaoRepositoryRead.Find(EntitySpecification<TipoSegmentacao>.All());

            // Each Pessoa is changed in place. ToListEmptyWhenNull forces the Select to run once,
            // so the changes happen before the caller passes the list to Update.
            return pessoas.Select(pessoa =>
           {
               // A person with no Segmentacao gets a new one first, so the type can be set on
               // every person.
               if (pessoa.Segmentacao.IsNull())
               {
                   pessoa.SetarSegmentacao(new Segmentacao());
               }

               // If no type's Id equals Referencia, FirstOrDefault returns null and that null is
               // what SetarTipoSegmentacao receives.
               pessoa.Segmentacao?.SetarTipoSegmentacao(tiposSegmentacao.FirstOrDefault(x => x.Id.Equals(campoTipoSegmentacao.Referencia)));

               return pessoa;

           }).ToListEmptyWhenNull();
        }
    }
}
