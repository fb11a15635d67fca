/*
 * Builds the lines of a Sintegra fiscal file for the company of the current user, from its fiscal
 * documents, voided numbers, ECF records, transport documents, export declarations, inventory and
 * product data. GerarSintegra loads the company record once and passes it, along with the request
 * parameters, to each private Obter method. Each method either runs a repository query for the
 * period or hands a builder a delegate that runs the query later. The results feed a chain of
 * ArquivoSintegraBuilder calls, and Build produces the text lines. The service holds no state
 * besides its injected read-only repositories, so calls do not depend on each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MoreLinq;
using MelriRa.Application.Main.Dto.AuxiliaresDto.ArquivosSintegraDto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    [DoNotVirtualize]
    public class SintegraService : ISintegraService
    {
        /// <summary>
        /// Read-only repositories and the inventory service, set once by the constructor and only
        /// read by the query methods below.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IInventarioService _inventarioService;
        private readonly IRepositoryEmpresaRead<Inutilizacao> _inutilizacaoRepositoryRead;
        private readonly IRepositoryEmpresaRead<MovimentacaoCtrc> _movimentacaoCtrcRepositoryRead;
        private readonly IRepositoryEmpresaRead<DeclaracaoExportacao> _declaracaoExportacaoRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IRepositoryEmpresaRead<ConhecimentoTransporteEletronico> _conhecimentoTransporteEletronicoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        /// <summary>
        /// Receives every dependency through injection and stores it unchanged; no query runs here.
        /// </summary>
        public SintegraService(IPessoaRepositoryRead pessoaRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IRepositoryEmpresaRead<Inutilizacao> inutilizacaoRepositoryRead,
            IRepositoryEmpresaRead<MovimentacaoCtrc> movimentacaoCtrcRepositoryRead, IRepositoryEmpresaRead<DeclaracaoExportacao> declaracaoExportacaoRepositoryRead, IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
            IInventarioService inventarioService,IRepositoryEmpresaRead<ConhecimentoTransporteEletronico> conhecimentoTransporteEletronicoRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _inutilizacaoRepositoryRead = inutilizacaoRepositoryRead;
            _movimentacaoCtrcRepositoryRead = movimentacaoCtrcRepositoryRead;
            _inventarioService = inventarioService;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _declaracaoExportacaoRepositoryRead = declaracaoExportacaoRepositoryRead;
            _conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        /// <summary>
        /// All Obter calls in the chain are evaluated as arguments, in order, before Build runs.
        /// The declaration, inventory and Registro 75 parts only receive delegates, so their
        /// queries run whenever their builders call them. ObjectId.Parse throws FormatException if
        /// IdEmpresa is not a valid ObjectId string.
        /// </summary>
        public IEnumerable<string> GerarSintegra(ParametrosArquivoSintegra parametros, IUsuarioIdentity usuarioIdentity)
        {
            // The company record is loaded once here and reused for the fiscal documents, the ECF
            // part and the builder header.
            var pessoa = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));

            return ArquivoSintegraBuilder.Init(pessoa, parametros.DataInicial, parametros.DataFinal, parametros.Finalidade, parametros.UFArquivo)
                .ComDocumentosFiscais(ObterDocumentosFiscaisSintegra(parametros, usuarioIdentity.IdEmpresa, pessoa))
                .ComInutilizacoes(ObterInutilizacoes(parametros.DataInicial, parametros.DataFinal, usuarioIdentity.IdEmpresa))
                .ComECF(ObterECFArquivoSintegra(parametros, pessoa))
                .ComMovimentacoesCtrc(ObterCtrcs(parametros.DataInicial, parametros.DataFinal, usuarioIdentity.IdEmpresa))
                .ComConhecimentosTransporteEletronico(ObterCtes(parametros.DataInicial, parametros.DataFinal, usuarioIdentity.IdEmpresa))
                .ComDeclaracoesExportacao(ObterDeclaracoesExportacao(parametros, usuarioIdentity.IdEmpresa))
                .ComInventario(ObterInventario(parametros, usuarioIdentity))
                .ComRegistro88Ean(parametros.GerarRegistro88Ean)
                .ComRegistro75(ObterDataUltimaPesquisaRegistro75())
                .Build();
        }

        /// <summary>
        /// Selects the fiscal documents for the period and wraps them in a document builder
        /// configured by the request flags.
        /// </summary>
        private ArquivoSintegraBuilderDocumentoFiscal ObterDocumentosFiscaisSintegra(ParametrosArquivoSintegra parametros, string idEmpresa, Pessoa pessoa)
        {
            // When no file UF is given, 0 is passed to the destination-UF filter in place of an
            // IBGE code.
            var ufEmitente = parametros.UFArquivo != null ? parametros.UFArquivo.CodigoIbge : 0;

            // Keeps company documents in the Concluido, Cancelado, Rejeitado or Denegado
            // situations. NotaFiscalCompra is matched by its entry/exit date–time and every other
            // type by its issue date, both within DataInicial to DataFinal.
            var documentos = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.And(MovimentacaoSpecification.PorUFDestinatario(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa), ufEmitente),
                MovimentacaoSpecification.And(MovimentacaoSpecification.Or(MovimentacaoSpecification.PorSituacao<Concluido>(),
                    MovimentacaoSpecification.Or(MovimentacaoSpecification.PorSituacao<Cancelado>(), MovimentacaoSpecification.Or(MovimentacaoSpecification.PorSituacao<Rejeitado>(), MovimentacaoSpecification.PorSituacao<Denegado>()))),
                    MovimentacaoSpecification.Or(
                        MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(MovimentacaoSpecification.PorDataHoraEntradaSaida(parametros.DataInicial, parametros.DataFinal)),
                        MovimentacaoSpecification.PorTipoDiferente<NotaFiscalCompra>(MovimentacaoSpecification.PorDataEmissao(parametros.DataInicial, parametros.DataFinal))))))
            .Where(x => x is DocumentoFiscal && ((DocumentoFiscal)x).Denegado || !(x.Situacao is Rejeitado));

            // The company record is viewed as an Emitente so its tax regime can be read for
            // Registro 61.
            var emitenteDocumentos = pessoa.To<Emitente>();

            // The second ComRegistro61 argument is true when the regime is any of the three
            // Simples Nacional variants checked here: SimplesNacional, SimplesNacionalMei or
            // SimplesNacionalMe.
            var sintegraDocumentosFiscais = ArquivoSintegraBuilderDocumentoFiscal.Init(documentos, parametros.ZerarValoresIcmsEntradas, parametros.EscriturarReducaoComoIsentoNaoTributado,
                parametros.EscriturarFcpNoRegistro54, parametros.EscriturarPisCofinsNoRegistro54)
                .ComRegistro51(parametros.GerarRegistro51).ComRegistro53(parametros.GerarRegistro53).ComRegistro61(parametros.GerarRegistro61, emitenteDocumentos.RegimeTributario.Is<SimplesNacional>() || emitenteDocumentos.RegimeTributario.Is<SimplesNacionalMei>() || emitenteDocumentos.RegimeTributario.Is<SimplesNacionalMe>(),
                    parametros.GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61);

            return sintegraDocumentosFiscais;
        }

        /// <summary>
        /// Returns the company's Efetivada voided-number records, excluding model 65, that have at
        /// least one Efetivada history entry whose DataHora lies in the inclusive period. The first
        /// predicate filters the Historicos list, and the others filter the parent records.
        /// </summary>
        private IEnumerable<Inutilizacao> ObterInutilizacoes(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            return _inutilizacaoRepositoryRead.GetByListAndFields<HistoricoInutilizacao>(x => x.Historicos, historico =>
                historico.Situacao == SituacaoInutilizacao.Efetivada && historico.DataHora >= dataInicial && historico.DataHora <= dataFinal,
                inutilizacao => inutilizacao.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa)), inutilizacao => inutilizacao.Situacao == SituacaoInutilizacao.Efetivada, inutilizacao => inutilizacao.Modelo != 65);
        }

        /// <summary>
        /// Collects PAF-ECF records and coupons only when the file covers the company's own UF.
        /// Otherwise the builder gets empty sequences.
        /// </summary>
        private ArquivoSintegraBuilderECF ObterECFArquivoSintegra(ParametrosArquivoSintegra parametros, Pessoa pessoa)
        {
            IEnumerable<CupomFiscal> cuponsFiscais = null;
            IEnumerable<RegistroPafEcf> registrosPafEcf = null;

            // A null UF or an IBGE code of 0 counts as no UF filter. When a UF is given, it is
            // compared by Sigla with the UF of the company's main national address.
            if (parametros.UFArquivo == null || parametros.UFArquivo.CodigoIbge == 0 ||
                parametros.UFArquivo.Sigla == pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)
            {
                // Fetches the company's R02 and R03 records whose movement date falls in the
                // period.
                registrosPafEcf = _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications.And(
                    RegistroPafEcfSpecifications.PorEmpresa(
                        RegistroPafEcfSpecifications.PorDataMovimento(parametros.DataInicial, parametros.DataFinal),
                        pessoa.Id), RegistroPafEcfSpecifications.Or(
                        RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(),
                        RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR03>())));

                // Only concluded CupomFiscal movements issued in the period are loaded. OfType
                // narrows them from Movimentacao.
                cuponsFiscais = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorSituacaoConcluido(
                        MovimentacaoSpecification.PorDataEmissao(MovimentacaoSpecification.PorTipo<CupomFiscal>(
                            EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(pessoa.Id)), parametros.DataInicial,
                            parametros.DataFinal)))
                    .OfType<CupomFiscal>();
            }

            // ToListEmptyWhenNull turns the null left when the UF check fails into an empty list.
            // Each record's Obter result is cast to IRegistro and split by OfType into the R02 and
            // R03 sequences. The flags then switch Registros 60D, 60I and 60R on or off.
            return ArquivoSintegraBuilderECF.Init(registrosPafEcf.ToListEmptyWhenNull().Select(x => (IRegistro)x.Obter()).OfType<IRegistroR02>(), registrosPafEcf.ToListEmptyWhenNull().Select(x => (IRegistro)x.Obter()).OfType<IRegistroR03>(),
                cuponsFiscais.ToListEmptyWhenNull()).ComRegistro60D(parametros.GerarRegistro60D).ComRegistro60I(parametros.GerarRegistro60I).ComRegistro60R(parametros.GerarRegistro60R);
        }

        /// <summary>
        /// Returns the company's active, non-cancelled CTRC entries whose DataUtilizacao falls
        /// between the two dates, both inclusive.
        /// </summary>
        private IEnumerable<MovimentacaoCtrc> ObterCtrcs(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            return _movimentacaoCtrcRepositoryRead.GetByFields(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa)), x => x.Ativo,
                x => !x.Cancelado, x => x.DataUtilizacao >= dataInicial && x.DataUtilizacao <= dataFinal);
        }

        /// <summary>
        /// Returns CT-es of the company issued in the period whose situation code is Concluido,
        /// Cancelado, Rejeitado or Denegado. The enum values are cast to int to match the stored
        /// situation.
        /// </summary>
        private IEnumerable<ConhecimentoTransporteEletronico> ObterCtes(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            return _conhecimentoTransporteEletronicoRepositoryRead.Find(ConhecimentoTransporteEletronicoSpecification.And(
                ConhecimentoTransporteEletronicoSpecification.PorDataEmissao(EntityBaseEmpresaSpecification<ConhecimentoTransporteEletronico>.PorEmpresa(ObjectId.Parse(idEmpresa)), dataInicial, dataFinal),
                ConhecimentoTransporteEletronicoSpecification.Or(ConhecimentoTransporteEletronicoSpecification.Or(ConhecimentoTransporteEletronicoSpecification.Or(ConhecimentoTransporteEletronicoSpecification.PorSituacao((int)SituacoesMovimentacao.Concluido), ConhecimentoTransporteEletronicoSpecification.PorSituacao((int)SituacoesMovimentacao.Cancelado)), ConhecimentoTransporteEletronicoSpecification.PorSituacao((int)SituacoesMovimentacao.Rejeitado)), ConhecimentoTransporteEletronicoSpecification.PorSituacao((int)SituacoesMovimentacao.Denegado))));
        }

        /// <summary>
        /// The query is wrapped in a lambda, so the declaration builder decides whether and when to
        /// run it. ComRegistro85e86 carries the flag for Registros 85 and 86.
        /// </summary>
        private ArquivoSintegraBuilderDeclaracoesExportacao ObterDeclaracoesExportacao(ParametrosArquivoSintegra parametros, string idEmpresa)
        {
            // Selects active declarations of the company by DataAverbacao within the inclusive
            // period.
            var sintegraDeclaracoesExportacao = ArquivoSintegraBuilderDeclaracoesExportacao.Init(() => _declaracaoExportacaoRepositoryRead.GetByFields(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa)), x => x.Ativo,
                x => x.DataAverbacao >= parametros.DataInicial && x.DataAverbacao <= parametros.DataFinal)).ComRegistro85e86(parametros.GerarRegistro85e86);

            return sintegraDeclaracoesExportacao;
        }

        /// <summary>
        /// Inventory parameters come from the Registro 74 fields: the inventory date DataRegistro74
        /// rather than the file period, whether to include zero or negative stock, and which value
        /// to record.
        /// </summary>
        private ArquivoSintegraBuilderInventario ObterInventario(ParametrosArquivoSintegra parametros, IUsuarioIdentity usuarioIdentity)
        {
            var parametrosInventario = ParametrosArquivoInventario.Criar().ComData(parametros.DataRegistro74)
                .ComGerarEstoqueZeradoOuNegativo(parametros.GerarProdutosEstoqueZeradoNegativoRegistro74).ComValorEscriturar(parametros.ValorEscriturarRegistro74);

            // GerarArquivoInventario runs only if the builder invokes the delegate. The company
            // reference is resolved with TryParseReferencia here, while other methods use
            // ObjectId.Parse.
            return ArquivoSintegraBuilderInventario.Init(() => _inventarioService.GerarArquivoInventario(parametrosInventario, HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa))).ComRegistro74(parametros.GerarRegistro74);
        }

        /// <summary>
        /// Passes ObterProdutosServicosRegistros75 as a method group, so the builder chooses which
        /// product references to look up.
        /// </summary>
        private ArquivoSintegraBuilderRegistro75 ObterDataUltimaPesquisaRegistro75()
        {
            return ArquivoSintegraBuilderRegistro75.Init(ObterProdutosServicosRegistros75);
        }

        /// <summary>
        /// Turns the string references the builder supplies into parsed references and loads the
        /// matching company products.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosRegistros75(IEnumerable<string> produtosServicosEmpresaReferencia)
        {
           var referenciasParsed = produtosServicosEmpresaReferencia.Select(HelperObjectId.TryParseReferencia).ToListEmptyWhenNull();

            // If there are no references, an empty sequence is returned without querying the
            // repository.
            if (referenciasParsed.Any())
            {
                return _produtoServicoEmpresaRepositoryRead.ObterProdutosServicosEmpresaSintegra(referenciasParsed);
            }

            return Enumerable.Empty<ProdutoServicoEmpresa>();
        }
    }
}
