/*
 * Builds block 0 of an EFD Contribuições file for one company. It creates the file and its 0001
 * record, fills the 0000 header, and has a Registro0002 helper emit textual (0450), observation
 * (0460), 0110, 0120-group and 0500 records. Products and services come from company or
 * concentrator repositories, depending on the company's contribution type, and each one yields a
 * 0200 record with 0190 units, 0205 change history and a 0206 fuel code. CriarRegistros0205 also
 * stores escrituração dates back onto product changes through the repository, so a run changes
 * stored data. At the end, the 0000 start date can be moved back to the earliest 0205 start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.DaoMongo.Core.Interface;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Models.Bloco0;
using MelriRa.Infrastructure.Crosscutting.ForaDoSistema.Interfaces.FabricasMetodoImp;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBloco0
    {
        /// <summary>
        /// Every record hangs off registro0001, so it has to exist before any section runs.
        /// Sections run in a fixed order, and the product loop must finish before the final 0000
        /// date adjustment reads the 0205 lists it filled.
        /// </summary>
        public void CriarArquivoContribuicaoBloco0(ParametrosArquivoEfdContribuicao parametros)
        {
            var empresa = parametros.Empresa;
            var tipoArquivo = parametros.TipoArquivo;
            var baseArquivo = parametros.BaseArquivo;

            #region Criar Arquivo

            // Arquivo
            var filepath = parametros.CaminhoPar + parametros.ArquivoSpedFiscal;
            // The path is joined by plain string concatenation, so CaminhoPar must already end
            // with a directory separator.
            var arquivo = baseArquivo.CriarArquivo(filepath, true, false);

            // Bloco 0
            var registro0001 = arquivo.CriarRegistro0001();

            #endregion

            #region Registro 0 Primeiro Origem

            // Registro 0000
            var registro0000 = registro0001.CriarRegistro0000();
            // The same tipoArquivo value fills both COD_VER and IND_PERFIL below.
            registro0000.COD_VER = tipoArquivo;
            registro0000.NOME = empresa.RazaoSocial;
            registro0000.CNPJ = empresa.Cnpj;
            registro0000.COD_MUN = empresa.CodigoCidadeIbge.ToString();
            registro0000.IND_PERFIL = tipoArquivo;
            // The activity indicator is written as the fixed value "0" for every company.
            registro0000.IND_ATIV = "0";

            #endregion

            #region Registro 0 Zero mas todos se iniciam pelo Registro 0002

            // 0110
            var registro0002 = new ArquivoEfdContribuicaoBloco0Registro0002();
            registro0002.CriarRegistro0110Z(arquivo, registro0001);


            // Set inside the product loop once any 0205 pass has run, and read at the end to
            // decide whether the 0000 period dates get recalculated.
            var foiModificadoDatas = false;

            // Shared across the sections below; each section assigns its own list before using it.
            IEnumerable<Type> tipos = null;
            List<string> codigos = null;

            #region 0450

            // 0450
            codigos =
                registro0002.CriarListaString("TI", "TL", "WA", "WF", "WL", "WM", "WH");

            // Selects textual information for this company limited to the seven codes built above.
            var filtroInformacoesTextuaisAgg = new FiltroInformacoesTextuais();
            filtroInformacoesTextuaisAgg.Codigos = codigos;
            filtroInformacoesTextuaisAgg.EmpresaId = empresa.Id;

            var informacoesTextuais = _informacaoTextualRepository.GetByFilter(filtroInformacoesTextuaisAgg);

            var tiposRegistros0450 = new List<Type>
            {
                typeof(InformacaoTextual),

                typeof(InformacaoTributadaIss),
                typeof(DadosTributariosOuAtualizacaoArquivosEfdIss),
                typeof(LancamentoTributarioPorNotaEmissaoPropria),
                typeof(LancamentoTributarioPorNotaTomada),
                typeof(CreditoPisCofinsRelacionadaVendaIssRetido),
                typeof(LancamentoTributarioPorDocumentoFiscal),

                typeof(TipoClasse)
            };

            // Each item runs its template check before the list is handed to the 0450 builder
            // together with the accepted types.
            informacoesTextuais.ToList().ForEach(it => it.VerificarSeExistirTemplateAnaliseContribuicao());
            registro0002.CriarRegistros0450Informacoes(arquivo, registro0001, informacoesTextuais, tiposRegistros0450);

            #endregion

            #region 0460

            // 0460
            codigos = registro0002.CriarListaString("GO");

            // Same pattern as 0450, but only for the single "GO" code and the InformacaoObservacao
            // type.
            var filtroInformacoesObservacao = new FiltroInformacoesObservacao();
            filtroInformacoesObservacao.Codigos = codigos;
            filtroInformacoesObservacao.EmpresaId = empresa.Id;

            var informacoesObservacao =
                _informacaoObservacaoRepository.GetByFilter(filtroInformacoesObservacao);

            tipos = registro0002.CriarListaType(typeof(InformacaoObservacao));

            registro0002.CriarRegistros0460Observacoes(arquivo, registro0001, informacoesObservacao, tipos);

            #endregion

            #region 0110

            // 0110
            tipos = registro0002.CriarListaType(typeof(ImpostoIss), typeof(ImpostosRetidosFonte),
                                                    typeof(ImpostosCreditos), typeof(ImpostosRelacaoLancamento));

            // The 0110 record receives the company and file type plus the four tax-related types
            // listed above.
            registro0002.CriarRegistro0110(arquivo, registro0001, empresa, tipoArquivo, tipos);

            #endregion

            #region 0120

            // 0120
            var dataReferenciaIscrito = empresa.DataReferenciaSped;

            // The 0300, 0400 and 0500 tables and the 0120 record are emitted only when the company
            // has a SPED reference date, and 0120 is created after the three tables.
            if (dataReferenciaIscrito != null)
            {
                var filtroProprietarios = new FiltroProprietarios();
                filtroProprietarios.EmpresaId = empresa.Id;

                var proprietarios = _proprietarioRepository.GetByFilter(filtroProprietarios);

                // 0300
                tipos = registro0002.CriarListaType(typeof(ClassificacaoInvContabil), typeof(ClassifConjRanking),
                                                        typeof(GenTributacoesMerc), typeof(TributContEnergEletrica));
                registro0002.CriarRegistros0300Tabelas(arquivo, registro0001, tipos);

                // 0400
                tipos = registro0002.CriarListaType(typeof(AtualizacoesContabeisRem));
                registro0002.CriarRegistros0400Tabelas(arquivo, registro0001, tipos);

                // 0500
                tipos = registro0002.CriarListaType(typeof(AtualizacoesContabeisRem));
                registro0002.CriarRegistros0500Tabelas(arquivo, registro0001, tipos);

                registro0002.CriarRegistro0120(arquivo, registro0001, dataReferenciaIscrito, empresa, tipoArquivo);
            }

            #endregion

            #region 0200

            // 0200
            var produtosServicosEmpresa = new List<IProdutoServicoEmpresa>();

            // Pis or PisCofins companies start with the active products chosen by the PIS spec
            // built from the parameters.
            if (empresa.TipoSpedContribuicao.Equals(ETipoSpedContribuicao.Pis) ||
                empresa.TipoSpedContribuicao.Equals(ETipoSpedContribuicao.PisCofins))
            {
                // Somente ativos
                var specSelecaoProdutosServicosEmpresa = new SpecSelecaoProsutosServicosEmpresaAtivosLancamentoSpedPis(parametros);
                var filtroProdutosServicos = new FiltroProdutosServicos();
                filtroProdutosServicos.Adicionar(specSelecaoProdutosServicosEmpresa);
                filtroProdutosServicos.EmpresaId = empresa.Id;

                produtosServicosEmpresa = _produtoServicoEmpresaReadRepository.GetByFilter(filtroProdutosServicos)
                                                                                .Select(it => (IProdutoServicoEmpresa) it)
                                                                                .ToList();
            }

            // Cofins or PisCofins companies read either concentrator products, when integrated, or
            // the list selected by the inactive-products spec.
            if (empresa.TipoSpedContribuicao.Equals(ETipoSpedContribuicao.Cofins) ||
                empresa.TipoSpedContribuicao.Equals(ETipoSpedContribuicao.PisCofins))
            {
                var produtosServicosConcentrador = new List<IProdutoServicoConcentrador>();

                if (empresa.TenhoIntegracaoComConcentrador)
                {
                    var specSelecaoProdutosServicosConcentrador = new SpecSelecaoProdutosServicosConcentrador(empresa);
                    var filtroProdutosServicosConcentrador = new FiltroProdutosServicosConcentrador();
                    filtroProdutosServicosConcentrador.Adicionar(specSelecaoProdutosServicosConcentrador);
                    filtroProdutosServicosConcentrador.DocumentoCnpjEmissor = empresa.Cnpj;

                    // Concentrator products are matched by the company's CNPJ as issuer and sorted
                    // by product code, so their 0200 records come out in code order.
                    produtosServicosConcentrador =
                        _produtoServicoConcentradorRepository.GetByFilter(filtroProdutosServicosConcentrador)
                                                                .Select(it => (IProdutoServicoConcentrador)it)
                                                                .OrderBy(it => it.ProdutoServico.Codigo) 
                                                                .ToList();
                }
                else
                {
                    var specSelProdServEmpresa = new SpecSelecaoProdutosServicosInativos();

                    var filtroProdutosServicos = new FiltroProdutosServicos();
                    filtroProdutosServicos.EmpresaId = empresa.Id;
                    filtroProdutosServicos.Adicionar(specSelProdServEmpresa);

                    // For a PisCofins company without concentrator integration, this assignment
                    // replaces the list built in the PIS branch instead of adding to it.
                    produtosServicosEmpresa =
                        _produtoServicoEmpresaReadRepository.GetByFilter(filtroProdutosServicos)
                                                            .Select(it => (IProdutoServicoEmpresa)it)
                                                            .ToList();
                }

                // Concentrator items are appended after the company items, so their 0200 records
                // follow the company's own.
                if (produtosServicosConcentrador.AnySafe())
                    produtosServicosEmpresa.AddRange(produtosServicosConcentrador);
            }

            // Materialized once because Contains is called for every product in the loop.
            var registros0200TipoItemPermitido =
                empresa.SelecionarRegistrosTiposItensPermitidoContribuicao(parametros)
                        .ToList();

            // Ensures only the first Rpa product's 0200 key is registered as a Bloco0 parent key.
            var adicionouChaveRpa = false;

            foreach (var produtoServicoEmpresa in produtosServicosEmpresa)
            {
                #region Registro 0200

                // The 0200 record is created before the Outros and item-type checks, so a skipped
                // product still gets its 0200 but no 0190, 0205 or 0206 records.
                var registro0200 = registro0002.CriarRegistro0200(arquivo, registro0001, empresa, produtoServicoEmpresa,
                                                                        tipoArquivo);

                if (produtoServicoEmpresa.ProdutoServico.Outros)
                    continue;

                var registro0200TipoItem = registro0200.TipoItem;

                if (!registros0200TipoItemPermitido.Contains(registro0200TipoItem))
                    continue;

                #endregion

                #region Registro 0190

                // Unidade de Medida
                if (produtoServicoEmpresa is ProdutoServicoEmpresa)
                {
                    // The history window counts back from the current clock, not from the file
                    // period: a run today covers movements from 300 days ago onward.
                    var histMovimentacoesAgg = DateTime.Now.AddDays(-300);

                    var filtroProdutosServicosMovimentacao = new FiltroProductosServicosMovimentacaoHistorico();
                    filtroProdutosServicosMovimentacao.DataMovimentacaoInicio = histMovimentacoesAgg;
                    filtroProdutosServicosMovimentacao.EmpresaId = empresa.Id;
                    filtroProdutosServicosMovimentacao.ProdutoServicoEmpresaId = produtoServicoEmpresa.Id;

                    var produtosServicosMovimentacaoHistorico =
                        _produtoServicoMovimentacaoHistoricoRepository.GetByFilter(filtroProdutosServicosMovimentacao);

                    var unidadesMedidaUtilizadas =
                        produtosServicosMovimentacaoHistorico.SelectMany(it => it.UnidadeMedidaHistoricos)
                                                                .ToList();

                    // Units from movement history are merged with the product's own unit history,
                    // and Distinct drops repeats using the unit type's equality.
                    unidadesMedidaUtilizadas = unidadesMedidaUtilizadas.Concat(produtoServicoEmpresa.UnidadeMedidaHistoricos)
                                                                                .Distinct()
                                                                                .ToList();

                    foreach (var unidadeMedida in unidadesMedidaUtilizadas)
                    {
                        // Units are deduplicated across all products by Sigla against the 0190
                        // records already in registro0001, so each unit code appears once in the
                        // file.
                        var registro0190JaCriado =
                            registro0001.Registro0190List.AnyCheckDetalhes(it => it.UNID == unidadeMedida.Sigla);

                        if (registro0190JaCriado)
                            continue;

                        registro0002.CriarRegistro0190(arquivo, registro0001, unidadeMedida);
                    }
                }

                #endregion

                #region Registro 0205

                // When neither period date is set, the rest of the loop is skipped: no 0205 or
                // 0206 records and no Rpa key for this product.
                if (parametros.DataInicial.NotAssigned() && parametros.DataFinal.NotAssigned())
                    continue;

                CriarRegistros0205(parametros, produtoServicoEmpresa, registro0200);

                // Records that at least one product went through the 0205 pass, which enables the
                // 0000 date recalculation below.
                foiModificadoDatas = true;

                #endregion

                #region Registro 0206

                // A 0206 is added only when the product may handle fuel and is a petroleum
                // derivative; its ANP product type code becomes COD_COMB.
                if (produtoServicoEmpresa.PodeTratarCombustivel() &&
                    produtoServicoEmpresa.ProdutoServico is DerivadoPetroleo derivadoPetroleo)
                {
                    registro0200.CriarRegistro0206();

                    registro0200.Registro0206.COD_COMB = derivadoPetroleo.TipoProdutoAnp.Codigo.ToStringOrEmpty();
                }

                #endregion

                if (!adicionouChaveRpa)
                {
                    if (produtoServicoEmpresa.ProdutoServico.Rpa)
                    {
                        // The Bloco0 entry of ChavesRegistrosPai collects parent keys, and this
                        // adds the first Rpa product's 0200 key to it.
                        var registroPai = arquivo.ChavesRegistrosPai[RegistrosPai.Bloco0];

                        registroPai.Add(registro0200.Chave);
                        adicionouChaveRpa = true;
                    }
                }
            }

            #endregion

            #region Outros

            // The chart-of-accounts 0500 records get an empty 0205 list rather than the 0205
            // records built in the loop.
            registro0002.CriarRegistros0500PlanoContas(
                arquivo,
                registro0001,
                empresa,
                listaRegistros0205: new List<Registro0205>());


            // With a start date, cost-centre accounts are filtered by a spec that takes
            // DataInicial as its last date; without one, no spec is passed. Both calls begin
            // numbering at 40.
            if (parametros.DataInicial != default(DateTime))
            {
                registro0002.CriarRegistros0500ContasCentroCusto(     
                    arquivo,
                    registro0001,
                    empresa,
                    new SpecRegistros0500CodigoNaturezaContaGrupoDfcAusente(empresa, ultimaData: parametros.DataInicial),
                    codigoInicial: 40);
            }
            else
            {
                registro0002.CriarRegistros0500ContasCentroCusto(
                    arquivo,
                    registro0001,
                    empresa,
                    codigoInicial: 40);
            }

            if (foiModificadoDatas)
            {
                // Collects every non-default 0205 start date across all 0200 records. The query is
                // deferred, so Any and Min each enumerate it.
                var dates =
                    from r in registro0001.Registro0200List
                    from t in r.Registro0205List
                    where t.DT_INI != default(DateTime)
                    select t.DT_INI;

                if (dates.Any())
                {
                    // The earliest start becomes DT_INI, while DT_FIN always takes the parameters'
                    // end date. For example, if two 0205s start on different days, the earlier day
                    // wins.
                    var min = dates.Min();

                    registro0000.DT_INI = min;
                    registro0000.DT_FIN = parametros.DataFinal;
                }
            }

            #endregion

            #endregion
        }

        /// <summary>
        /// Emits 0205 change records for one product and marks the product's changes with the
        /// period start as their escrituração date, persisting them when any date changed.
        /// </summary>
        private void CriarRegistros0205(ParametrosArquivoEfdContribuicao parametros,
                                        IProdutoServicoEmpresa produtoServicoEmpresa,
                                        IRegistro0200 registro0200)
        {
            produtoServicoEmpresa.ToDo<IProdutoServicoEmpresa>(p =>
            {
                var alteracoes =
                    ((ProdutoServico)p.ProdutoServico).Alteracoes.ToListEmptyWhenNull();

                // A change qualifies when it ends before DataFinal's day and was never
                // escriturated (null or MinValue) or was escriturated on or after DataInicial. A
                // change ending on DataFinal's own day is excluded.
                var alteracoesPeriodo =
                    alteracoes.Where(it => it.DataFim.Date < parametros.DataFinal.Date &&
                                           (it.DataEscrituracaoEfdContribuicoes.IsNull() ||
                                            it.DataEscrituracaoEfdContribuicoes == DateTime.MinValue ||
                                            it.DataEscrituracaoEfdContribuicoes >= parametros.DataInicial));

                // Only qualifying changes whose date differs from DataInicial are updated. ToList
                // fixes this set before the dates are changed in the loop below.
                var alteracoesAtualizar =
                    alteracoesPeriodo.Where(it => it.DataEscrituracaoEfdContribuicoes != parametros.DataInicial)
                                     .ToList();

                foreach (var alteracao in alteracoesAtualizar)
                {
                    alteracao.SetarDataEscrituracaoEfdContribuicoes(parametros.DataInicial);
                }

                // The whole Alteracoes collection is written back in a single update, and only
                // when at least one date changed.
                if (alteracoesAtualizar.Any())
                {
                    _produtoServicoRepository
                        .AtualizarCampo(produtoServicoEmpresa.ProdutoServico.Id,
                            it => it.Alteracoes, alteracoes.AsEnumerable());
                }

                // alteracoesPeriodo is a deferred query, so it is evaluated here after the loop
                // above has set the new dates.
                foreach (var alteracao in alteracoesPeriodo)
                {
                    // Creates one 0205 per qualifying change; the code or description is filled
                    // only when the change is of the matching kind.
                    var registro0205 = registro0200.CriarRegistro0205();

                    alteracao.ToDo<ProdutoServicoAlteracaoCadastroCodigo>(it => registro0205.COD_ANT_ITEM = it.Codigo);

                    alteracao.ToDo<ProdutoServicoAlteracaoCadastroDescricao>(it => registro0205.DESCR_ANT_ITEM = it.Descricao);

                    registro0205.DT_INI = alteracao.DataInicio;
                    registro0205.DT_FIM = alteracao.DataFim;

                    // Adding the 0205 to the 0200 lets the final 0000 date calculation read its
                    // DT_INI.
                    registro0200.AdicionarRegistro0205(registro0205);
                }
            });
        }
    }
}
