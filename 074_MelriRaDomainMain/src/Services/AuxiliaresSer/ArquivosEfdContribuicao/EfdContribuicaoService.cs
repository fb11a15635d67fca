/*
 * Gathers everything an EFD-Contribuições file is built from for one date range and hands it to
 * ArquivoEfdContribuicaoBuilder, returning the strings from its final SalvarAquivo call. The
 * public GerarEfdContribuicao runs the private Obter queries one after another. Each query wraps a
 * single repository call with specifications or field predicates, and the service holds no state
 * beyond the injected repositories. Products are looked up from the filtered movements' items, and
 * state taxation from those products, so those three steps depend on each other and must stay in
 * that order. The other queries are independent and depend only on the dates.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PlanoContasContabeis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    /// <summary>
    /// Every repository here is read-only except the product write repository, which this class
    /// never calls and only passes on to the builder.
    /// </summary>
    [DoNotVirtualize]
    public class EfdContribuicaoService : IEfdContribuicaoService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryEmpresaRead<Inutilizacao> _inutilizacaoRepositoryRead;
        private readonly IRepositoryEmpresaRead<MovimentacaoCtrc> _movimentacaoCtrcRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IRepositoryRead<PlanoContaContabil> _planosContaContabilRepositoryRead;
        private readonly IRepositoryRead<ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryRead;
        private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositoryWrite;

        /// <summary>
        /// Stores each injected dependency as given, with no other work, so building the service
        /// runs no queries.
        /// </summary>
        public EfdContribuicaoService(IPessoaRepositoryRead pessoaRepositoryRead,
                                     IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                     IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead,
                                     IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                     IRepositoryEmpresaRead<Inutilizacao> inutilizacaoRepositoryRead,
                                     IRepositoryEmpresaRead<MovimentacaoCtrc> movimentacaoCtrcRepositoryRead,
                                     IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
                                     IRepositoryRead<PlanoContaContabil> planosContaContabilRepositoryRead,
                                     IRepositoryRead<ConhecimentoTransporteEletronico> conhecimentoTransporteEletronicoRepositoryRead, 
                                     IProdutoServicoRepositoryWrite produtoServicoRepositoryWrite)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _inutilizacaoRepositoryRead = inutilizacaoRepositoryRead;
            _movimentacaoCtrcRepositoryRead = movimentacaoCtrcRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _planosContaContabilRepositoryRead = planosContaContabilRepositoryRead;
            _conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
            _produtoServicoRepositoryWrite = produtoServicoRepositoryWrite;
        }

        /// <summary>
        /// The two dates in parametros are the only filter inputs. inventarioService and
        /// usuarioIdentity are not used here and go straight to the builder's Init.
        /// </summary>
        public IEnumerable<string> GerarEfdContribuicao(ParametrosArquivoEfdContribuicao parametros, IInventarioService inventarioService, IUsuarioIdentity usuarioIdentity)
        {
            var contabilistas = ObterCondatibilistasAsync();

            // A movement is kept only if every item that is an IItemDocumentoAuxiliar has an
            // operação fiscal with GeraCreditoPisCofins set. Items of other types are not checked,
            // and a movement with no such items passes because All is true on an empty sequence.
            // For example, two auxiliary items, one true and one false, drop the movement. Where
            // is deferred, so this check runs again each time movimentacoes is enumerated.
            var movimentacoes = ObterMovimentacoes(parametros.DataInicial, parametros.DataFinal)
                                    .Where(x => x.Itens.OfType<IItemDocumentoAuxiliar>().All(i=> i.OperacaoFiscal.GeraCreditoPisCofins));

            // Built from the already filtered movements, so only products appearing in movements
            // that passed the PIS/COFINS check are loaded.
            var produtosServicosEmpresa = ObterProdutosServicosEmpresa(movimentacoes);

            // Depends on the product list above; reordering these calls would break the lookup
            // chain.
            var tributacoes = ObterTributacoesEstaduais(produtosServicosEmpresa);

            var inutilizacoes = ObterInutilizacoes(parametros.DataInicial, parametros.DataFinal);

            var movimentacoesCtrc = ObterMovimentacoesCtrc(parametros.DataInicial, parametros.DataFinal);

            var conhecimentosTransporte = ObterConhecimentosTransporteEletronico(parametros.DataInicial, parametros.DataFinal);

            var registrosR = ObterRegistrosR(parametros.DataInicial, parametros.DataFinal);

            var planosContaContabeis = ObterPlanosContabeis();

            // Most collections are turned into lists with ToListEmptyWhenNull before they are
            // handed over, while contabilistas, registrosR and planosContaContabeis go as
            // returned. ObterEmpresas runs inline here. GerarArquivo must come before
            // SalvarAquivo, whose result is what this method returns.
            return ArquivoEfdContribuicaoBuilder.Init(parametros, inventarioService, usuarioIdentity)
                                                  .ComContabilistas(contabilistas)
                                                  .ComEmpresas(ObterEmpresas())
                                                  .ComMovimentacoes(movimentacoes.ToListEmptyWhenNull())
                                                  .ComProdutosServicosEmpresa(produtosServicosEmpresa.ToListEmptyWhenNull())
                                                  .ComTributacoesEstaduais(tributacoes.ToListEmptyWhenNull())
                                                  .ComInutilizacoes(inutilizacoes.ToListEmptyWhenNull())
                                                  .ComMovimentacoesCtrc(movimentacoesCtrc.ToListEmptyWhenNull())
                                                  .ComConhecimentosTransporteEletronico(conhecimentosTransporte.ToListEmptyWhenNull())
                                                  .ComRegistrosR(registrosR)
                                                  .ComPlanosContaContabeis(planosContaContabeis)
                                                  .ComProdutoServicoRepositorioWrite(_produtoServicoRepositoryWrite)
                                                  .GerarArquivo()
                                                  .SalvarAquivo();
        }

        /// <summary>
        /// Returns people that the specification marks as active accountants. The query is
        /// synchronous despite the method name.
        /// </summary>
        private IEnumerable<Pessoa> ObterCondatibilistasAsync()
        {
           return _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorContabilista());
        }

        public IEnumerable<Pessoa> ObterEmpresas()
        {
            // Nests the emitter specification inside the active one, so only active issuing
            // companies are returned.
            return _pessoaRepositoryRead.Find(PessoaSpecifications.PorAtivo(PessoaSpecifications.PorEmitente()));
        }

        private IEnumerable<Movimentacao> ObterMovimentacoes(System.DateTime dataInicial, System.DateTime dataFinal)
        {
            // A movement needs a Concluido, Cancelado or Denegado situation AND a date in range.
            // NotaFiscalCompra is matched by entry/exit date-time and every other type by issue
            // date. For example, a purchase invoice issued before dataInicial but entered inside
            // the range is included. A sale issued after dataFinal is excluded.
            return _movimentacaoRepositoryRead.FindSemXmlHistoricos(MovimentacaoSpecification.And(
                                                                     MovimentacaoSpecification.Or(MovimentacaoSpecification.PorSituacao<Concluido>(),
                                                                            MovimentacaoSpecification.Or(MovimentacaoSpecification.PorSituacao<Cancelado>(),
                                                                                                         MovimentacaoSpecification.PorSituacao<Denegado>())),
                                                                     MovimentacaoSpecification.Or(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, dataFinal)),
                                                                                                  MovimentacaoSpecification.PorTipoDiferente<NotaFiscalCompra>(MovimentacaoSpecification.PorDataEmissao(dataInicial, dataFinal)))));
        }

        private IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosEmpresa(IEnumerable<Movimentacao> movimentacoes)
        {
            // Collects the product references of every item across all movements, deduplicated, so
            // a product used in several movements is fetched once. This enumerates the deferred
            // movement filter.
            var idsProdutosServicoEmpresaMovimentacao = movimentacoes.SelectMany(m => m.Itens).Select(i => i.ProdutoServicoEmpresaReferencia).Distinct();
            
            // Loads the ProdutoServicoEmpresa entities whose Id is in the collected reference
            // list.
            var produtosServicosEmpresaTask = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, idsProdutosServicoEmpresaMovimentacao);

            return produtosServicosEmpresaTask;
        }

        private IEnumerable<TributacaoEstadual> ObterTributacoesEstaduais(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Only the ProdutoEmpresa subtype carries a state taxation reference, so service
            // entries add no ids. Duplicates are removed before the lookup.
            var idsTributacaoEstaduais = produtosServicosEmpresa.OfType<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa>() 
                                                                .Select(x => x.TributacaoEstadualReferencia).Distinct();

            // Fetches the TributacaoEstadual records whose Id matches one of those references.
            var tributacoesTask = _tributacaoEstadualRepositoryRead.GetIn(x => x.Id, idsTributacaoEstaduais);

            return tributacoesTask;
        }

        // Aqui, como é um agregado compartilhado as Inutilizações são Pesquisadas por Empresa
        private IEnumerable<Inutilizacao> ObterInutilizacoes(System.DateTime dataInicial, System.DateTime dataFinal)
        {
            // Passes a history predicate (Efetivada entries whose DataHora falls within the range,
            // both ends inclusive) and an entity predicate (current Situacao Efetivada). Because
            // the comparison uses the full DateTime, a dataFinal at midnight excludes entries
            // later that same day.
            return _inutilizacaoRepositoryRead.GetByListAndFields(
                                                            x => x.Historicos,
                                                            historico => historico.Situacao == SituacaoInutilizacao.Efetivada && historico.DataHora >= dataInicial && historico.DataHora <= dataFinal,
                                                            inutilizacao => inutilizacao.Situacao == SituacaoInutilizacao.Efetivada);
        }

        // Aqui, como é um agregado compartilhado as Movimentacoes são Pesquisadas por Empresa
        private IEnumerable<MovimentacaoCtrc> ObterMovimentacoesCtrc(System.DateTime dataInicial, System.DateTime dataFinal)
        {
            // Keeps CTRC movements that are active, not cancelled, and have a DataUtilizacao
            // inside the inclusive range. The same time-of-day boundary applies to dataFinal.
            return _movimentacaoCtrcRepositoryRead.GetByFields(x => x.Ativo,
                                                                x => !x.Cancelado,
                                                                x => x.DataUtilizacao >= dataInicial && x.DataUtilizacao <= dataFinal);
        }

        private IEnumerable<ConhecimentoTransporteEletronico> ObterConhecimentosTransporteEletronico(System.DateTime dataInicial, System.DateTime dataFinal)
        {
            // Combines issue date in range with the Emitido situation, which is cast to int
            // because the situation specification takes a numeric code.
            return _conhecimentoTransporteEletronicoRepositoryRead.Find(
                                                                ConhecimentoTransporteEletronicoSpecification.And(
                                                                        ConhecimentoTransporteEletronicoSpecification.PorDataEmissao(dataInicial, dataFinal),
                                                                        ConhecimentoTransporteEletronicoSpecification.PorSituacao((int)ConhecimentoTransporteEletronicoSituacao.Emitido)));

        }

        private IEnumerable<RegistroPafEcf> ObterRegistrosR(System.DateTime dataInicial, System.DateTime dataFinal)
        {
            // Selects only R02-type PAF-ECF records whose movement date is in range, typed as the
            // base RegistroPafEcf for the builder.
            return _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(
                                                                                        RegistroPafEcfSpecifications.PorDataMovimento(dataInicial, dataFinal)));
        }

        private IEnumerable<PlanoContaContabil> ObterPlanosContabeis()
        {
            // Takes every active chart-of-accounts entry, with no date filter, so the result does
            // not depend on the period requested.
            return _planosContaContabilRepositoryRead.Find(EntitySpecification<PlanoContaContabil>.Ativo());
        }
    }
}
