using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.OrdensServico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.NotasTomadas;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml;
using MoreLinq;
using System.Text;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Holds the injected repositories plus mutable fields that describe the operation in progress.
    /// Efetivar, ObterImpresso and AtualizarArquivosDoComponente set _nfse back to null in finally
    /// blocks, so the next operation starts from a fresh Configurar.
    /// </summary>
    public class NotaFiscalServicoEletronicaV2AppService : BaseAppService, INotaFiscalServicoEletronicaV2AppService
    {
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IGestaoContratoRepositoryRead _gestaoContratoRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;

        /// <summary>
        /// Component instance created by CriarDependenciasComponente on every Configurar call;
        /// every member that calls it depends on Configurar having run first in the same operation.
        /// </summary>
        private NFSeX.spdNFSeX _nfse;
        private string _login;
        private string _senha;
        private string _numeroAEDFe;
        private string _codigoUsuario;
        private string _codigoContribuinte;
        private string _razaoSocialPrestador;
        /// <summary>
        /// Per-CPF/CNPJ folder under the executable; it receives the TX2 copy named by lote
        /// sequence, the component's logs and error logs, and the PDFs built by ObterImpresso.
        /// </summary>
        private string _pastaNFSeLog;
        /// <summary>
        /// Working folder of the component; Configurar throws when it does not exist, before any
        /// component property is set.
        /// </summary>
        private string _pastaNFSe;
        /// <summary>
        /// Built per CPF/CNPJ in Configurar; resolves the authorized and cancelled year/month
        /// folders used for saving, moving and reading the XML, RPS and TX2 files.
        /// </summary>
        private GeradorArquivos _geradorArquivos;
        /// <summary>
        /// Client credentials sent as extra parameters only by standards that fall into the default
        /// branch of Configurar's parameter switch.
        /// </summary>
        private const string client_id = "CLIENT_ID_PLACEHOLDER";
        private const string client_secret = "CLIENT_SECRET_PLACEHOLDER";
        /// <summary>
        /// Incremented by ExecutarProcedimentoFalhaCatastrofica; Efetivar compares it with 10
        /// before re-entering itself after a catastrophic-failure or namespace-prefix error.
        /// </summary>
        private int _tentativas;
        private string _chavePrivadaNfseIssWeb;
        private string _usuarioNfseIssWeb;
        private string _senhaNfseIssWeb;
        /// <summary>
        /// Set by Configurar when a certificate thumbprint is configured: true once the certificate
        /// loads, false if loading throws; Efetivar uses it to add a certificate hint to error
        /// messages.
        /// </summary>
        private bool _possuiCertificado;
        private string _inscricaoSequencialNfseSiappa;
        private string _chaveAcesso;
        private string _senhaNfseSiappa;
        /// <summary>
        /// Municipal standard read in Configurar (DSF when the server has no NFS-e parameters);
        /// almost every switch in the class branches on it.
        /// </summary>
        private PadraoNfse _padraoNfse;
        /// <summary>
        /// Created once in the constructor and reused: Enviar clears it, TratarRetornoEnvio appends
        /// the parsed return, and Efetivar and the cancellation paths read its first element after
        /// a query.
        /// </summary>
        private readonly List<RetornoConsultaLote> _retornosConsultaLote;
        /// <summary>
        /// TX2 text built by Efetivar; Enviar writes it to the log folder and sends it, and
        /// TratarRetornoEnvio stores it in the return so it can be saved beside the XML.
        /// </summary>
        private string _arquivo;
        private bool _ambienteHomologacao;
        private string _nomeUsuario;
        /// <summary>
        /// Captures the component's send log the first time an in-processing status is seen, so the
        /// saved return refers to the original send rather than to a later query's log.
        /// </summary>
        private string _ultimoLogEnvio;

        /// <summary>
        /// Directory of the running executable; the log, working and image folders are all built
        /// from it.
        /// </summary>
        private string PastaExecutavel => Path.GetDirectoryName(Process.GetCurrentProcess()?.MainModule?.FileName);
        /// <summary>
        /// Folder where Configurar writes the emitter logo before pointing the component at it.
        /// </summary>
        private string PastaImagens => Path.Combine(PastaExecutavel, "Imagens");

        public NotaFiscalServicoEletronicaV2AppService(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
                                                       IPessoaRepositoryRead pessoaRepositoryRead,
                                                       IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                                       ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
                                                       IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
                                                       IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                                       ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
                                                       IContaRepositoryRead contaRepositoryRead,
                                                       IGestaoContratoRepositoryRead gestaoContratoRepositoryRead)
        {
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _gestaoContratoRepositoryRead = gestaoContratoRepositoryRead;
            // The returns list is created only here; later operations reuse it after Enviar clears
            // it.
            _retornosConsultaLote = new List<RetornoConsultaLote>();
        }

        #region Metodos V1

        /// <summary>
        /// Configures the component for the company and asks it to refresh its working files, the
        /// same call the send, cancel and print paths make when the component reports outdated
        /// files.
        /// </summary>
        public void AtualizarArquivosDoComponente(string idEmpresa)
        {
            // Configurar creates the component, so the refresh below must come after it.
            Configurar(idEmpresa);

            try
            {
                _nfse.AtualizarArquivos();
            }
            finally
            {
                _nfse = null;
                // Forcing a collection right after dropping the reference lets the runtime
                // finalize the COM wrapper now rather than at an arbitrary later collection.
                GC.Collect();
            }
        }

        /// <summary>
        /// Gerar notas fiscais de serviço através de ordens de serviço(Modelo B)
        /// </summary>
        /// <param name="davOsReferencia">Referência da ordem de serviço</param>
        /// <returns>Notas geradas e mensagens do envio a sefaz</returns>
        public RetornoEnvioNFSeDto GerarNotasFiscaisServico(string davOsReferencia, bool transmitir, PlanoContaDto planoConta, CentroCustoDto centroCusto, IUsuarioIdentity usuario)
        {
            // Server-side NFe settings decide between one invoice for all services and separate
            // invoices; the general configuration drives grouping, descriptions and observations.
            var configuracaoServidorDto = _configuracaoServidorRepositoryRead.Get(usuario.IdEmpresa).NFe;
            var configuracao = _configuracaoRepositoryRead.Get(usuario.IdEmpresa);
            var davOs = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(davOsReferencia)) as DocumentoAuxiliarVendaOrdemServico;
            // Only services that are not cancelled become invoice items; products or equipment on
            // the order are left out.
            var itens = davOs.Itens.Where(x => x.ProdutoServico.Tipo == TipoProdutoServico.Servico && !x.Cancelado);
            // True when every non-cancelled item is a service. It is later passed as
            // manterValoresParcelas, so a service-only order keeps its parcel values unchanged
            // instead of splitting them by invoice.
            var existeServicoEquipamento = davOs.Itens.Count(x => x.ProdutoServico.Tipo != TipoProdutoServico.Servico && !x.Cancelado) == 0;
            var notas = new List<NotaFiscalServico>();
            // Default NFS-e observation, appended straight after the order's own observation on
            // every invoice built here.
            var observacaoNfse = HelperString.ToStringEmptyWhenNull(configuracao.Saida?.ObservacaoPadraoNFSe?.Valor);

            // When the server allows several services per invoice, all service items go into a
            // single invoice whose receivable uses the sum of their net totals.
            if (HelperObject.IsNotNull(configuracaoServidorDto.ParametrosNfse) && configuracaoServidorDto.ParametrosNfse.PermiteMultiplosServicos)
            {

                // Each item is converted with the flag that copies object data into the service
                // observation.
                var itensNotaFiscal = itens
                    .Select(x => ItemNotaFiscalServico.Criar(x as IItemDocumentoAuxiliarOrdemServico, configuracao.Saida.RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar.Valor)).ToListEmptyWhenNull();

                // The invoice copies customer, company, proportional service discount and other
                // expenses from the order and references the order as a DAV_OS movement; the
                // execution date falls back to now when the order has no delivery date.
                var notaFiscal = FluentFactory<MovimentacaoFactory>.Init()
                    .SetarTipo(TipoMovimentacao.NFSe)
                    .SetarDataHoraEmissao(DateTime.Now)
                    .SetarPessoa(davOs.Pessoa)
                    .SetarEmpresa(davOs.Empresa)
                    .SetarObservacao(davOs.Observacao + observacaoNfse)
                    .SetarNomeUsuario(usuario.NomeUsuario)
                    .SetarModelo(new NotaFiscalPrestacaoServico())
                    .SetarTotalDescontoAplicado(davOs.TotalDescontoProporcionalServicos)
                    .SetarTotalOutrasDespesas(davOs.TotalOutrasDespesasProporcionalServicos)
                    .SetarPagamentoRecebimento(GerarRecebimento(itensNotaFiscal.Sum(x => x.TotalLiquido), usuario.NomeUsuario, davOs, existeServicoEquipamento, planoConta, centroCusto, usuario))
                    .SetarDataHoraExecucao(davOs.DataHoraEntrega.Equals(DateTime.MinValue) ? DateTime.Now : davOs.DataHoraEntrega)
                    .AdicionarMovimentacoesReferenciadas(FluentFactory<MovimentacaoReferenciadaFactory>.Init()
                        .SetarNumero(davOs.Numero)
                        .SetarDataHoraEmissao(davOs.DataHoraEmissao)
                        .SetarMovimentacaoReferencia(davOs.Id.ToString())
                        .SetarNomePessoa(davOs.Pessoa.Nome)
                        .SetarMunicipioPessoa(davOs.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty)
                        .SetarBairroPessoa(davOs.Pessoa.EnderecoPrincipal.Bairro)
                        .SetarTipo(TipoMovimentacao.DAV_OS)
                        .SetarTotal(davOs.Total)
                        .Criar())
                    .AdicionarItens(itensNotaFiscal.ToArray())
                    .Criar() as NotaFiscalServico;

                // In this branch the list ends with exactly one invoice.
                notas.Add(notaFiscal);
            }
            else
            {
                // Discount of services merged into an existing group; when positive it becomes the
                // note-level discount of each invoice, otherwise the item's proportional discount
                // is used.
                decimal valorDescontoItem = 0;

                // Grouping merges services that share technician, department, municipal tax code,
                // incidence and occurrence IBGE codes, ISS CST and ISS percentage, and the same
                // animal (pet companies) or object.
                if (configuracao.Saida.AgruparServicosAoFaturarDavOs.Valor)
                {
                    var empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuario.IdEmpresa));
                    // A company whose emitter is in the pet line groups by animal instead of by
                    // object; a non-emitter or missing line counts as not pet.
                    var isPet = empresa.To<Emitente>()?.RamoAtividade.Is<Infrastructure.Crosscutting.Model.RamosAtividade.Pet>() ?? false;
                    var lista = new List<ItemDocumentoAuxiliarSaidaServico>();
                    var listaObservacoesSemDuplicidade = new List<string>();

                    foreach (var servico in itens.OfType<ItemDocumentoAuxiliarSaidaServico>())
                    {
                        // The animal/object test is lenient: when the candidate in the list has no
                        // animal or object, the null-conditional yields null and ?? true accepts
                        // the match. Example: a grouped item without an object accepts any next
                        // service with otherwise equal tax data.
                        var itemservicoEncontrado = lista.FirstOrDefault(x =>
                            x.TecnicoReferencia.Equals(servico.TecnicoReferencia) &&
                            x.DepartamentoReferencia.Equals(servico.DepartamentoReferencia) &&
                            x.CodigoTributacaoMunicipio.Equals(servico.CodigoTributacaoMunicipio) &&
                            x.CodigoIbgeMunicipioIncidencia.Equals(servico.CodigoIbgeMunicipioIncidencia) &&
                            x.CodigoIbgeMunicipioOcorrencia.Equals(servico.CodigoIbgeMunicipioOcorrencia) &&
                            x.ISS.CstIss.Codigo.Equals(servico.ISS.CstIss.Codigo) &&
                            ((x.ISS as ISSNormal)?.Percentual ?? 0).Equals((servico.ISS as ISSNormal)?.Percentual ?? 0) &&
                            (
                                isPet ?
                                (x.Animal?.AnimalReferencia.Equals(servico.Animal?.AnimalReferencia) ?? true)
                                :
                                (x.Objeto?.Objeto?.Id.Equals(servico.Objeto?.Objeto?.Id) ?? true)
                            )
                        );

                        // Merge path: the existing group is rebuilt through its DTO with the new
                        // service's amounts and texts added.
                        if (itemservicoEncontrado != null)
                        {
                            var itemDto = itemservicoEncontrado.ProjectedAsDto();
                            valorDescontoItem += servico.TotalDesconto;

                            // The group becomes a single unit priced at its current total plus
                            // this service's gross total. Example: group total 100 and a new
                            // service with gross 50 give unit price 150 and quantity 1.
                            itemDto.PrecoUnitarioInformado = itemservicoEncontrado.Total + servico.TotalBruto;
                            itemDto.QuantidadeInformada = decimal.One;
                            // Observations are joined with a single space, with no leading space
                            // when the group had none yet.
                            itemDto.ObservacaoDigitada += itemDto.ObservacaoDigitada.Trim().IsNullOrEmpty() ? servico.ObservacaoDigitada : $" {servico.ObservacaoDigitada}";

                            // A configured grouped description replaces the product description;
                            // with value printing on, the text reads "description: price x 1 =
                            // price" using the merged unit price.
                            if (!configuracao.Saida.DescricaoItemAgrupadoAoFaturarDavOs.Valor.IsNullOrEmpty())
                            {
                                itemDto.ProdutoServico.Descricao = configuracao.Saida.DescricaoItemAgrupadoAoFaturarDavOs.Valor;
                                itemDto.DescritivoConcatenado = configuracao.Saida.ImprimirValoresDescritivoConcatenado.Valor ? $"{itemDto.ProdutoServico.Descricao}: {itemDto.PrecoUnitarioInformado:c2} x {itemDto.QuantidadeInformada} = {itemDto.PrecoUnitarioInformado:c2} " : itemDto.ProdutoServico.Descricao;
                            }
                            else
                            {
                                // Without a configured description, each merged service adds its
                                // own line (optionally with price, quantity and total) under the
                                // group's existing text, separated by a newline.
                                var descritivoConcatenado =
                                   configuracao.Saida.ImprimirValoresDescritivoConcatenado.Valor
                                       ? $"{servico.ProdutoServico.Descricao}: {servico.PrecoUnitario:c2} x {servico.Quantidade} = {servico.Total:c2} "
                                       : servico.ProdutoServico.Descricao;

                                itemDto.DescritivoConcatenado = $"{itemservicoEncontrado.DescritivoConcatenado}\n{descritivoConcatenado}";
                            }

                            // The group is replaced by the new instance produced from the DTO, so
                            // merged groups move to the end of the list and the invoice order
                            // changes.
                            lista.Remove(itemservicoEncontrado);
                            lista.Add(itemDto.Morfar() as ItemDocumentoAuxiliarSaidaServico);
                        }
                        else
                        {
                            // When object data must go into the observation, it is the object's
                            // description followed by its serial, or by its plate when it has no
                            // serial.
                            var observacao = configuracao.Saida?.RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar?.Valor == true
                                ? string.Format("{0} {1}",
                                    servico.Objeto.Objeto.Descricao,
                                    servico.Objeto.Objeto.To<ObjetoSerial>()?.SerialToText ??
                                        servico.Objeto.Objeto.To<ObjetoVeiculo>()?.PlacaToText)
                                : string.Empty;

                            var observacaoSemDuplicidade = string.Empty;

                            if (!observacao.IsNullOrEmpty())
                                listaObservacoesSemDuplicidade.Add(observacao);

                            if (!string.IsNullOrEmpty(observacao) && !listaObservacoesSemDuplicidade.Contains(observacao))
                            {
                                listaObservacoesSemDuplicidade.Add(observacao);
                                observacaoSemDuplicidade = observacao;
                            }

                            // First service of a new group: gross total becomes a single unit and
                            // quantity becomes one. Example: 2 x 30 with discount 5 becomes unit
                            // price 60, quantity 1.
                            var itemDto = servico.ProjectedAsDto();
                            valorDescontoItem = itemDto.TotalDesconto;

                            itemDto.PrecoUnitarioInformado = servico.TotalBruto;
                            itemDto.QuantidadeInformada = decimal.One;
                            // The typed observation is followed by a space and the deduplicated
                            // object observation.
                            itemDto.ObservacaoDigitada = string.Format("{0} {1}", itemDto.ObservacaoDigitada, observacaoSemDuplicidade);
                            itemDto.DescritivoConcatenado = configuracao.Saida.ImprimirValoresDescritivoConcatenado.Valor
                                ? $"{itemDto.ProdutoServico.Descricao}: {servico.PrecoUnitario:c2} x {servico.Quantidade} = {servico.Total:c2} "
                                : servico.ProdutoServico.Descricao;
                            // Item discounts are zeroed so the item carries its gross value; the
                            // discount is applied at note level through valorDescontoItem.
                            itemDto.DescontoProporcional = 0;
                            itemDto.DescontoDigitado = 0;

                            lista.Add(itemDto.Morfar() as ItemDocumentoAuxiliarSaidaServico);
                        }
                    }

                    // From here on, each grouped item stands for one invoice.
                    itens = lista;
                }

                // A single invoice from a service-only order keeps the original parcel values;
                // otherwise each invoice's receivable is split by GerarRecebimento.
                var unicaNF = itens.Count() == 1;
                var unicoItemTemObservacao = existeServicoEquipamento && unicaNF;

                // One invoice per (possibly grouped) service, each with its own receivable and a
                // reference back to the order.
                foreach (var item in itens)
                {
                    var notaFiscal = FluentFactory<MovimentacaoFactory>.Init()
                        .SetarTipo(TipoMovimentacao.NFSe)
                        .SetarDataHoraEmissao(DateTime.Now)
                        .SetarPessoa(davOs.Pessoa)
                        .SetarEmpresa(davOs.Empresa)
                        .SetarObservacao(davOs.Observacao + observacaoNfse)
                        .SetarNomeUsuario(usuario.NomeUsuario)
                        .SetarModelo(new NotaFiscalPrestacaoServico())
                        .SetarTotalDescontoAplicado(valorDescontoItem > 0 ? valorDescontoItem : item.DescontoProporcional)
                        .SetarPagamentoRecebimento(GerarRecebimento(item.TotalLiquido, usuario.NomeUsuario, davOs, unicoItemTemObservacao, planoConta, centroCusto, usuario))
                        .SetarDataHoraExecucao(davOs.DataHoraEntrega.Equals(DateTime.MinValue) ? DateTime.Now : davOs.DataHoraEntrega)
                        .AdicionarMovimentacoesReferenciadas(FluentFactory<MovimentacaoReferenciadaFactory>.Init()
                            .SetarNumero(davOs.Numero)
                            .SetarDataHoraEmissao(davOs.DataHoraEmissao)
                            .SetarMovimentacaoReferencia(davOs.Id.ToString())
                            .SetarNomePessoa(davOs.Pessoa.Nome)
                            .SetarMunicipioPessoa(davOs.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty)
                            .SetarBairroPessoa(davOs.Pessoa.EnderecoPrincipal.Bairro)
                            .SetarTipo(TipoMovimentacao.DAV_OS)
                            .SetarTotal(davOs.Total)
                            .Criar())
                        .AdicionarItens(ItemNotaFiscalServico.Criar(item as IItemDocumentoAuxiliarOrdemServico, configuracao.Saida.RegistrarDadosObjetoNaObservacaoDoServicoAoFaturar.Valor))
                        .Criar() as NotaFiscalServico;

                    notas.Add(notaFiscal);
                }
            }

            // Invoices are stored before any transmission, so Efetivar later updates existing
            // records, and the order is linked to all the new ids even if sending fails.
            _movimentacaoRepositoryWrite.Add(notas);
            davOs.SetarDocumentosFiscaisServicoReferencia(notas.Select(x => x.Id));
            _movimentacaoRepositoryWrite.Update(davOs);

            // Without transmission the caller gets only the generated invoices and a fixed
            // message.
            if (!transmitir)
            {
                return new RetornoEnvioNFSeDto()
                {
                    Movimentacoes = notas.ProjectedAsCollectionDto(),
                    Mensagem = "Nota(s) fiscal(is) de serviço eletrônica gerada(s)!"
                };
            }

            var movimentacoesProcessadas = new List<MovimentacaoDto>();
            var movimentacaoesDescricaoErro = new List<string>();

            // Each invoice is sent on its own; a failure is recorded as a message line and the
            // loop goes on, so one rejection does not stop the other invoices.
            foreach (var nota in notas)
            {
                try
                {
                    var notaFiscalEfetivada = Efetivar(nota, davOs.EmpresaReferencia.ToString(), usuario.NomeUsuario);
                    movimentacoesProcessadas.Add(notaFiscalEfetivada);
                    // This list collects the status line of each sent invoice as well as the error
                    // lines; it becomes the returned message.
                    movimentacaoesDescricaoErro.Add($"NFS-e {nota.Numero} - {nota.Situacao.Descricao}");
                }
                catch (Exception e)
                {
                    movimentacaoesDescricaoErro.Add($"NFS-e {nota.Numero} - Erro: {e.Message}");
                }
            }

            // The order is reloaded to return its stored state after the sends and is placed first
            // in the returned list, ahead of the invoices that were processed.
            var davOsProcessado = _movimentacaoRepositoryRead.GetOneBy(x => x.Id,
                HelperObjectId.TryParseReferencia(davOsReferencia)) as DocumentoAuxiliarVendaOrdemServico;
            movimentacoesProcessadas.Insert(0, davOsProcessado.ProjectedAsDto());

            return new RetornoEnvioNFSeDto()
            {
                Movimentacoes = movimentacoesProcessadas,
                Mensagem = string.Join(Environment.NewLine, movimentacaoesDescricaoErro.ToArray())
            };
        }

        /// <summary>
        /// Builds an invoice's receivable from the order's receipt parcels, or from a single new
        /// parcel made by CriarRecebimento when the order has none. Each parcel either keeps its
        /// value or gets valor divided equally, and any rounding leftover is moved into the first
        /// parcel's latest waiting history.
        /// </summary>
        private IPagamentoRecebimento GerarRecebimento(decimal valor, string nomeUsuario,
                                                       DocumentoAuxiliarVendaOrdemServico davOs,
                                                       bool manterValoresParcelas,
                                                       PlanoContaDto planoConta,
                                                       CentroCustoDto centroCusto,
                                                       IUsuarioIdentity usuario)
        {
            var parcelas = davOs.PagamentoRecebimento.Parcelas.IsEmpty() ? CriarRecebimento(davOs.ProjectedAsDto(),
                planoConta,
                centroCusto,
                usuario).Parcelas.OfType<ParcelaRecebimento>() : davOs.PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimento>();

            // Equal share rounded to two decimals. Example: 100 over 3 parcels gives 33.33 each,
            // which sums to 99.99.
            var valorParcela = HelperDecimal.ArredondarParaDuasCasasDecimais(valor / parcelas.Count());

            List<Parcela> listaParcelas = new List<Parcela>();

            foreach (var parcela in parcelas)
            {
                // Each new parcel copies the source parcel's data. A due date equal to the
                // emission date is moved to now, and a boleto is requested for payment species
                // codes 8 and 10.
                var parcelaNF = FluentFactory<ParcelaFactory>.Init()
                    .SetarDescricao(parcela.Descricao)
                    .SetarPessoa(parcela.Pessoa)
                    .SetarValor(manterValoresParcelas ? parcela.Valor : valorParcela)
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarEmpresa(parcela.Empresa)
                    .SetarPlanoConta(parcela.PlanoConta)
                    .SetarCentroCusto(parcela.CentroCusto)
                    .SetarConta(parcela.Conta)
                    .SetarJuro(parcela.Juro)
                    .SetarEspeciePagamento(parcela.EspeciePagamento)
                    .SetarMulta(parcela.Multa)
                    .SetarVencimento(parcela.DataEmissao.Date == parcela.Vencimento.Date ? DateTime.Now : parcela.Vencimento)
                    .SetarDataEmissao(parcela.DataEmissao)
                    .SetarGerarBoleto(parcela.EspeciePagamento.Codigo.Equals(8) || parcela.EspeciePagamento.Codigo.Equals(10))
                    .Criar();

                listaParcelas.Add(parcelaNF);
            }

            // Difference between the target value and the sum of all new parcels (cash and term
            // parts added together). With manterValoresParcelas it compares against the original
            // parcel values.
            var diferenca = valor - (listaParcelas.Where(x => !x.AVista).Sum(x => x.Valor) + listaParcelas.Where(x => x.AVista).Sum(x => x.Valor));

            // A shortfall is added to the value of the first parcel's last HistoricoAguardando
            // entry. Example: 100 in 3 parcels leaves 0.01, so that history goes from 33.33 to
            // 33.34.
            if (diferenca > 0)
            {
                var _historicoAguardando = listaParcelas.FirstOrDefault().Historico.LastOrDefault(x => x is HistoricoAguardando);
                _historicoAguardando.SetarValor(_historicoAguardando.Valor + (diferenca));
            }
            else if (diferenca < 0)
            {
                var _historicoAguardando = listaParcelas.FirstOrDefault().Historico.LastOrDefault(x => x is HistoricoAguardando);
                // An excess is subtracted. Example: 200 in 3 parcels gives 66.67 x 3 = 200.01, so
                // diferenca is -0.01 and 0.01 is taken from the first parcel's waiting history.
                _historicoAguardando.SetarValor(_historicoAguardando.Valor - (diferenca * -1));
            }

            return FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(listaParcelas)
                .Criar();
        }

        /// <summary>
        /// Fallback receivable: one parcel for the movement's whole total, issued and due today, on
        /// the cash-book account, using the configured default payment species, the given plan and
        /// cost center, and interest and fine rules from the financial configuration.
        /// </summary>
        private IPagamentoRecebimento CriarRecebimento(MovimentacaoDto movimentacaoDto, PlanoContaDto planoConta, CentroCustoDto centroCusto, IUsuarioIdentity usuario)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuario.IdEmpresa);
            var conta = _contaRepositoryRead.ObterContaLivroCaixa();

            return FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(new List<Parcela>()
                {
                    FluentFactory<ParcelaFactory>.Init()
                        .SetarOrdem(1)
                        .SetarCentroCusto(CentroCustoProjection.Morfar(centroCusto))
                        .SetarDescricao(movimentacaoDto.GestaoContratoReferencia.IsNullOrEmpty() ? "Gerado pelo sistema" : $"Gerado pelo sistema - contrato nº {_gestaoContratoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(movimentacaoDto.GestaoContratoReferencia)).NumeroContrato}")
                        .SetarConta(conta)
                        .SetarEspeciePagamento(ObterEspeciePagamento(configuracao.Saida.EspeciePagamentoPadrao.Valor))
                        .SetarNomeUsuario(usuario.NomeUsuario)
                        .SetarVencimento(DateTime.Today)
                        .SetarPlanoConta(PlanoContaProjection.Morfar(planoConta))
                        .SetarDataEmissao(DateTime.Today)
                        .SetarEmpresa(PessoaProjection.Morfar(movimentacaoDto.Empresa, incluirEspeciesPagamentosPermitidos: false))
                        .SetarPessoa(PessoaProjection.Morfar(movimentacaoDto.Pessoa, incluirEspeciesPagamentosPermitidos: false))
                        .SetarValor(movimentacaoDto.Total)
                        .SetarJuro(FluentFactory<JuroFactory>.Init()
                            .SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor)
                            .SetarPercentual(configuracao.Financeiro.PercentualJuro.Valor)
                            .SetarTipo(configuracao.Financeiro.TipoCalculoJuro.Valor)
                            .Criar())
                        .SetarMulta(FluentFactory<MultaFactory>.Init()
                            .SetarPercentual(configuracao.Financeiro.PercentualMulta.Valor)
                            .SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor)
                            .Criar())
                        .Criar()
                })
                .Criar();
        }

        /// <summary>
        /// Picks the payment species whose description's first whitespace-separated word equals
        /// formaPagamento, for example "Boleto" for "Boleto bancário"; with no match it falls back
        /// to the species with code 1.
        /// </summary>
        private EspeciePagamento ObterEspeciePagamento(string formaPagamento)
        {
            return ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ObterTodos()
                       .FirstOrDefault(x => x.Descricao.Split(Array.Empty<char>())[0].ToStringEmptyWhenNull().Equals(formaPagamento)) ??
                   EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(1);
        }

        /// <summary>
        /// Efetivar envio da nota selecionada
        /// </summary>
        /// <param name="movimentacaoReferencia">Referência da nota fiscal de serviço para ser enviada ao sefaz</param>
        /// <returns>Nota fiscal de serviço efetivada</returns>
        public MovimentacaoDto Efetivar(string movimentacaoReferencia, string idEmpresa, string nomeUsuario)
        {
            // Loads the invoice by reference and delegates to the overload that does the work.
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id,
                HelperObjectId.TryParseReferencia(movimentacaoReferencia)) as NotaFiscalServico;
            return Efetivar(movimentacao, idEmpresa, nomeUsuario);
        }

        /// <summary>
        /// Transmits one invoice and persists it whatever the outcome. Missing number, lote and RPS
        /// sequences are assigned first, then the component is configured, the TX2 is built and
        /// sent, and the returned number, protocol and cancellation key are stored; known errors
        /// are turned into user messages or sequence corrections.
        /// </summary>
        public MovimentacaoDto Efetivar(NotaFiscalServico notaFiscalServico, string idEmpresa, string nomeUsuario)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            _nomeUsuario = nomeUsuario;

            // Number 0 means the invoice has never been numbered: series, next number and access
            // key are assigned before the TX2 is built, since it includes them.
            if (notaFiscalServico.Numero == 0)
            {
                var sequenciaMovimentacao = _sequenciaMovimentacaoRepositoryRead.GetById(configuracao.Saida.SequenciaMovimentacaoNfSe.ReferenciaObjectId);
                notaFiscalServico.SetarSerie(sequenciaMovimentacao.To<SequenciaNFSe>().Serie);
                notaFiscalServico.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Saida.SequenciaMovimentacaoNfSe.ReferenciaObjectId));
                notaFiscalServico.GerarChaveAcesso();
            }

            // Without a protocol the invoice gets new lote and RPS numbers. With a protocol the
            // old ones are kept, because Enviar will only query the earlier submission.
            if (string.IsNullOrEmpty(notaFiscalServico.Protocolo))
            {
                notaFiscalServico.SetarSequenciaLote(_sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Saida.SequenciaMovimentacaoLoteNFSe.ReferenciaObjectId));
                notaFiscalServico.SetarSequenciaRps(_sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Saida.SequenciaRpsNfse.ReferenciaObjectId));
            }

            // Configurar creates a new component instance, so the environment can be read from it
            // only after this call.
            var nFe = Configurar(idEmpresa);
            _ambienteHomologacao = _nfse.Ambiente == NFSeX.Ambiente.akHomologacao;

            _arquivo = FluentFactory<ArquivoTX2Factory>.Init()
                .SetarNotaFiscalServico(notaFiscalServico)
                .SetarAmbienteHomologacao(_ambienteHomologacao)
                .SetarPadraoNfse(_padraoNfse)
                .SetarDeveQuebrarLinhaDiscriminacaoServico(configuracao.Saida.DeveQuebrarLinhaDiscriminacaoServico.Valor)
                .SetarImprimirDadosPagamentoNaDiscriminacaoServico(configuracao.Saida.ImprimirDadosPagamentoNaDiscriminacaoServico.Valor)
                .SetarConfiguracaoNFeServidor(nFe)
                .SetarIsNacional(false)
                .Criar();

            // The log is opened per lote sequence, the same number used for the TX2 copy written
            // by Enviar.
            LogNFSe.Criar(_pastaNFSeLog, notaFiscalServico.SequenciaLote);

            try
            {
                LogNFSe.GerarLog("Antes de enviar NFS-e");

                var response = Enviar(notaFiscalServico);

                LogNFSe.GerarLog($"Concluído. Protocolo: {response.RetornosConsultaLote.FirstOrDefault().Protocolo}");

                // An empty protocol in the return marks the invoice for lookup by number on the
                // next attempt; otherwise the protocol is recorded with environment and user.
                if (response.RetornosConsultaLote.FirstOrDefault().Protocolo.IsNullOrEmpty())
                {
                    notaFiscalServico.SetarDeveConsultarPorNumero(true);
                }
                else
                {
                    notaFiscalServico.SetarProtocolo(response.RetornosConsultaLote.FirstOrDefault().Protocolo, _ambienteHomologacao, _nomeUsuario);
                }

                var retornoLote = response.RetornosConsultaLote.First();
                LogNFSe.GerarLog($"O número retornado é: {retornoLote.NumeroNFSe}");

                // For standards other than SimplISS, the number returned by the municipality
                // replaces the local one and the company's NFS-e sequence is moved to it.
                if (_padraoNfse != PadraoNfse.SimplISS && _padraoNfse != PadraoNfse.SimplISS_2_0)
                {
                    notaFiscalServico.SetarNumero(retornoLote.NumeroNFSe.ToLong());
                    SetarSequenciaNumero(notaFiscalServico);
                }

                // SimplISS returns an access key in the number field: it replaces the local key
                // when different, and the invoice number becomes its RPS sequence.
                if (_padraoNfse == PadraoNfse.SimplISS || _padraoNfse == PadraoNfse.SimplISS_2_0)
                {
                    LogNFSe.GerarLog($"Chave de acesso retornada é: {retornoLote.NumeroNFSe}");
                    LogNFSe.GerarLog($"Chave de acesso da movimentação é: {notaFiscalServico.ChaveAcesso}");

                    if (retornoLote.NumeroNFSe != notaFiscalServico.ChaveAcesso)
                    {
                        notaFiscalServico.SetarChaveAcesso(retornoLote.NumeroNFSe);
                    }

                    notaFiscalServico.SetarNumero(notaFiscalServico.SequenciaRps);
                    SetarSequenciaNumero(notaFiscalServico);
                }

                // The domain invoice is marked issued with the parsed return; the cancellation key
                // is derived only after that.
                notaFiscalServico.Efetivar(_nomeUsuario, retornoLote);

                LogNFSe.GerarLog("Efetivou NFS-e");

                CriarChaveCancelamento(notaFiscalServico, retornoLote);

                LogNFSe.GerarLog($"Chave de cancelamento: {retornoLote.ChaveCancelamento}");

                return notaFiscalServico.ProjectedAsDto();
            }
            catch (ExceptionConsultaNFSe e)
            {
                LogNFSe.GerarLog("Erro Consulta NFSe: " + e.Message);

                if (e.Message.ToLower().Contains("falha catastr") || e.Message.ToLower().Contains("prefixo de espaço para nome"))
                {
                    if (_tentativas < 10)
                    {
                        return ExecutarProcedimentoFalhaCatastrofica(notaFiscalServico, idEmpresa);
                    }
                }

                throw;
            }
            catch (ExceptionErroConsultaLote e)
            {
                LogNFSe.GerarLog("Erro Consulta Lote: " + e.Message);

                if (e.Message.Contains("Esse RPS não foi enviado para a nossa base de dados") || e.Message.Contains("Lote aguardando processamento"))
                {
                    notaFiscalServico.SetarProtocolo(e.Protocolo, _ambienteHomologacao, _nomeUsuario);
                    throw new Exception(string.Format("{0}. Tente novamente através da opção 'Ctrl+F8 - Transmitir NFSe'", e.Message));
                }

                if (!string.IsNullOrWhiteSpace(notaFiscalServico.Protocolo))
                {
                    notaFiscalServico.SetarRejeitado(e.Message, _ambienteHomologacao, _nomeUsuario);
                }

                throw;
            }
            catch (Exception e)
            {
                LogNFSe.GerarLog("Erro: " + e.Message);

                if (e.Message.Contains("Não existem servidores de Homologação para esse município"))
                {
                    throw new Exception("Não existem servidores de homologação para esse município. \nNo servidor, acesse as configurações e altere o tipo do ambiente para 'Produção'");
                }
                else if (e.Message.Contains("Parâmetro Senha é obrigatório"))
                {
                    throw new Exception("Não foram informados os dados de Login NFS-e e Senha NFS-e. \nNo servidor, acesse as configurações e informe esses dados");
                }
                else if (e.Message.Contains("Esse RPS não foi enviado para a nossa base de dados") ||
                         e.Message.Contains("A sequência de numeração do lote da nota fiscal eletrônica (NFS-e) foi configurado automaticamente"))
                {
                    throw new Exception(string.Format("{0}. Tente novamente através da opção 'Ctrl+F8 - Transmitir NFSe'", e.Message));
                }
                else if (e.Message.Contains("Já consta uma NFSe para o referido prestador de serviço com o mesmo IDENTIFICADOR de arquivo") ||
                         e.Message.Contains("Número do PAS fora da sequência esperada") ||
                         e.Message.Contains("O número do RPS informado está fora da sequência") ||
                         e.Message.Contains("Nota fiscal já foi emitida"))
                {
                    notaFiscalServico.SetarSequenciaLote(0);
                    notaFiscalServico.SetarSequenciaRps(0);
                    notaFiscalServico.LimparProtocolo();
                }

                // For out-of-sequence errors the RPS sequence is also set from the number found in
                // the message before the user is asked to retry.
                if (e.Message.Contains("Número do PAS fora da sequência esperada") || e.Message.Contains("O número do RPS informado está fora da sequência"))
                {
                    CorrigirSequenciaRps(notaFiscalServico, e);
                    throw new Exception(string.Format("{0}. Tente novamente através da opção 'Ctrl+F8 - Transmitir NFSe'", e.Message));
                }

                // Without a loaded certificate, the message adds a reminder that the
                // municipality's standard may require one.
                if (!_possuiCertificado)
                {
                    throw new Exception($"{e.Message} \nCertificado digital não localizado. Certifique-se de que o mesmo não é exigido pelo padrão do município.");
                }
                else
                {
                    throw new Exception(e.Message);
                }
            }
            finally
            {
                _movimentacaoRepositoryWrite.Update(notaFiscalServico);

                _nfse = null;
            }
        }

        /// <summary>
        /// Moves the company's NFS-e sequence to the invoice number; any failure is swallowed so
        /// that keeping the sequence in step never aborts an issuance that has already succeeded.
        /// </summary>
        private void SetarSequenciaNumero(NotaFiscalServico notaFiscalServico)
        {
            try
            {
                if (notaFiscalServico.Numero != 0)
                {
                    // The number text is cut from the left until it fits in a long before it is
                    // stored.
                    var numero = TrimNumberToLong(notaFiscalServico.Numero.ToString());

                    _sequenciaMovimentacaoRepositoryWrite.SetarSequencia<SequenciaNFSe>(notaFiscalServico.EmpresaReferencia, numero.ToLong());
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Drops leading characters while the text cannot fit in a long. Example: the 20-digit
        /// "12345678901234567890" loses its first digit and "2345678901234567890" (19 digits, below
        /// long.MaxValue) is returned; text that empties out returns "Número inválido".
        /// </summary>
        private static string TrimNumberToLong(string number)
        {
            while (number.Length > 0 && CompareToLongMaxValue(number))
            {
                number = number.Substring(1);
            }

            if (number.Length <= 0)
            {
                return "Número inválido";
            }

            return number;
        }

        /// <summary>
        /// Texts longer than 19 characters are too long; those shorter than 19 always count as
        /// fitting, even if not numeric; exactly 19 characters fit only when long.TryParse
        /// succeeds, so overflowing values such as "9999999999999999999" are rejected.
        /// </summary>
        private static bool CompareToLongMaxValue(string number)
        {
            if (number.Length > 19)
            {
                return true;
            }

            if (number.Length < 19) return false;

            var maxValue = long.MaxValue;

            return !long.TryParse(number, out var _number) || _number > maxValue;
        }

        /// <summary>
        /// Sets the invoice's cancellation key. When the component returned none, the default
        /// layout from RetornarChaveCancelamento is used; when it returned one, a few standards
        /// rebuild it in their own layout and all others keep it as returned.
        /// </summary>
        private void CriarChaveCancelamento(NotaFiscalServico notaFiscalServico, RetornoConsultaLote retornoConsultaLote)
        {
            if (string.IsNullOrEmpty(retornoConsultaLote.ChaveCancelamento))
            {
                retornoConsultaLote.ChaveCancelamento = RetornarChaveCancelamento(notaFiscalServico, retornoConsultaLote);
            }
            else
            {
                switch (_padraoNfse)
                {
                    case PadraoNfse.Itagui:
                        // Example: NFS-e 15, verification code AB12 and RPS 7 give "15|AB12_7__".
                        retornoConsultaLote.ChaveCancelamento = $"{retornoConsultaLote.NumeroNFSe}|{retornoConsultaLote.CodigoVerificacao}_{notaFiscalServico.SequenciaRps}__";
                        break;
                    case PadraoNfse.PlanoDiretor:
                        // The returned key is placed between the local invoice number and its
                        // verification code.
                        retornoConsultaLote.ChaveCancelamento = $"{notaFiscalServico.Numero}{retornoConsultaLote.ChaveCancelamento}{notaFiscalServico.ObterCodigoVerificacao()}";
                        break;
                    case PadraoNfse.SiappaTecnologia:
                        retornoConsultaLote.ChaveCancelamento = RetornarChaveCancelamento(notaFiscalServico, retornoConsultaLote);
                        break;
                    case PadraoNfse.WebFiscoVA:
                        // Example: invoice 15 with RPS 7 gives "15|15_7_1_1".
                        retornoConsultaLote.ChaveCancelamento = $"{notaFiscalServico.Numero}|{notaFiscalServico.Numero}_{notaFiscalServico.SequenciaRps}_1_1";
                        break;
                }
            }

            notaFiscalServico.SetarChaveCancelamento(retornoConsultaLote.ChaveCancelamento);
        }

        /// <summary>
        /// Layout: number_taxcode_verification_month_year|number___, with the month padded to two
        /// digits. Example: number 120, municipal tax code 0107, code XYZ, emission in month 3 give
        /// "120_0107_XYZ_03_&lt;year&gt;|120___". The tax code comes from the first item.
        /// </summary>
        private static string RetornarChaveCancelamento(NotaFiscalServico notaFiscalServico, RetornoConsultaLote retornoConsultaLote)
        {
            return $"{retornoConsultaLote.NumeroNFSe}_" +
                   $"{notaFiscalServico.Itens.FirstOrDefault().To<IItemDocumentoFiscalServico>().CodigoTributacaoMunicipio}_" +
                   $"{retornoConsultaLote.CodigoVerificacao}_" +
                   $"{retornoConsultaLote.DataEmissao.Month.ToStringLeftZero(2)}_" +
                   $"{retornoConsultaLote.DataEmissao.Year}|" +
                   $"{retornoConsultaLote.NumeroNFSe}___";
        }

        /// <summary>
        /// Reads the expected RPS number from the error text and sets the RPS sequence to one less
        /// than it. Example: a message whose fourth colon-separated part holds 57 sets the sequence
        /// to 56. When the message has fewer than four parts, the third part is tried instead; a
        /// missing or zero number changes nothing.
        /// </summary>
        private void CorrigirSequenciaRps(NotaFiscalServico notaFiscalServico, Exception ex)
        {
            try
            {
                long.TryParse(ex.Message.Split(':')[3].ApenasNumeros(), out var numeroRps);

                if (numeroRps != 0)
                {
                    _sequenciaMovimentacaoRepositoryWrite.SetarSequencia<SequenciaRpsNFSe>(notaFiscalServico.EmpresaReferencia, numeroRps - 1);
                }
            }
            catch (Exception)
            {
                try
                {
                    long.TryParse(ex.Message.Split(':')[2].ApenasNumeros(), out var numeroRps);

                    if (numeroRps != 0)
                    {
                        _sequenciaMovimentacaoRepositoryWrite.SetarSequencia<SequenciaRpsNFSe>(notaFiscalServico.EmpresaReferencia, numeroRps - 1);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Configurar propriedades do componente NFSeX
        /// </summary>
        private NFe Configurar(string idEmpresa)
        {
            // Every call discards the previous instance and creates a new one, so extra parameters
            // and settings never carry over between operations.
            CriarDependenciasComponente();

            var emitente = _pessoaRepositoryRead.GetById(idEmpresa.TryParseReferencia());

            // Logs are kept per emitter CPF/CNPJ so that companies sharing the executable do not
            // mix files.
            _pastaNFSeLog = Path.Combine(PastaExecutavel, "NfseLog", emitente.CpfCnpj);
            _pastaNFSe = Path.Combine(PastaExecutavel, "Nfse");

            var configuracaoNFe = _configuracaoServidorRepositoryRead.Get(idEmpresa).NFe;
            // Credentials are read for all standards; the switch below decides which are actually
            // sent.
            _padraoNfse = configuracaoNFe.ParametrosNfse?.PadraoNfse ?? PadraoNfse.DSF;
            _login = configuracaoNFe.LoginNfse.Valor;
            _senha = configuracaoNFe.SenhaNfse.ValorDescifrado;
            _numeroAEDFe = configuracaoNFe.NumeroAEDFe.Valor;
            _chavePrivadaNfseIssWeb = configuracaoNFe.ChavePrivadaNfseIssWeb.Valor;
            _usuarioNfseIssWeb = configuracaoNFe.UsuarioNfseIssWeb.Valor;
            _senhaNfseIssWeb = configuracaoNFe.SenhaNfseIssWeb.ValorDescifrado;
            _codigoUsuario = configuracaoNFe.CodigoUsuario.Valor;
            _codigoContribuinte = configuracaoNFe.CodigoContribuinte.Valor;

            _geradorArquivos = new GeradorArquivos(emitente.CpfCnpj);

            _razaoSocialPrestador = emitente.Nome;
            _inscricaoSequencialNfseSiappa = configuracaoNFe.InscricaoSequencialNfseSiappa.Valor;
            _chaveAcesso = configuracaoNFe.ChaveAcesso.Valor;
            _senhaNfseSiappa = configuracaoNFe.SenhaNfseSiappa.ValorDescifrado;

            // The check comes before any component setting, so a missing install fails with a
            // clear message.
            if (!Directory.Exists(_pastaNFSe))
            {
                throw new Exception("Arquivos da nota fiscal de serviço eletrônica não localizados.");
            }

            // Only the production type selects production; any other configured type runs in
            // homologation.
            _nfse.Ambiente = configuracaoNFe.TipoAmbiente.Tipo == TipoAmbiente.Producao
                ? NFSeX.Ambiente.akProducao
                : NFSeX.Ambiente.akHomologacao;
            _nfse.Arquivos = _pastaNFSe;
            // Timeout passed to the component is 300000 (30000 x 10).
            _nfse.TimeOut = 30000 * 10;

            // City key: municipality name without diacritics, accents or spaces, in upper case,
            // followed by the UF code; AssessorPublico and SaoPaulo add "WS". Example: "São José"
            // in SC gives "SAOJOSESC".
            switch (_padraoNfse)
            {
                case PadraoNfse.AssessorPublico:
                    _nfse.Cidade = $"{emitente.Carteira.EnderecoPrincipalNacional.Municipio.Nome.RemoveDiacritics().RemoverAcentos(false).Replace(" ", "").ToUpper()}{emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.ToUpper()}WS";
                    break;
                case PadraoNfse.SaoPaulo:
                    _nfse.Cidade = $"{emitente.Carteira.EnderecoPrincipalNacional.Municipio.Nome.RemoveDiacritics().RemoverAcentos(false).Replace(" ", "").ToUpper()}{emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.ToUpper()}WS";
                    break;
                default:
                    _nfse.Cidade = $"{emitente.Carteira.EnderecoPrincipalNacional.Municipio.Nome.RemoveDiacritics().RemoverAcentos(false).Replace(" ", "").ToUpper()}{emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.ToUpper()}";
                    break;
            }

            _nfse.ConexaoSegura = true;

            // These two standards make the component use the wininet HTTP library.
            if (_padraoNfse == PadraoNfse.GovDigital || _padraoNfse == PadraoNfse.LiteSi)
            {
                _nfse.HttpLibs = "wininet";
            }

            // The certificate is looked up by thumbprint and the component receives its subject; a
            // failed lookup is not fatal, it only clears _possuiCertificado.
            if (!string.IsNullOrEmpty(configuracaoNFe.CertificadoDigitalNFeThumbPrint.Valor))
            {
                try
                {
                    _possuiCertificado = true;
                    _nfse.NomeCertificado = configuracaoNFe.CertificadoDigitalNFeThumbPrint.Valor.InicializarCertificado()?.Subject;
                }
                catch (Exception)
                {
                    _possuiCertificado = false;
                }
            }

            // Extra parameters depend on the standard. AdicionarParametroExtra skips empty values,
            // so only configured credentials are sent.
            switch (_padraoNfse)
            {
                case PadraoNfse.PlanoDiretor:
                    AdicionarParametroExtra("ChaveAcesso", _chaveAcesso);
                    break;
                case PadraoNfse.SiappaTecnologia:
                    AdicionarParametroExtra("InscricaoSequencial", _inscricaoSequencialNfseSiappa);
                    AdicionarParametroExtra("Senha", _senhaNfseSiappa);
                    break;
                default:
                    AdicionarParametroExtra("Login", _login);
                    AdicionarParametroExtra("Senha", _senha);
                    AdicionarParametroExtra("client_id", client_id);
                    AdicionarParametroExtra("client_secret", client_secret);
                    AdicionarParametroExtra("NumeroAEDF", _numeroAEDFe);
                    AdicionarParametroExtra("CodigoUsuario", _codigoUsuario);
                    AdicionarParametroExtra("CodigoContribuinte", _codigoContribuinte);
                    AdicionarParametroExtra("FraseSecreta", _login);
                    AdicionarParametroExtra("RazaoSocial", _razaoSocialPrestador);
                    AdicionarParametroExtra("ChavePrivada", _chavePrivadaNfseIssWeb);
                    AdicionarParametroExtra("Usuario", _usuarioNfseIssWeb);
                    AdicionarParametroExtra("Senha", _senhaNfseIssWeb);
                    AdicionarParametroExtra("ChaveAcesso", _chaveAcesso);
                    break;
            }

            // Logo errors are ignored so that a missing or invalid image never blocks issuance,
            // cancellation or printing.
            try
            {
                if (!Directory.Exists(PastaImagens))
                {
                    Directory.CreateDirectory(PastaImagens);
                }

                var logomarca = Path.Combine(PastaImagens, "logomarca.png");

                // The dedicated NFS-e image is used when it is longer than 100 bytes; otherwise
                // the general emitter image is decompressed and saved.
                if (emitente.Is<Emitente>() && emitente.To<Emitente>().ImagemNfse?.Length > 100)
                {
                    emitente.To<Emitente>()
                        .ImagemNfse
                        .Decompress()
                        .ToImage()
                        .Save(logomarca);
                }
                else
                {
                    emitente.Imagem
                        .Decompress()
                        .ToImage()
                        .Save(logomarca);
                }

                _nfse.LogoTipoEmitente = logomarca;
            }
            catch (Exception)
            {
                // ignored
            }

            // Log folders are set from _pastaNFSeLog, with errors in its "Erro" subfolder.
            _nfse.CNPJ = emitente.CpfCnpj;
            _nfse.DiretorioLog = _pastaNFSeLog;
            _nfse.DiretorioLogErro = Path.Combine(_pastaNFSeLog, "Erro");
            // For municipalities flagged to drop the check digit, the last character of the
            // municipal registration is cut off; otherwise ObterRegistroMunicipal applies the
            // standard's format.
            _nfse.InscricaoMunicipal = MunicipioValueObjectRepository.RemoverDigitoVerificadorDaInscricaoMunicipal(emitente.Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                    ? ((Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Juridica)emitente.To<Emitente>()).RegistroMunicipal.CopiarTexto(0, ((Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Juridica)emitente.To<Emitente>()).RegistroMunicipal.Length - 1, true)
                    : ObterRegistroMunicipal(((Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Juridica)emitente.To<Emitente>()).RegistroMunicipal);
            // Registers the software-house identification with the component before any operation.
            _nfse.ConfigurarSoftwareHouse("SOFTWARE_HOUSE_CNPJ_PLACEHOLDER", "SOFTWARE_HOUSE_TOKEN_PLACEHOLDER");

            // Returned so Efetivar can pass the server NFe settings to the TX2 factory.
            return configuracaoNFe;
        }

        /// <summary>
        /// Appends "name=value;" to the component's extra-parameter string and ignores null or
        /// empty values. Parameters accumulate for the life of the instance, so later calls
        /// (queries, cancellation) add to what Configurar set and never replace it.
        /// </summary>
        public void AdicionarParametroExtra(string nome, string valor)
        {
            if (valor.IsNullOrEmpty())
                return;

            _nfse.ParametrosExtras += $"{nome}={valor};";
        }

        /// <summary>
        /// Creates the component from its registered COM class ID; any failure, including a missing
        /// registration, becomes a single "component not installed" message.
        /// </summary>
        private void CriarDependenciasComponente()
        {
            try
            {
                _nfse = null;

                var componentType = Marshal.GetTypeFromCLSID(new Guid("1C1B9C2E-E6F7-4ECA-AC16-3C925501D183"));
                _nfse = (NFSeX.spdNFSeX)Activator.CreateInstance(componentType);
            }
            catch (Exception)
            {
                throw new Exception("Componente da NFS-e não instalado!");
            }
        }

        /// <summary>
        /// Telematica needs only the digits of the registration; every other standard uses it as
        /// stored.
        /// </summary>
        private string ObterRegistroMunicipal(string registroMunicipal)
        {
            switch (_padraoNfse)
            {
                case PadraoNfse.Telematica:
                    return registroMunicipal.ApenasNumeros();
                default:
                    return registroMunicipal;
            }
        }

        /// <summary>
        /// Saves the TX2 for diagnosis, sends it only when the invoice has no protocol and is not
        /// marked for lookup by number, then polls when the send result is not final. Returns
        /// whatever TratarRetornoEnvio collected.
        /// </summary>
        private RetornoEnvio Enviar(NotaFiscalServico notaFiscalServico)
        {
            File.WriteAllText(Path.Combine(_pastaNFSeLog, $"{notaFiscalServico.SequenciaLote}.txt"), _arquivo);
            // Clearing here makes sure only returns from this send are wrapped and later read by
            // Efetivar.
            _retornosConsultaLote.Clear();

            if (string.IsNullOrEmpty(notaFiscalServico.Protocolo) && !notaFiscalServico.DeveConsultarPorNumero)
            {
                try
                {
                    _nfse.Enviar(_arquivo);
                }
                catch (Exception e)
                {
                    // When the component asks for a file refresh, it refreshes and sends once
                    // more; a second failure propagates.
                    if (e.Message.Contains("Utilize o método AtualizarArquivos"))
                    {
                        _nfse.AtualizarArquivos();
                        _nfse.Enviar(_arquivo);
                    }
                    else
                    {
                        throw;
                    }
                }
            }

            // Short-circuit order matters: TratarRetornoEnvio runs only for a fresh send. Existing
            // protocols, lookups by number, and sends still in processing go to polling: 10
            // attempts, 6 seconds apart.
            if (notaFiscalServico.DeveConsultarPorNumero || !notaFiscalServico.Protocolo.IsNullOrEmpty() || !TratarRetornoEnvio(notaFiscalServico))
            {
                ExecutarTentativas(() => ConsultarNota(notaFiscalServico), 10, 6);
            }

            return new RetornoEnvio(_retornosConsultaLote);
        }

        /// <summary>
        /// Reads the component's returns for a send or query. Only the first return is ever
        /// examined, because each branch returns or throws: ERRO throws, EMPROCESSAMENTO stores the
        /// protocol and returns false, a missing print XML returns false, and otherwise the return
        /// is parsed, saved and true is returned. No returns give false.
        /// </summary>
        private bool TratarRetornoEnvio(NotaFiscalServico notaFiscalServico)
        {
            LogNFSe.GerarLog("Tratar retorno envio");

            var qtdRetornoWS = _nfse.RetornoWS.Count();

            LogNFSe.GerarLog($"Quantidade de retornos: {qtdRetornoWS}");

            for (var i = 0; i < qtdRetornoWS; i++)
            {
                if (_nfse.RetornoWS.Items(i).Status == "ERRO")
                {
                    LogNFSe.GerarLog("Status ERRO");
                    throw new Exception("Erro no envio da NFS-e! Motivo: " + _nfse.RetornoWS.Items(i).Motivo);
                }

                if (_nfse.RetornoWS.Items(i).Status == "EMPROCESSAMENTO")
                {
                    LogNFSe.GerarLog("Status EM PROCESSAMENTO");

                    if (!string.IsNullOrEmpty(_nfse.RetornoWS.Items(i).Protocolo))
                    {
                        notaFiscalServico.SetarProtocolo(_nfse.RetornoWS.Items(i).Protocolo, _ambienteHomologacao, _nomeUsuario);
                    }

                    // Only the first in-processing response sets the send log, so later polling
                    // does not overwrite it.
                    if (_ultimoLogEnvio.IsNullOrEmpty())
                    {
                        _ultimoLogEnvio = _nfse.UltimoLogEnvio;
                    }

                    return false;
                }

                if (_nfse.RetornoWS.Items(i).XmlImpressao.IsNull())
                {
                    return false;
                }

                // An empty protocol in the return falls back to the invoice's stored one; the send
                // log captured earlier wins over the component's latest.
                var item = new RetornoConsultaLote(_nfse.RetornoWS.Items(i).Protocolo.IsNullOrEmpty() ? notaFiscalServico.Protocolo : _nfse.RetornoWS.Items(i).Protocolo,
                    _nfse.RetornoWS.Items(i).CNPJ, _nfse.RetornoWS.Items(i).InscricaoMunicipal,
                    _nfse.RetornoWS.Items(i).SerieRps,
                    _nfse.RetornoWS.Items(i).NumeroRps, _nfse.RetornoWS.Items(i).NumeroNFSe,
                    _nfse.RetornoWS.Items(i).DataEmissaoNFSe,
                    _nfse.RetornoWS.Items(i).CodVerificacao, _nfse.RetornoWS.Items(i).Situacao,
                    _nfse.RetornoWS.Items(i).DataCancelamento, _nfse.RetornoWS.Items(i).ChaveCancelamento,
                    _nfse.RetornoWS.Items(i).Tipo,
                    _nfse.RetornoWS.Items(i).Motivo, _nfse.RetornoWS.Items(i).XmlImpressao,
                    _nfse.RetornoWS.Items(i).DataAutorizacao, _ultimoLogEnvio.IsNullOrEmpty() ? _nfse.UltimoLogEnvio : _ultimoLogEnvio,
                    _nfse.UltimoLogResposta,
                    _arquivo);

                TratarRetornoConsultaNota(item);

                _retornosConsultaLote.Add(item);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Saves the authoritative XML, the sent RPS XML and the TX2 under the return's NFS-e
        /// number in the authorized folder for the emission year/month. A missing emission date
        /// uses the current month; write failures are only logged, while ForcarConsultaNota errors
        /// propagate.
        /// </summary>
        private void TratarRetornoConsultaNota(RetornoConsultaLote retornoConsultaLote)
        {
            var dataEmissaoNFSe = retornoConsultaLote.DataEmissao;
            var _dataEmissaoNFSe = dataEmissaoNFSe == DateTime.MinValue ? DateTime.Now : dataEmissaoNFSe;

            var pastaAutorizados = _geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.Saida_NFSe, _dataEmissaoNFSe.ToString("yyyyMM"));
            var xml = ForcarConsultaNota(retornoConsultaLote);

            try
            {
                System.IO.File.WriteAllText(Path.Combine(pastaAutorizados, retornoConsultaLote.NumeroNFSe + ".xml"), xml);
                System.IO.File.WriteAllText(Path.Combine(pastaAutorizados, retornoConsultaLote.NumeroNFSe + "_rps.xml"), retornoConsultaLote.XmlEnvio);
                System.IO.File.WriteAllText(Path.Combine(pastaAutorizados, retornoConsultaLote.NumeroNFSe + ".txt"), retornoConsultaLote.ArquivoTx2);
            }
            catch (Exception e)
            {
                LogNFSe.GerarLog("Salvar xml NFS-e erro: " + e.Message);
            }
        }

        /// <summary>
        /// Chooses the XML to keep: the raw response for FissLex_ISSWeb and TributosWeb, a fresh
        /// lookup by verification code for IIBrasil (when it returns a print XML), and the return's
        /// print XML otherwise.
        /// </summary>
        private string ForcarConsultaNota(RetornoConsultaLote retornoConsultaLote)
        {
            switch (_padraoNfse)
            {
                case PadraoNfse.FissLex_ISSWeb:
                case PadraoNfse.TributosWeb:
                    return retornoConsultaLote.XmlResposta;
                case PadraoNfse.IIBrasil:
                    LogNFSe.GerarLog("Forçar consulta da nota");

                    if (!retornoConsultaLote.CodigoVerificacao.IsNullOrEmpty())
                    {
                        LogNFSe.GerarLog($"Código de verificação: {retornoConsultaLote.CodigoVerificacao}");

                        ConsultarPorCodigoAutenticidade(retornoConsultaLote);

                        if (_nfse.RetornoWS.Items(0).XmlImpressao.IsNotNull())
                        {
                            LogNFSe.GerarLog("Retornou XML de impressão e vai substituir");
                            retornoConsultaLote.Xml = _nfse.RetornoWS.Items(0).XmlImpressao;

                            return retornoConsultaLote.Xml;
                        }
                    }

                    return retornoConsultaLote.Xml;
                default:
                    return retornoConsultaLote.Xml;
            }
        }

        /// <summary>
        /// O tempo máximo de consulta é dado pela quantidade de tentativas vezes o tempo entre as tentativas + 5
        /// Ex: Serão feitas 10 tentativas, consultando de 6 em 6 segundos, com 5 segundos de delay inicial
        /// O tempo de consulta máximo será: 10 tentativas * 6 segundos + 5 segundos = 65 segundos
        /// </summary>
        /// <param name="acao"></param>
        /// <param name="tentativas"></param>
        /// <param name="segundos"></param>
        private void ExecutarTentativas(Func<bool> acao, int tentativas, int segundos = 6)
        {
            // The fixed first wait gives the municipality time to process the lote before the
            // first query.
            Thread.Sleep(5000);

            for (int i = 0; i < tentativas; i++)
            {
                LogNFSe.GerarLog($"Consultar lote, tentativa: {i}");

                if (acao.Invoke())
                {
                    return;
                }

                Thread.Sleep(segundos * 1000);
            }

            // ExceptionConsultaNFSe is what Efetivar catches to decide on a catastrophic-failure
            // retry.
            throw new ExceptionConsultaNFSe($"Não foi possível executar {acao.Method.Name}. Tente novamente através da opção 'Ctrl+F8 - Transmitir NFSe'");
        }

        /// <summary>
        /// One polling attempt. Siappa and SistemasPublicos get extra query parameters, added again
        /// on each attempt. An invoice with a protocol is looked up by protocol first, and by
        /// number or RPS when that finds nothing or the component rejects the protocol-only query.
        /// </summary>
        private bool ConsultarNota(NotaFiscalServico notaFiscalServico)
        {
            if (_padraoNfse == PadraoNfse.SiappaTecnologia)
            {
                AdicionarParametroExtra("CodigoPreNota", notaFiscalServico.ObterCodigoVerificacao());
                AdicionarParametroExtra("EnvioEmail", "N");
                AdicionarParametroExtra("CodigoAtividade", notaFiscalServico.Itens?.FirstOrDefault()
                    ?.To<IItemDocumentoFiscalServico>()?.CodigoTributacaoMunicipio ?? string.Empty);
                AdicionarParametroExtra("MesNFSe", notaFiscalServico.DataHoraEmissao.Month.ToStringLeftZero(2));
                AdicionarParametroExtra("AnoNFSe", notaFiscalServico.DataHoraEmissao.Year.ToString());
            }

            if (_padraoNfse == PadraoNfse.SistemasPublicos)
            {
                AdicionarParametroExtra("RazaoSocial", _razaoSocialPrestador);
            }

            LogNFSe.GerarLog($"Protocolo da NFS-e: {notaFiscalServico.Protocolo}");

            if (!notaFiscalServico.Protocolo.IsNullOrEmpty())
            {
                try
                {
                    ConsultarPorProtocolo(notaFiscalServico);

                    if (TratarRetornoEnvio(notaFiscalServico))
                    {
                        return true;
                    }

                    return ConsultarPorOutrosParametros(notaFiscalServico);
                }
                catch (Exception e)
                {
                    LogNFSe.GerarLog($"Erro ao consultar por protocolo: {e.StackTrace}");

                    if (e.Message.Contains("Não foi informado nenhum parâmetro válido para esta consulta"))
                    {
                        return ConsultarPorOutrosParametros(notaFiscalServico);
                    }

                    throw;
                }
            }

            return ConsultarPorOutrosParametros(notaFiscalServico);
        }

        /// <summary>
        /// Exceptions are used as flow control: unless a lookup by number succeeds, an exception is
        /// thrown so that the catch falls through to a lookup by RPS. False only when the RPS
        /// lookup also finds nothing or fails, which lets the polling loop try again.
        /// </summary>
        private bool ConsultarPorOutrosParametros(NotaFiscalServico notaFiscalServico)
        {
            try
            {
                if (notaFiscalServico.DeveConsultarPorNumero)
                {
                    ConsultarPorNumeroNota(notaFiscalServico);

                    if (TratarRetornoEnvio(notaFiscalServico))
                    {
                        return true;
                    }
                }

                throw new Exception();
            }
            catch (Exception e)
            {
                LogNFSe.GerarLog($"Erro ao consultar por número da nota: {e.StackTrace}");

                try
                {
                    ConsultarPorRps(notaFiscalServico);

                    if (TratarRetornoEnvio(notaFiscalServico))
                    {
                        return true;
                    }

                    throw new Exception();
                }
                catch (Exception ex)
                {
                    LogNFSe.GerarLog($"Erro ao consultar por RPS: {ex.StackTrace}");

                    return false;
                }
            }
        }

        private void ConsultarPorProtocolo(NotaFiscalServico notaFiscalServico)
        {
            LogNFSe.GerarLog($"Consultar por protocolo: {notaFiscalServico.Protocolo}");

            // The component's query takes five positional values; only the last, the protocol, is
            // filled here.
            _nfse.Consultar("", "", "", "", notaFiscalServico.Protocolo);
        }

        private void ConsultarPorNumeroNota(NotaFiscalServico notaFiscalServico)
        {
            LogNFSe.GerarLog($"Consultar Por Número Nota: {notaFiscalServico.Numero}");

            // Lookup by NFS-e number in the first position only.
            _nfse.Consultar(notaFiscalServico.Numero.ToString(), "", "", "", "");
        }

        private void ConsultarPorRps(NotaFiscalServico notaFiscalServico)
        {
            LogNFSe.GerarLog($"Consultar Por Rps: {notaFiscalServico.Numero}");

            // Lookup by number, RPS sequence, series and the fixed value "1".
            _nfse.Consultar(notaFiscalServico.Numero.ToString(),
                notaFiscalServico.SequenciaRps.ToString(),
                notaFiscalServico.Serie,
                "1", "");
        }

        private void ConsultarPorCodigoAutenticidade(RetornoConsultaLote retorno)
        {
            LogNFSe.GerarLog($"Consultar Por Codigo Autenticidade: {retorno.CodigoVerificacao}");

            // The verification code goes in the first position, where the other lookups pass the
            // number.
            _nfse.Consultar(retorno.CodigoVerificacao, "", "", "", "");
        }

        /// <summary>
        /// Waits a second, saves the invoice with whatever was set so far, counts the attempt and
        /// re-enters Efetivar, which creates a new component instance.
        /// </summary>
        private MovimentacaoDto ExecutarProcedimentoFalhaCatastrofica(NotaFiscalServico notaFiscalServico, string idEmpresa)
        {
            Thread.Sleep(1000);
            _movimentacaoRepositoryWrite.Update(notaFiscalServico);
            _tentativas += 1;

            return Efetivar(notaFiscalServico, idEmpresa, _nomeUsuario);
        }

        /// <summary>
        /// Cancelar nota fiscal de serviço
        /// </summary>
        /// <param name="historicoDto">Histórico de cancelamento</param>
        /// <param name="nomeUsuario">Nome do usuário que está manipulando a nota fiscal de serviço</param>
        /// <returns>Nota fiscal de serviço com o histórico de cancelamento</returns>
        public MovimentacaoDto Cancelar(HistoricoDto historicoDto, string idEmpresa, string nomeUsuario)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id,
                    HelperObjectId.TryParseReferencia(historicoDto.MovimentacaoReferencia)) as
                NotaFiscalServico;

            // An unsupported-operation error does not abort cancellation: its last message is
            // added to the observation and the cancellation history is still recorded and saved.
            try
            {
                ExecutarCancelamentoTecnospeed(historicoDto, idEmpresa, movimentacao);
            }
            catch (ExceptionOperacaoNaoSuportada exception)
            {
                historicoDto.Observacao += $"\n{exception.GetLastException().Message}";
            }

            movimentacao.AdicionarHistorico(historicoDto.Morfar(nomeUsuario));

            _movimentacaoRepositoryWrite.Update(movimentacao);

            return movimentacao.ProjectedAsDto();
        }

        /// <summary>
        /// Configures the component, picks the text to send as the reason, gets the cancellation
        /// key and calls the component-level Cancelar. ABRASF and PublicaSoftware return before
        /// contacting the municipality, so only the local history is recorded.
        /// </summary>
        private void ExecutarCancelamentoTecnospeed(HistoricoDto historicoDto, string idEmpresa, NotaFiscalServico movimentacao)
        {
            Configurar(idEmpresa);

            string observacao;

            switch (_padraoNfse)
            {
                case PadraoNfse.ABRASF:
                case PadraoNfse.PublicaSoftware:
                    return;
                case PadraoNfse.SimplISS:
                case PadraoNfse.SimplISS_2_0:
                    // SimplISS sends the reason code instead of free text; the standards below
                    // send the observation without accents or diacritics.
                    observacao = historicoDto.MotivoCancelamento.ToString();
                    break;
                case PadraoNfse.NF2:
                case PadraoNfse.SistemasPublicos:
                case PadraoNfse.BRxISS:
                case PadraoNfse.PadraoNacional:
                    observacao = historicoDto.Observacao.RemoverAcentos(false).RemoveDiacritics();
                    break;
                default:
                    observacao = historicoDto.Observacao;
                    break;
            }

            string chaveCancelamento;

            // SalvadorBA queries the invoice first and cancels with the key from that fresh
            // return; others use the key stored at issuance.
            if (_padraoNfse == PadraoNfse.SalvadorBA)
            {
                ConsultarNota(movimentacao);
                chaveCancelamento = _retornosConsultaLote?.FirstOrDefault()?.ChaveCancelamento ?? string.Empty;
            }
            else
            {
                chaveCancelamento = movimentacao.To<NotaFiscalServico>()?.ChaveCancelamento ?? string.Empty;
            }

            Cancelar(chaveCancelamento, movimentacao, observacao);
        }

        /// <summary>
        /// Adds the reason and standard-specific extra parameters, then asks the component to
        /// cancel and processes its returns. A reason of "0" is not sent as motivocancelamento, and
        /// GovBrAsp, BRxISS and PadraoNacional send it as MotivoCancelamento instead.
        /// </summary>
        private void Cancelar(string chaveCancelamento, NotaFiscalServico notaFiscalServico, string motivoCancelamento)
        {
            if (!motivoCancelamento.Equals("0") &&
                _padraoNfse != PadraoNfse.GovBrAsp &&
                _padraoNfse != PadraoNfse.BRxISS &&
                _padraoNfse != PadraoNfse.PadraoNacional)
                AdicionarParametroExtra("motivocancelamento", motivoCancelamento);

            switch (_padraoNfse)
            {
                case PadraoNfse.Blumenau:
                    AdicionarParametroExtra("CodigoCancelamento", "0.1");
                    break;
                case PadraoNfse.eGoverneISS:
                    AdicionarParametroExtra("Lote", notaFiscalServico.SequenciaLote.ToString());
                    break;
                case PadraoNfse.IPMBarbacenaMG:
                    var configuracoes = _configuracaoRepositoryRead.Get(notaFiscalServico.EmpresaReferencia.ToString());
                    // IPMBarbacenaMG uses up the next RPS sequence number as its cancellation PAS
                    // number.
                    var sequenciaRpsNfse = _sequenciaMovimentacaoRepositoryWrite.Proximo(configuracoes.Saida.SequenciaRpsNfse.ReferenciaObjectId);
                    AdicionarParametroExtra("NumeroPasNf", sequenciaRpsNfse.ToString());
                    break;
                case PadraoNfse.PlanoDiretor:
                    AdicionarParametroExtra("CodigoVerificacao", notaFiscalServico.ObterCodigoVerificacao());
                    break;
                case PadraoNfse.SiappaTecnologia:
                    AdicionarParametroExtra("CodigoPreNota", notaFiscalServico.ObterCodigoVerificacao());
                    AdicionarParametroExtra("EnvioEmail", "N");
                    AdicionarParametroExtra("CodigoAtividade", notaFiscalServico.Itens?.FirstOrDefault()
                        ?.To<IItemDocumentoFiscalServico>()?.CodigoTributacaoMunicipio ?? string.Empty);
                    AdicionarParametroExtra("MesNFSe", notaFiscalServico.DataHoraEmissao.Month.ToStringLeftZero(2));
                    AdicionarParametroExtra("AnoNFSe", notaFiscalServico.DataHoraEmissao.Year.ToString());
                    break;
                case PadraoNfse.SalvadorBA:
                    AdicionarParametroExtra("ChaveAcesso", notaFiscalServico.ChaveAcesso);
                    AdicionarParametroExtra("SerieNFSe", _senha);
                    break;
                case PadraoNfse.GovBrAsp:
                case PadraoNfse.BRxISS:
                case PadraoNfse.PadraoNacional:
                    AdicionarParametroExtra("MotivoCancelamento", motivoCancelamento);
                    break;
            }

            try
            {
                _nfse.CancelarNota(chaveCancelamento);
                TratarRetornoCancelamento(notaFiscalServico);
            }
            catch (Exception e)
            {
                // After refreshing its files the component is not called again here; the user is
                // asked to repeat the cancellation.
                if (e.Message.Contains("Utilize o método AtualizarArquivos"))
                {
                    _nfse.AtualizarArquivos();
                    throw new Exception("Arquivos atualizados. Faça uma nova tentativa de cancelamento.");
                }

                if (e.Message.Contains("Essa operação não é suportada para esta cidade"))
                {
                    // For IIBrasil an unsupported cancellation is checked by query: if the invoice
                    // is already cancelled, its authorized XML is copied as "<number>-canc.xml"
                    // and moved into the cancelled folder; otherwise the user must cancel at the
                    // portal.
                    if (_padraoNfse == PadraoNfse.IIBrasil)
                    {
                        ConsultarNota(notaFiscalServico);

                        if (_retornosConsultaLote.FirstOrDefault().Situacao.Equals("CANCELADA"))
                        {
                            var pastaCanceladas = _geradorArquivos.ObterPastaCanceladasAnoMes(TipoDocumento.Saida_NFSe, notaFiscalServico.DataHoraEmissao.ToString("yyyyMM"));
                            var pathAutorizados = _geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.Saida_NFSe, notaFiscalServico.DataHoraEmissao.ToString("yyyyMM"));
                            var xml = File.ReadAllText(Path.Combine(pathAutorizados, $"{notaFiscalServico.Numero}.xml"));
                            File.WriteAllText(Path.Combine(pastaCanceladas, $"{notaFiscalServico.Numero}-canc.xml"), xml);
                            _geradorArquivos.MoverXml(pathAutorizados, pastaCanceladas, $"{notaFiscalServico.Numero}.xml");
                        }
                        else
                        {
                            throw new Exception("Essa operação não é suportada para esta cidade. \nA nota deverá ser cancelada através do portal da prefeitura. \nApós o cancelamento ser efetivado, deverá ser cancelada no sistema");
                        }
                    }
                    else
                    {
                        // Other standards raise ExceptionOperacaoNaoSuportada, which the public
                        // Cancelar absorbs into the history observation.
                        throw new ExceptionOperacaoNaoSuportada("Essa operação não é suportada para esta cidade. \nA nota deverá ser cancelada através do portal da prefeitura.");
                    }

                    return;
                }

                if (e.Message.Contains("Número do PAS fora da sequência esperada") ||
                    e.Message.Contains("O número do RPS informado está fora da sequência"))
                {
                    // Fixes the RPS sequence from the message; unless the standard is Saatri, the
                    // error is still rethrown afterwards.
                    CorrigirSequenciaRps(notaFiscalServico, e);
                }

                // Saatri gets a second cancellation attempt after any failure not handled above.
                if (_padraoNfse == PadraoNfse.Saatri)
                {
                    _nfse.CancelarNota(chaveCancelamento);
                    TratarRetornoCancelamento(notaFiscalServico);

                    return;
                }

                throw;
            }
        }

        /// <summary>
        /// Walks the component's cancellation returns. For the Internet standard a query with a
        /// cancellation marker is made first. Texts meaning "already cancelled" end with a query;
        /// ERRO or in-processing statuses throw unless the reason is "xml vazio"; otherwise the
        /// response is saved as the cancellation XML for each return.
        /// </summary>
        private void TratarRetornoCancelamento(NotaFiscalServico movimentacao)
        {
            LogNFSe.GerarLog("Tratar retorno cancelamento");

            if (_padraoNfse == PadraoNfse.Internet)
            {
                AdicionarParametroExtra("Cancelamento", "CANCELAMENTO");
                ConsultarNota(movimentacao);
            }

            var qtdRetornoWS = _nfse.RetornoWS.Count();

            LogNFSe.GerarLog($"Quantidade de retornos: {qtdRetornoWS}");

            for (int i = 0; i < qtdRetornoWS; i++)
            {
                var item = _nfse.RetornoWS.Items(i);

                if (item.IsNull())
                {
                    LogNFSe.GerarLog($"Retorno {i} nao preenchido pelo componente");
                    continue;
                }

                var status = item.Status ?? string.Empty;
                // Reasons are matched without accents and in lower case, so the phrase list below
                // is written that way.
                var motivo = item.Motivo.RemoverAcentos(false).ToLower();

                LogNFSe.GerarLog($"Status: {status} Motivo: {item.Motivo}");

                // Any of these phrases, or the code p9999, counts as already cancelled: the
                // invoice is queried and processing stops without saving a cancellation XML.
                if (motivo.Contains("ja esta cancelada") ||
                    motivo.Contains("ja foi cancelada") ||
                    motivo.Contains("nfse ja cancelada nao e possivel cancelar") ||
                    motivo.Contains("ja encontra-se cancelada") ||
                    motivo.Contains("nota fiscal ja consta como cancelada") ||
                    motivo.Contains("situacao atual cancelada") ||
                    motivo.Contains("nota fiscal ja cancelada") ||
                    motivo.Contains("ja com status cancelada") ||
                    motivo.Contains("p9999"))
                {
                    ConsultarNota(movimentacao);

                    return;
                }
                else if (status == "ERRO" || status == "EMPROCESSAMENTO")
                {
                    ValidarCancelamentoEmAnaliseDoFiscoMunicipal();

                    // "xml vazio" is the single error reason that still falls through to saving
                    // the cancellation XML.
                    if (!motivo.Equals("xml vazio"))
                    {
                        throw new Exception("Erro no cancelamento da NFS-e! Motivo: " + item.Motivo);
                    }
                }

                ProcessarXmlCancelamento(movimentacao);
            }
        }

        /// <summary>
        /// For GINFES standards only, a last response mentioning review by the municipal tax office
        /// becomes an unsupported-operation exception, so the caller records the history with that
        /// notice instead of failing.
        /// </summary>
        private void ValidarCancelamentoEmAnaliseDoFiscoMunicipal()
        {
            if (_padraoNfse != PadraoNfse.GINFES && _padraoNfse != PadraoNfse.GINFES_Inconsistente)
            {
                return;
            }

            if (!ObterUltimaResposta().RemoverAcentos(false).ToLower().Contains("analise do fisco municipal"))
            {
                return;
            }

            LogNFSe.GerarLog("Cancelamento encaminhado para análise do fisco municipal");
            throw new ExceptionOperacaoNaoSuportada("O cancelamento foi enviado e aguarda análise do fisco municipal. \nO contribuinte será comunicado via sistema.");
        }

        private string ObterUltimaResposta()
        {
            try
            {
                // The component's last response file is read as ISO-8859-1; a read error is logged
                // and yields an empty string, so the phrase check simply finds nothing.
                return File.ReadAllText(_nfse.UltimoLogResposta, Encoding.GetEncoding("ISO-8859-1"));
            }
            catch (Exception ex)
            {
                LogNFSe.GerarLog("Nao foi possivel ler o retorno do webservice: " + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Stores the component's last response as "&lt;number&gt;-canc.xml" in the cancelled
        /// folder for the emission year/month and moves the authorized "&lt;number&gt;.xml" there
        /// too.
        /// </summary>
        private void ProcessarXmlCancelamento(NotaFiscalServico movimentacao)
        {
            var conteudoXml = File.ReadAllText(_nfse.UltimoLogResposta, Encoding.GetEncoding("ISO-8859-1"));
            var pastaCanceladas = _geradorArquivos.ObterPastaCanceladasAnoMes(TipoDocumento.Saida_NFSe, movimentacao.DataHoraEmissao.ToString("yyyyMM"));

            File.WriteAllText(Path.Combine(pastaCanceladas, $"{movimentacao.Numero}-canc.xml"), conteudoXml);

            var pastaAutorizados = _geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.Saida_NFSe, movimentacao.DataHoraEmissao.ToString("yyyyMM"));

            _geradorArquivos.MoverXml(pastaAutorizados, pastaCanceladas, $"{movimentacao.Numero}.xml");
        }

        /// <summary>
        /// Configures the component and returns the printed invoice as PDF bytes, releasing the
        /// component afterwards.
        /// </summary>
        public byte[] ObterImpresso(MovimentacaoDto dto, string idEmpresa)
        {
            Configurar(idEmpresa);

            try
            {
                string numeroNFSe;

                switch (_padraoNfse)
                {
                    // SimplISS files were saved under the returned access key (Efetivar treats
                    // that standard's returned number as the key), so the key is the file name
                    // here.
                    case PadraoNfse.SimplISS:
                    case PadraoNfse.SimplISS_2_0:
                        numeroNFSe = dto.ChaveAcesso;
                        break;
                    default:
                        numeroNFSe = dto.Numero.ToString();
                        break;
                }

                return ObterArquivoPdf(numeroNFSe, dto, idEmpresa);
            }
            finally
            {
                _nfse = null;
            }
        }

        /// <summary>
        /// The PDF is written to the log folder as "&lt;number&gt;_&lt;idEmpresa&gt;.pdf" and then
        /// read back.
        /// </summary>
        private byte[] ObterArquivoPdf(string numeroNFSe, MovimentacaoDto dto, string idEmpresa)
        {
            return GerarArquivo(
                ObterArquivoXml(numeroNFSe, dto.DataHoraEmissao),
                ObterArquivoRps(numeroNFSe, dto.DataHoraEmissao),
                ObterArquivoTx2(numeroNFSe, dto.DataHoraEmissao),
                Path.Combine(_pastaNFSeLog, $"{numeroNFSe}_{idEmpresa}.pdf"), dto);
        }

        /// <summary>
        /// Looks in the authorized folder first, then in the cancelled one. The listed standards
        /// keep the plain "&lt;number&gt;.xml" name there, the rest use "&lt;number&gt;-canc.xml";
        /// a file missing in both places throws.
        /// </summary>
        private string ObterArquivoXml(string numeroNFSe, DateTime dataNFSe)
        {
            var xml = Path.Combine(_geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.Saida_NFSe, dataNFSe.ToString("yyyyMM")), numeroNFSe + ".xml");
            if (File.Exists(xml))
            {
                return xml;
            }

            var pathCanceladas = _geradorArquivos.ObterPastaCanceladasAnoMes(TipoDocumento.Saida_NFSe, dataNFSe.ToString("yyyyMM"));

            xml = _padraoNfse == PadraoNfse.CTA ||
                  _padraoNfse == PadraoNfse.Tecnosistemas ||
                  _padraoNfse == PadraoNfse.ThemaTecnologia ||
                  _padraoNfse == PadraoNfse.IssTecnologia ||
                  _padraoNfse == PadraoNfse.Itagui ||
                  _padraoNfse == PadraoNfse.SIMPLISS3 ||
                  _padraoNfse == PadraoNfse.IssCuritiba ||
                  _padraoNfse == PadraoNfse.IssGoiania ||
                  _padraoNfse == PadraoNfse.Betha ||
                  _padraoNfse == PadraoNfse.Fiorilli ? Path.Combine(pathCanceladas, numeroNFSe + ".xml") : Path.Combine(pathCanceladas, numeroNFSe + "-canc.xml");
            if (!File.Exists(xml))
            {
                throw new Exception($"Arquivo XML da NFS-e {numeroNFSe} não encontrado!");
            }

            return xml;
        }

        /// <summary>
        /// Returns the path of the saved RPS XML, or an empty string when it is missing or the
        /// folder lookup fails, so printing can go on without it.
        /// </summary>
        private string ObterArquivoRps(string numeroNFSe, DateTime dataNFSe)
        {
            try
            {
                var path = _geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.Saida_NFSe, dataNFSe.ToString("yyyyMM"));
                var rps = Path.Combine(path, numeroNFSe + "_rps.xml");
                return File.Exists(rps) ? rps : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same rule for the saved TX2: an empty string means no TX2 is passed to the printer.
        /// </summary>
        private string ObterArquivoTx2(string numeroNFSe, DateTime dataNFSe)
        {
            try
            {
                var pasta = _geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.Saida_NFSe, dataNFSe.ToString("yyyyMM"));
                var pathArquivoTx2 = Path.Combine(pasta, numeroNFSe + ".txt");

                return File.Exists(pathArquivoTx2) ? pathArquivoTx2 : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private byte[] GerarArquivo(string caminhoArquivoXml, string caminhoArquivoRps, string caminhoArquivoTx2, string nomeArquivoPdf, MovimentacaoDto dto)
        {
            var xml = File.ReadAllText(caminhoArquivoXml);
            var rps = string.Empty;

            if (!string.IsNullOrEmpty(caminhoArquivoRps))
            {
                // The RPS XML is read as ISO-8859-1; the main XML and the TX2 use
                // File.ReadAllText's default decoding.
                rps = File.ReadAllText(caminhoArquivoRps, Encoding.GetEncoding("ISO-8859-1"));
            }

            var tx2 = string.Empty;

            if (!string.IsNullOrEmpty(caminhoArquivoTx2))
            {
                tx2 = File.ReadAllText(caminhoArquivoTx2);

                // SiCOM and Coplan prints need one extra TX2 line, with federal withholding or the
                // service date, appended only when a TX2 exists.
                if (_padraoNfse == PadraoNfse.SiCOM)
                {
                    tx2 += $"{Environment.NewLine}RetencoesFederais={dto.TotalDeducoesServicosCalculado}";
                }

                if (_padraoNfse == PadraoNfse.Coplan)
                {
                    tx2 += $"{Environment.NewLine}DataPrestacaoServico={dto.DataHoraExecucao:dd/MM/yyyy HH:mm:ss}";
                }
            }

            try
            {
                // Only the listed standards pass the RPS XML to the PDF export; the rest pass an
                // empty RPS.
                switch (_padraoNfse)
                {
                    case PadraoNfse.Coplan:
                    case PadraoNfse.SiCOM:
                    case PadraoNfse.FissLex_ISSWeb:
                    case PadraoNfse.Internet:
                    case PadraoNfse.TributosWeb:
                    case PadraoNfse.IIBrasil:
                    case PadraoNfse.Rodizio_ISSWeb:
                    case PadraoNfse.SaFiscal:
                        _nfse.ExportarImpressaoParaPDF(xml, rps, tx2, nomeArquivoPdf);
                        break;
                    default:
                        _nfse.ExportarImpressaoParaPDF(xml, string.Empty, tx2, nomeArquivoPdf);
                        break;
                }
            }
            catch (Exception e)
            {
                // After a file refresh the export is repeated once with the same per-standard
                // rule.
                if (e.Message.Contains("Utilize o método AtualizarArquivos"))
                {
                    _nfse.AtualizarArquivos();

                    switch (_padraoNfse)
                    {
                        case PadraoNfse.Coplan:
                        case PadraoNfse.SiCOM:
                        case PadraoNfse.FissLex_ISSWeb:
                        case PadraoNfse.Internet:
                        case PadraoNfse.IIBrasil:
                        case PadraoNfse.Rodizio_ISSWeb:
                        case PadraoNfse.SaFiscal:
                            _nfse.ExportarImpressaoParaPDF(xml, rps, tx2, nomeArquivoPdf);
                            break;
                        default:
                            _nfse.ExportarImpressaoParaPDF(xml, string.Empty, tx2, nomeArquivoPdf);
                            break;
                    }
                }
                else
                {
                    // Other export failures are retried with all inputs, then without the TX2,
                    // then without the main XML; an error from the last try propagates.
                    try
                    {
                        _nfse.ExportarImpressaoParaPDF(xml, rps, tx2, nomeArquivoPdf);
                    }
                    catch (Exception)
                    {
                        try
                        {
                            _nfse.ExportarImpressaoParaPDF(xml, rps, string.Empty, nomeArquivoPdf);
                        }
                        catch (Exception)
                        {
                            _nfse.ExportarImpressaoParaPDF(string.Empty, rps, tx2, nomeArquivoPdf);
                        }
                    }
                }
            }

            // The PDF is read back from disk as the method's result.
            using (var ms = new MemoryStream(File.ReadAllBytes(nomeArquivoPdf)))
            {
                ms.Position = 0;
                return ms.ToArray();
            }
        }

        #endregion

        #region Metodos V2

        /// <summary>
        /// Creates, but does not send, one invoice per service line of each selected contract, all
        /// with the same issue and execution timestamp. Each line takes its item from the caller's
        /// list by product, price and, when the contract has a technician, that technician;
        /// non-service lines are skipped. Returns the new ids.
        /// </summary>
        public RetornoEnvioNFSeDto GerarNotasFiscaisServicoContratos(IEnumerable<string> contratosReferencia, IEnumerable<ItemDto> servicos, IUsuarioIdentity usuarioIdentity)
        {
            var notas = new List<NotaFiscalServico>();

            var financeiro = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa).Financeiro;
            var contratos = _gestaoContratoRepositoryRead.Find(GestaoContratoSpecification.PorId(contratosReferencia.Select(x => HelperObjectId.TryParseReferencia(x)).ToArray())).ToListEmptyWhenNull();
            var empresas = _pessoaRepositoryRead.GetIn(x => x.Id, contratos.Select(x => x.EmpresaReferencia).Distinct());
            var dataAtual = DateTime.Now;

            foreach (var contrato in contratos)
            {
                foreach (var servicoContrato in ServicoContratoProjection.ProjectedAsCollectionDto(contrato.ServicosContrato))
                {
                    // Only products marked as services become invoice lines.
                    if (!servicoContrato.ProdutoServicoEmpresa.ProdutoServico.IsServico)
                        continue;

                    var itemDto = servicos.FirstOrDefault(x => x.ProdutoServicoEmpresaReferencia.Equals(servicoContrato.ProdutoServicoEmpresaReferencia) &&
                                                               x.PrecoUnitario.Equals(servicoContrato.Valor) && (HelperObjectId.IsDefaultOrEmpty(contrato.TecnicoReferencia) ||
                                                               x.TecnicoResponsavel.Id.Equals(contrato.TecnicoReferencia.ToString())));

                    var empresa = empresas.FirstOrDefault(x => x.Id.Equals(contrato.EmpresaReferencia));
                    var pessoa = contrato.GetPessoa();

                    var notaFiscal = FluentFactory<MovimentacaoFactory>.Init()
                        .SetarTipo(TipoMovimentacao.NFSe)
                        .SetarDataHoraEmissao(dataAtual)
                        .SetarDataHoraExecucao(dataAtual)
                        .SetarPessoa(pessoa.ObterPessoaHistorico())
                        .SetarEmpresa(empresa.ObterPessoaHistorico())
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarModelo(new NotaFiscalPrestacaoServico())
                        .SetarGestaoContratoReferencia(contrato.Id.ToString())
                        .SetarObservacao(financeiro.AdicionarObservacaoContratoNfse.Valor ? contrato.Observacao : string.Empty)
                        .SetarPagamentoRecebimento(GerarRecebimentoContrato(contrato, pessoa, empresa, itemDto.TotalLiquido, usuarioIdentity))
                        .AdicionarItens(ItemProjection.Morfar(itemDto))
                        .Criar() as NotaFiscalServico;

                    notas.Add(notaFiscal);
                }
            }

            // Stored without transmission; Efetivar is called separately with the returned ids.
            _movimentacaoRepositoryWrite.Add(notas);

            return new RetornoEnvioNFSeDto()
            {
                MovimentacoesReferencia = notas.Select(n => n.Id.ToString()),
                Mensagem = string.Join(Environment.NewLine, new string[] { "Nota(s) fiscal(is) de serviço eletrônica gerada(s)!" })
            };
        }

        /// <summary>
        /// One parcel for the contract's service value, using the contract's plan, cost center,
        /// account and payment species, with interest and fine from the financial configuration.
        /// </summary>
        private IPagamentoRecebimento GerarRecebimentoContrato(GestaoContrato contrato, Pessoa pessoa, Pessoa empresa, decimal valor, IUsuarioIdentity usuario)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuario.IdEmpresa);
            var quantidadeDiasMes = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
            // A due day already past this month moves the due date to next month. Example: today
            // is day 20 and the due day is 10, so the parcel falls due on day 10 of next month.
            var proximoMes = contrato.DiaVencimentoFinanceiro < DateTime.Now.Day ? DateTime.Now.AddMonths(1) : DateTime.Now;

            var parcelaGestaoContrato = FluentFactory<ParcelaFactory>.Init()
                              .SetarDescricao($"Gerado pelo sistema - contrato nº {contrato.NumeroContrato}")
                              .SetarPessoa(pessoa)
                              .SetarValor(valor)
                              .SetarNomeUsuario(usuario.NomeUsuario)
                              .SetarEmpresa(empresa)
                              .SetarPlanoConta(contrato.PlanoConta)
                              .SetarCentroCusto(contrato.CentroCusto)
                              .SetarConta(contrato.Conta)
                              .SetarEspeciePagamento(contrato.EspeciePagamento)
                              .SetarGerarBoleto(contrato.EspeciePagamento.Codigo == 8 || contrato.EspeciePagamento.Codigo == 10)
                              .SetarVencimento(contrato.DiaVencimentoFinanceiro != 0 ? new DateTime(proximoMes.TryToDateTime().Year, proximoMes.TryToDateTime().Month, quantidadeDiasMes < contrato.DiaVencimentoFinanceiro ? quantidadeDiasMes : contrato.DiaVencimentoFinanceiro) : DateTime.Now.Date)
                              .SetarDataEmissao(DateTime.Now)
                              .SetarJuro(FluentFactory<JuroFactory>.Init()
                                  .SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor)
                                  .SetarPercentual(configuracao.Financeiro.PercentualJuro.Valor)
                                  .SetarTipo(configuracao.Financeiro.TipoCalculoJuro.Valor)
                                  .Criar())
                              .SetarMulta(FluentFactory<MultaFactory>.Init()
                                  .SetarPercentual(configuracao.Financeiro.PercentualMulta.Valor)
                                  .SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor)
                                  .Criar())
                              .Criar();

            var pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .AdicionarParcela(parcelaGestaoContrato)
                .Criar();

            return pagamentoRecebimento;
        }

        public void ConsultarNotasTomadas(IUsuarioIdentity usuarioIdentity)
        {

        }

        #endregion
    }
}
