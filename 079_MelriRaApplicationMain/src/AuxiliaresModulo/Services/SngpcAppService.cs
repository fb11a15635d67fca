/*
 * Builds SNGPC data for the caller's company: it saves and pages prescriptions (Receita), turns
 * purchase invoices, prescription sales and outgoing loss or transfer invoices in a date range
 * into one SNGPC XML message with a readable summary, and writes an inventory XML of lot
 * quantities as of a date. Every query is scoped to the company id taken from IUsuarioIdentity,
 * through specifications that wrap one another with the company filter innermost. Domain objects
 * are mapped into message body parts, and the message is serialized by the XmlSngpc that
 * XmlFileFactory creates right after its current factory is set. It also fills balance-report DTOs
 * with a company header plus repository items, and stores or lists SNGPC file records by hash and
 * transmission date. The only state is the injected repositories, apart from the static factory
 * set on XmlFileFactory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Inventario;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Application service for SNGPC prescriptions, files and reports; it holds no per-call state,
    /// so every method works from its arguments and the repositories alone.
    /// </summary>
    public class SngpcAppService : ISngpcAppService
    {
        private readonly IReceitaRepositoryWrite _receitaRepositoryWrite;
        private readonly IReceitaRepositoryRead _receitaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IEstoqueQuantidadeRepositoryRead _estoqueQuantidadeRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        /// <summary>
        /// Generic read and write repositories for stored SNGPC file records, used by
        /// SalvarArquivoSngpc (lookup by hash) and PesquisarPorDataTransmissao.
        /// </summary>
        private readonly IRepositoryRead<ArquivoSngpc> _arquivoSngpcRepositoryRead;
        private readonly IRepositoryWrite<ArquivoSngpc> _arquivoSngpcRepositoryWrite;

        /// <summary>
        /// Only stores the injected dependencies; it does no checks or other work.
        /// </summary>
        public SngpcAppService(IReceitaRepositoryWrite receitaRepositoryWrite, IReceitaRepositoryRead receitaRepositoryRead, 
                               IPessoaRepositoryRead pessoaRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, 
                               IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead, 
                               IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, 
                               IRepositoryRead<ArquivoSngpc> arquivoSngpcRepositoryRead, 
                               IRepositoryWrite<ArquivoSngpc> arquivoSngpcRepositoryWrite)
        {
            _receitaRepositoryWrite = receitaRepositoryWrite;
            _receitaRepositoryRead = receitaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _arquivoSngpcRepositoryRead = arquivoSngpcRepositoryRead;
            _arquivoSngpcRepositoryWrite = arquivoSngpcRepositoryWrite;
        }

        /// <summary>
        /// Maps the DTO to a Receita bound to the caller's company id, persists it, and returns a
        /// projection of that same entity instance.
        /// </summary>
        public async Task<ReceitaDto> Adicionar(ReceitaDto receitaDto, IUsuarioIdentity usuarioIdentity)
        {
            var receita = ReceitaProjection.Morfar(receitaDto, usuarioIdentity.IdEmpresa);

            await _receitaRepositoryWrite.AddAsync(receita);

            return ReceitaProjection.ProjectedAsDto(receita);
        }

        /// <summary>
        /// Same flow as Adicionar but updating; the company id given to the mapping comes from the
        /// identity, not from the DTO.
        /// </summary>
        public async Task<ReceitaDto> Atualizar(ReceitaDto receitaDto, IUsuarioIdentity usuarioIdentity)
        {
            var receita = ReceitaProjection.Morfar( receitaDto, usuarioIdentity.IdEmpresa);

            await _receitaRepositoryWrite.UpdateAsync(receita);

            return ReceitaProjection.ProjectedAsDto(receita);
        }

        /// <summary>
        /// Pages active prescriptions of the caller's company through Pesquisar; by default page 1
        /// holds 30 rows.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, 
                                                           short tamanho = 30)
        {
            var paginaDto = await Pesquisar(EntityEmpresaSpecification<Receita>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, 
                                            pagina, tamanho);

            return paginaDto;
        }

        /// <summary>
        /// Same as PesquisarAtivos but with the inactive-by-company specification.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, 
                                                             short tamanho = 30)
        {
            var paginaDto = await Pesquisar(EntityEmpresaSpecification<Receita>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, 
                                            pagina, tamanho);

            return paginaDto;
        }

        /// <summary>
        /// Shared paging query: the repository applies the specification plus the free-text
        /// informacao, and the page's list is projected to DTOs inside a page DTO.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Receita> specification, string informacao, short pagina, 
                                                      short tamanho)
        {
            // The sort key is DataPrescricao in ascending order, so the oldest prescriptions come
            // first.
            Expression<Func<Receita, object>> lambdaProximaData = receita => receita.DataPrescricao;

            var page = await _receitaRepositoryRead.Find(specification, informacao, pagina, tamanho, SortType.ASC, lambdaProximaData);

            return PaginaProjection.ProjectedAsDto(page, ReceitaProjection.ProjectedAsCollectionDto(page.Lista));
        }

        /// <summary>
        /// Runs three queries, then three loops in a fixed order (purchase entries, prescription
        /// sales, then losses and transfers), appending to the message body and to the summary list
        /// as it goes. The summary gets exactly one row per purchase document, per prescription and
        /// per outgoing invoice, even when that invoice adds no medicine lines. Any exception, such
        /// as a prescription without a prescriber, aborts the whole generation and returns no
        /// partial XML.
        /// </summary>
        public async Task<ResumoSngpcDto> GerarArquivo(GerarArquivoSngpcDto gerarArquivoSngpcDto, IUsuarioIdentity usuarioIdentity)
        {
            var resumo = new List<ItemResumoSngpcDto>();

            // Cast with as, so this is null when the company record isn't an Emitente; it is read
            // only for prescriptions sold to a legal entity.
            var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;

            // Active prescriptions of the company whose movement date falls between DataInicial
            // and DataFinal.
            var receitas = await _receitaRepositoryRead.FindAsync(ReceitaSpecification.PorMovimentacaoData
                                                                 (EntityEmpresaSpecification<Receita>.AtivoPorEmpresa(usuarioIdentity.
                                                                      IdEmpresa), gerarArquivoSngpcDto.DataInicial, gerarArquivoSngpcDto.DataFinal));

            // Purchase invoices (NotaFiscalCompra) that are concluded, have SNGPC medicine items
            // and an entry/exit datetime in the range, with PorConvertida given false.
            var movimentacoesEntrada = await _movimentacaoRepositoryRead.FindAsync
                                       (MovimentacaoSpecification.PorConvertida(MovimentacaoSpecification.PorItensMedicamentoSngpc
                                                                   (MovimentacaoSpecification.PorDataHoraEntradaSaida
                                                                   (MovimentacaoSpecification.PorSituacaoConcluido
                                                                   (MovimentacaoSpecification.PorTipo<NotaFiscalCompra>
                                                                   (EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa
                                                                      (usuarioIdentity.IdEmpresa))),
                                                                   gerarArquivoSngpcDto.DataInicial, gerarArquivoSngpcDto.DataFinal)), false));

            // Outgoing invoices (NotaFiscalEletronicaSaida or NotaFiscalManual) that are concluded
            // and have SNGPC medicine items and an SNGPC operation nature; unlike purchases they
            // are filtered by emission date.
            var movimentacoesEntradaSaida = await _movimentacaoRepositoryRead.FindAsync
                                       (MovimentacaoSpecification.PorConvertida(MovimentacaoSpecification.PorNaturezaOperacaoSngpc
                                                                   (MovimentacaoSpecification.PorItensMedicamentoSngpc
                                                                   (MovimentacaoSpecification.PorDataEmissao
                                                                   (MovimentacaoSpecification.PorSituacaoConcluido
                                                                   (MovimentacaoSpecification.OrPorTipo<NotaFiscalManual>
                                                                   (MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaSaida>
                                                                   (EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa
                                                                      (usuarioIdentity.IdEmpresa)))),
                                                                   gerarArquivoSngpcDto.DataInicial, gerarArquivoSngpcDto.DataFinal))), false));

            // The message period starts at midnight of DataInicial and ends at DataFinal passed
            // through ToFinalDia, while the queries above receive the raw dates.
            var mensagemSngpc = new MensagemSNGPC(gerarArquivoSngpcDto.CnpjEmitente, gerarArquivoSngpcDto.CpfResponsavelTecnico,
                                                  gerarArquivoSngpcDto.DataInicial.Date, gerarArquivoSngpcDto.DataFinal.ToFinalDia());

            // Entries that aren't DocumentoFiscal are skipped, because the invoice number,
            // emission date and parties are read from that type.
            foreach (var movimentacaoFiscal in movimentacoesEntrada.OfType<DocumentoFiscal>())
            {
                // The selector yields null for a lot with no positive quantity or a medicine not
                // marked Valido, so such a pair does not produce a MedicamentoEntrada.
                var medicamentos = RetornarMedicamento(movimentacaoFiscal, (medicamento, lote) =>
                {
                    if (lote.Quantidade <= 0) return null;
                    if (!medicamento.Valido) return null;

                    return new MedicamentoEntrada(medicamento.ClasseTerapeutica.Codigo, medicamento.RegistroMinisterioSaude,
                                                  lote.Numero, lote.Quantidade, medicamento.UnidadeMedidaMedicamento.Codigo);
                }
                  ).ToListEmptyWhenNull();

                // The entry note takes the supplier's CpfCnpj before the company's Cnpj; the
                // company is cast to JuridicaHistorico, so another Empresa type throws
                // InvalidCastException. The effective date comes from ObterDataEfetivacao, not
                // from the emission date.
                var entradaMedicamentos = new EntradaMedicamentos(new NotaFiscalEntradaMedicamento(movimentacaoFiscal.Numero,
                                                                                                    movimentacaoFiscal.DataHoraEmissao,
                                                                                                    movimentacaoFiscal.Pessoa.CpfCnpj,
                                                                                                    ((JuridicaHistorico)
                                                                                                     movimentacaoFiscal.Empresa).Cnpj),
                                                                  medicamentos, movimentacaoFiscal.ObterDataEfetivacao());

                mensagemSngpc.Corpo.AdicionarEntradaMedicamento(entradaMedicamentos);

                // The summary row reads like "<formatted document>-<name>" for the person and
                // "<type description> nº: <number>" for the movement.
                resumo.Add(new ItemResumoSngpcDto
                {
                    TipoItemResumoSngpc = TipoItemResumoSngpc.Entrada.RetornarDescricao(),
                    DataMovimentacao = movimentacaoFiscal.DataHoraEmissao,
                    PessoaMovimentacao = $"{movimentacaoFiscal.Pessoa.DocumentoFormatado}-{movimentacaoFiscal.Pessoa.Nome}",
                    DescricaoMovimentacao = $"{movimentacaoFiscal.Tipo.RetornarDescricao()} nº: {movimentacaoFiscal.Numero}"
                });
            }

            // Each prescription becomes exactly one consumer-sale block in the message.
            foreach (var receita in receitas)
            {
                // A non-empty CompradorCnpj marks a sale to a legal entity, which changes the
                // prescriber name and number and the buyer document below.
                var compraVendaPessoaJuridica = string.IsNullOrEmpty(receita.CompradorCnpj) == false;

                // A missing prescriber stops the whole file with a message naming the client and
                // patient, so the user can find and fix that prescription.
                if (receita.Prescritor.IsNull())
                    throw new Exception($"Será necessário indicar o prescritor na receita do cliente/paciente abaixo."
                                        + $"\n\nCliente: {receita.ClienteNome}\nPaciente: {receita.PacienteNome}");

                // For a legal-entity sale the prescriber name is the fixed text "Venda pessoa
                // jurídica" instead of the prescriber's real name.
                var nomePrescritor = compraVendaPessoaJuridica ? "Venda pessoa jurídica" : receita.PrescritorNome;

                // The emitente's AutorizacaoEspecialSimplificada replaces the prescriber number
                // only for a legal-entity sale where that field is filled; emitente is
                // dereferenced only in that case.
                var numeroPrescritor = compraVendaPessoaJuridica && !string.IsNullOrEmpty(emitente.AutorizacaoEspecialSimplificada) ? emitente.AutorizacaoEspecialSimplificada : receita.Prescritor.Numero;

                var prescritorMedicamento = new PrescritorMedicamento(nomePrescritor, numeroPrescritor,
                                                                         receita.Prescritor.TipoDocumentoPrescritor.Sigla,
                                                                         receita.Prescritor.Uf.Sigla);

                // For a person this is the client's RG number, or an empty string when there is no
                // RG; for a legal entity it is the buyer's CNPJ.
                var numeroRgComprador = compraVendaPessoaJuridica == false ? receita.ClienteRg?.Numero ?? string.Empty : receita.CompradorCnpj;

                // No buyer is sent for ReceitaMedicamentoControleEspecial. When ClienteRg is null,
                // the ?. chain short-circuits, so the issuing agency and UF are null and ToUpper
                // is never called.
                var compradorMedicamento = receita.TipoReceituario == TipoReceituario.ReceitaMedicamentoControleEspecial ? null :
                                            new CompradorMedicamento(receita.ClienteNome, numeroRgComprador, receita.ClienteRg?.OrgaoEmissor.ToUpper(),
                                                                     receita.ClienteRg?.Uf.Sigla);
                                                                    
                // Patient data is sent only for human use; for any other TipoUsoMedicamento the
                // patient is null.
                var pacienteMedicamento = receita.TipoUsoMedicamento == TipoUsoMedicamento.Humano ? 
                                          new PacienteMedicamento(receita.PacienteNome, receita.PacienteDataNascimento, 
                                                                receita.PacienteGenero.Codigo, receita.PacienteCodigoInternacionalDoencas) : null;

                // Medicines whose therapeutic class is NaoInformado are left out; each other
                // medicine keeps the lot and sale quantity recorded on the prescription, not stock
                // lots.
                var medicamentoVendas = receita.ReceitaMedicamentos.Where(a => a.ClasseTerapeutica.IsNot<NaoInformado>())
                                                                   .Select(x => new MedicamentoVenda(x.UsoProlongado.Sigla, x.RegistroMinisterioSaude,
                                                                    x.Lote, x.QuantidadeVenda, x.UnidadeMedidaMedicamento.Codigo)).ToList();
                // ReceitaMedicamento and ReceitaMedicamentoControleEspecial carry an empty
                // notification; every other prescription type sends its Notificacao number.
                var notificacao = (receita.TipoReceituario == TipoReceituario.ReceitaMedicamento ||
                                   receita.TipoReceituario == TipoReceituario.ReceitaMedicamentoControleEspecial) ? string.Empty : receita.Notificacao;

                // Both enums are cast to int, so their numeric values are what goes into the
                // message; reordering or renumbering them changes the file.
                var saidaMedicamentoVendaAoConsumidor = new SaidaMedicamentoVendaAoConsumidor((int)receita.TipoReceituario, notificacao,
                                                 receita.DataPrescricao, prescritorMedicamento, (int)receita.TipoUsoMedicamento,
                                                 compradorMedicamento, pacienteMedicamento, medicamentoVendas, receita.MovimentacaoData);

                mensagemSngpc.Corpo.AdicionarSaidaMedicamentoVendaAoConsumidor(saidaMedicamentoVendaAoConsumidor);
                
                // The summary shows the client and RG, with an empty RG when none is recorded, and
                // the prescription's own movement description.
                resumo.Add(new ItemResumoSngpcDto
                {
                    TipoItemResumoSngpc = TipoItemResumoSngpc.Saida.RetornarDescricao(),
                    DataMovimentacao = receita.MovimentacaoData,
                    PessoaMovimentacao = $"{receita.ClienteNome} RG: {(receita.ClienteRg?.Numero ?? string.Empty)}",
                    DescricaoMovimentacao = $"{receita.MovimentacaoDescricao}"
                });
            }

            // A movement whose operation nature implements ITipoMotivoPerdaSngpc is reported as a
            // loss; every other movement is reported as a transfer.
            foreach (var movimentacao in movimentacoesEntradaSaida)
            {
                if (movimentacao.To<IMovimentacaoNaturezaOperacao>().NaturezaOperacao is ITipoMotivoPerdaSngpc)
                {
                    // One MedicamentoPerda is built for each positive stock lot of each qualifying
                    // medicine item.
                    var medicamentos = RetornarMedicamento(movimentacao, (medicamento, lote) => new MedicamentoPerda
                    (medicamento.RegistroMinisterioSaude, lote.Numero, lote.Quantidade,
                                 medicamento.UnidadeMedidaMedicamento.Codigo));

                    foreach (var medicamento in medicamentos)
                    {
                        // Each lot gets its own loss block with a one-item list and the nature's
                        // SNGPC code. The date is DataHoraPerdaSngpc when
                        // To<NotaFiscalEletronicaSaida>() gives an object with that value,
                        // otherwise DataHoraEmissao (for example, for a manual invoice).
                        var saidaPerda = new SaidaMedicamentoPerda(movimentacao.To<IMovimentacaoNaturezaOperacao>().NaturezaOperacao
                                                                 .To<ITipoMotivoPerdaSngpc>().CodigoSngpc, new List<MedicamentoPerda>
                                                                 { medicamento }, movimentacao.To<NotaFiscalEletronicaSaida>()?.DataHoraPerdaSngpc
                                                                 ?? movimentacao.DataHoraEmissao);
                        mensagemSngpc.Corpo.AdicionarSaidaMedicamentoPerda(saidaPerda);
                    }
                }
                else
                {
                    // Transfers use the same per-lot expansion as losses, without the therapeutic
                    // class code.
                    var medicamentos = RetornarMedicamento(movimentacao, (medicamento, lote) => new MedicamentoTransferencia(medicamento.RegistroMinisterioSaude,
                                                                            lote.Numero, lote.Quantidade,
                                                                            medicamento.UnidadeMedidaMedicamento.Codigo));

                    foreach (var medicamento in medicamentos)
                    {
                        // One transfer block per lot. Unlike the entry note, the company's Cnpj
                        // comes before the other party's CpfCnpj here, and the emission datetime
                        // serves as both the note date and the block date.
                        var notaTransferencia = new SaidaMedicamentoTransferencia(new NotaFiscalTransferenciaMedicamento(movimentacao.Numero,
                                                                                    movimentacao.DataHoraEmissao, ((JuridicaHistorico) movimentacao.Empresa).Cnpj,
                                                                                    movimentacao.Pessoa.CpfCnpj), new List<MedicamentoTransferencia> { medicamento },
                                                                                    movimentacao.DataHoraEmissao);

                        mensagemSngpc.Corpo.AdicionarSaidaMedicamentoTransferencia(notaTransferencia);
                    }
                }

                // The summary row is added after either branch, once per movement, whatever the
                // number of lots.
                resumo.Add(new ItemResumoSngpcDto
                {
                    TipoItemResumoSngpc = TipoItemResumoSngpc.Perda_Transferencia.RetornarDescricao(),
                    DataMovimentacao = movimentacao.DataHoraEmissao,
                    PessoaMovimentacao = $"{movimentacao.Pessoa.DocumentoFormatado}-{movimentacao.Pessoa.Nome}",
                    DescricaoMovimentacao = $"{movimentacao.Tipo.RetornarDescricao()} nº: {movimentacao.Numero}"
                });
            }

            // XmlFileFactory keeps its current factory in shared static state, so it is set right
            // before Create; the result is cast with as to XmlSngpc.
            XmlFileFactory.SetCurrent(new XmlSngpcFileFactory());

            var xmlSngpc = XmlFileFactory.Create() as XmlSngpc;

            return new ResumoSngpcDto
            {
                Xml = xmlSngpc.ToXml(mensagemSngpc),
                Resumo = resumo
            };

        }

        /// <summary>
        /// Keeps the items whose product is a MedicamentoHistorico with a class other than
        /// NaoInformado, then expands each into its stock-movement lots with a positive quantity
        /// that implement IItemEstoqueLote, and calls func once per such lot. For example, an item
        /// whose lots hold 5, 0 and 3 units gives two results. Both lists are materialized, so func
        /// runs once, right away, instead of on every enumeration.
        /// </summary>
        private IEnumerable<T> RetornarMedicamento<T>(Movimentacao movimentacao, Func<MedicamentoHistorico, IItemEstoqueLote, T> func)
        {
            return movimentacao.Itens.Where(x => x.ProdutoServico is MedicamentoHistorico
                            && (x.ProdutoServico as MedicamentoHistorico).ClasseTerapeutica.IsNot<NaoInformado>())
                            .SelectMany(item =>
                             {
                                 var medicamento = item.ProdutoServico as MedicamentoHistorico;
                                 var estoqueMovimentacao = item.To<IItemProduto>().EstoqueMovimentacao as EstoqueBaseMovimentacao;

                                 // Items with no EstoqueBaseMovimentacao add nothing rather than
                                 // failing.
                                 if (estoqueMovimentacao.IsNull()) return Enumerable.Empty<T>();

                                 return estoqueMovimentacao.Lista.Where(x => x.Quantidade > 0).OfType<IItemEstoqueLote>()
                                                                                                     .Select(x => func(medicamento, x)).ToList();

                             }).ToList();
        }

        /// <summary>
        /// Runs all its work synchronously inside Task.Factory.StartNew and returns the inventory
        /// XML. Products come from the company view (filtered with usuarioIdentity): active ones
        /// included on or before Data, medicines only, class not NaoInformado. Quantities are
        /// computed from stock movements up to the end of that day rather than read from the lots.
        /// </summary>
        public async Task<string> GerarInventario(GerarInventarioSngpcDto gerarArquivoSngpcDto, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications
                                                                              .PorClasseTerapeuticaDiferenteNaoInformado(ProdutoServicoSpecifications
                                                                              .PorMedicamento(ProdutoServicoSpecifications
                                                                              .AtivoPorDataInclusaoMenorIgual(gerarArquivoSngpcDto.Data))), 
                                                                              usuarioIdentity)
                                                                              .OfType<ProdutoEmpresa>()
                                                                              .ToListEmptyWhenNull();

                // One stock reference per product, used to query moved quantities for all products
                // at once.
                var referenciasEstoque = produtosEmpresa.Select(x => x.EstoqueReferencia);

                var itensMovimentados = _estoqueQuantidadeRepositoryRead.ObterQuantidadeMovimentadaItem(referenciasEstoque,
                                                                                                 gerarArquivoSngpcDto.Data.ToFinalDia()).ToListEmptyWhenNull();

                // Unlike GerarArquivo, the inventory header gets Data unchanged, with no time
                // truncation.
                var mensagemSngpc = new MensagemSNGPCInventario(gerarArquivoSngpcDto.CnpjEmitente, gerarArquivoSngpcDto.CpfResponsavelTecnico, gerarArquivoSngpcDto.Data);

                foreach (var produtoEmpresa in produtosEmpresa)
                {
                    // Products whose stock isn't an EstoqueLote end up with a null lot list and
                    // are skipped below.
                    var estoqueLote = produtoEmpresa.Estoque.To<EstoqueLote>();
                    var lotes = estoqueLote?.Itens.OfType<IItemEstoqueLote>().ToListEmptyWhenNull();

                    if (lotes == null) continue;

                    foreach (var itemEstoqueLote in lotes)
                    {
                        // Matches the lot Id against EstoqueReferencia with a linear search, so
                        // the cost grows with lots times movement rows. For example, a lot whose
                        // movements sum to 12 is reported as 12, whatever the lot itself records.
                        var itemEstoque = itensMovimentados.FirstOrDefault(a => a.EstoqueReferencia.Equals(itemEstoqueLote.Id));

                        // Lots with no movement row, or with a total of zero or less, are left out
                        // of the inventory.
                        if (itemEstoque == null || itemEstoque.Quantidade <= 0) continue;

                        // The query restricts products to medicines, which this cast relies on to
                        // read the class, registration and unit code.
                        var medicamentoEntrada = produtoEmpresa.Produto as Medicamento;

                        mensagemSngpc.Corpo.AdicionarMedicamentosInventario(new MedicamentoEntradaInventario(medicamentoEntrada.ClasseTerapeutica.Codigo, 
                                                                            medicamentoEntrada.RegistroMinisterioSaude, itemEstoqueLote.Numero, itemEstoque.Quantidade,
                                                                            medicamentoEntrada.UnidadeMedidaMedicamento.Codigo));
                    }
                }

                // The same static factory setup as in GerarArquivo, repeated here because this
                // code runs on its own task.
                XmlFileFactory.SetCurrent(new XmlSngpcFileFactory());

                var xmlSngpc = XmlFileFactory.Create() as XmlSngpc;

                return xmlSngpc.ToXml(mensagemSngpc);
            });
        }

        /// <summary>
        /// Fills the company header synchronously, then loads the acquisition items for the final
        /// book from the movement repository on a StartNew task; the other balance methods below
        /// follow the same two steps.
        /// </summary>
        public async Task<BalancoAquisicaoMedicamentoLivroDefinitivoDto>  ObterBalancoAquisicaoMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var balancoAquisicaoMedicamentoDto = new BalancoAquisicaoMedicamentoLivroDefinitivoDto();

            GerarCabecalhoBalancoAquisicaoMedicamento(balancoAquisicaoMedicamentoDto, usuarioIdentity.IdEmpresa, pesquisaDto.DataInicial, pesquisaDto.DataFinal);

            balancoAquisicaoMedicamentoDto.Itens = await Task.Factory.StartNew(() => {
                return _movimentacaoRepositoryRead.ObterItensBalancoAquisicaoMedicamentoLivroDefinitivo(pesquisaDto, usuarioIdentity.IdEmpresa);
            });

            return balancoAquisicaoMedicamentoDto;
        }

        /// <summary>
        /// Same flow, with the items for the checking version of the acquisition balance.
        /// </summary>
        public async Task<BalancoAquisicaoMedicamentoParaConferenciaDto> ObterBalancoAquisicaoMedicamentoParaConferencia(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var balancoAquisicaoMedicamentoDto = new BalancoAquisicaoMedicamentoParaConferenciaDto();

            GerarCabecalhoBalancoAquisicaoMedicamento(balancoAquisicaoMedicamentoDto, usuarioIdentity.IdEmpresa, pesquisaDto.DataInicial, pesquisaDto.DataFinal);

            balancoAquisicaoMedicamentoDto.Itens = await Task.Factory.StartNew(() => {
                return _movimentacaoRepositoryRead.ObterItensBalancoAquisicaoMedicamentoParaConferencia(pesquisaDto, usuarioIdentity.IdEmpresa);
            });

            return balancoAquisicaoMedicamentoDto;
        }

        /// <summary>
        /// Same flow, with the checking items from the repository method named for records without
        /// a therapeutic class.
        /// </summary>
        public async Task<BalancoAquisicaoMedicamentoParaConferenciaDto> ObterBalancoAquisicaoMedicamentoParaConferenciaSemClasseTerapeutica(
                                                                         PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var balancoAquisicaoMedicamentoDto = new BalancoAquisicaoMedicamentoParaConferenciaDto();

            GerarCabecalhoBalancoAquisicaoMedicamento(balancoAquisicaoMedicamentoDto, usuarioIdentity.IdEmpresa, pesquisaDto.DataInicial, pesquisaDto.DataFinal);

            balancoAquisicaoMedicamentoDto.Itens = await Task.Factory.StartNew(() =>
            {
                return _movimentacaoRepositoryRead.ObterItensBalancoAquisicaoMedicamentoParaConferenciaSemClasseTerapeutica(pesquisaDto, usuarioIdentity.IdEmpresa);
            });

            return balancoAquisicaoMedicamentoDto;
        }

        /// <summary>
        /// Same header with a sales balance DTO; the items come from the movement repository's
        /// final-book sales query.
        /// </summary>
        public async Task<BalancoVendaMedicamentoLivroDefinitivoDto> ObterBalancoVendaMedicamentoLivroDefinitivo(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var balancoAquisicaoMedicamentoDto = new BalancoVendaMedicamentoLivroDefinitivoDto();

            GerarCabecalhoBalancoAquisicaoMedicamento(balancoAquisicaoMedicamentoDto, usuarioIdentity.IdEmpresa, pesquisaDto.DataInicial, pesquisaDto.DataFinal);

            balancoAquisicaoMedicamentoDto.Itens = await Task.Factory.StartNew(() => {
                return _movimentacaoRepositoryRead.ObterItensBalancoVendaMedicamentoLivroDefinitivo(pesquisaDto, usuarioIdentity.IdEmpresa);
            });

            return balancoAquisicaoMedicamentoDto;
        }

        /// <summary>
        /// Upserts by CodigoHash among the company's active records. For an existing record only
        /// the transmission and validation dates, the reference range and the validation message
        /// are copied from the incoming DTO; its other fields are ignored. A new record is mapped
        /// whole. Both writes are synchronous.
        /// </summary>
        public void SalvarArquivoSngpc(ArquivoSngpcDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var arquivoSngpc = _arquivoSngpcRepositoryRead.FindOne(ArquivoSngpcSpecification.PorCodigoHash(EntityEmpresaSpecification<ArquivoSngpc>.AtivoPorEmpresa
                                                                                    (usuarioIdentity.IdEmpresa), dto.CodigoHash));

            if (arquivoSngpc.IsNotNull())
            {
                var arquivoSngpcDto = ArquivoSngpcProjection.ProjectedAsDto(arquivoSngpc);
                arquivoSngpcDto.DataTransmissao = dto.DataTransmissao;
                arquivoSngpcDto.DataValidacao = dto.DataValidacao;
                arquivoSngpcDto.InicioReferencia = dto.InicioReferencia;
                arquivoSngpcDto.FimReferencia = dto.FimReferencia;
                arquivoSngpcDto.MensagemValidacao = dto.MensagemValidacao;

                _arquivoSngpcRepositoryWrite.Update(ArquivoSngpcProjection.Morfar(arquivoSngpcDto, usuarioIdentity.IdEmpresa));
            }
            else
            {
                var arquivo = ArquivoSngpcProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
                _arquivoSngpcRepositoryWrite.Add(arquivo);
            }
        }

        /// <summary>
        /// Filters with PorEmpresa instead of the AtivoPorEmpresa used when saving, then sorts in
        /// memory with the newest transmission first.
        /// </summary>
        public async Task<IEnumerable<ArquivoSngpcDto>> PesquisarPorDataTransmissao(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            var arquivos = await _arquivoSngpcRepositoryRead.FindAsync(ArquivoSngpcSpecification.PorDataTransmissao(EntityBaseEmpresaSpecification<ArquivoSngpc>.PorEmpresa(
                                                                       usuarioIdentity.IdEmpresa), dataInicial, dataFinal));

            return ArquivoSngpcProjection.ProjectedAsCollectionDto(arquivos.OrderByDescending(x => x.DataTransmissao));
        }

        /// <summary>
        /// ObjectId.Parse throws FormatException for a malformed id. The record must be an Emitente
        /// with a main phone and address, or the dereferences below throw; Farmacia may be missing
        /// and then leaves both license numbers null. Exercicio is the year of dataFinal.
        /// </summary>
        public void GerarCabecalhoBalancoAquisicaoMedicamento(BalancoAquisicaoMedicamentoDto balancoAquisicaoMedicamentoDto,
                                                              string idEmpresa, DateTime dataInicial, DateTime dataFinal)
        {
            var empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(idEmpresa)) as Emitente;

            balancoAquisicaoMedicamentoDto.RazaoSocial = empresa.Nome;
            balancoAquisicaoMedicamentoDto.Cnpj = empresa.CpfCnpjFormatado;
            balancoAquisicaoMedicamentoDto.Telefone = empresa.Carteira.TelefonePrincipal.Numero;
            balancoAquisicaoMedicamentoDto.Endereco = empresa.Carteira.EnderecoPrincipal.ToText;
            balancoAquisicaoMedicamentoDto.Exercicio = dataFinal.Year;
            balancoAquisicaoMedicamentoDto.NumeroLicencaFuncionamento = empresa.Farmacia?.NumeroLicencaFuncionamento;
            balancoAquisicaoMedicamentoDto.NumeroAutorizacaoFuncinamento = empresa.Farmacia?.NumeroAutorizacaoFuncionamento;
            // A quarter flag is true only when both dates fall in the same year, the start month
            // is at or after the quarter's first month and the end month is at or before its last.
            // For example, Jan 10 to Mar 31 sets PrimeiroTrimestre, and Jan 1 to Jun 30 sets no
            // quarter flag.
            balancoAquisicaoMedicamentoDto.PrimeiroTrimestre = dataInicial.Year.Equals(dataFinal.Year)
                                                               && dataInicial.Month >= 1 && dataFinal.Month <= 3;
            balancoAquisicaoMedicamentoDto.SegundoTrimestre = dataInicial.Year.Equals(dataFinal.Year)
                                                               && dataInicial.Month >= 4 && dataFinal.Month <= 6;
            balancoAquisicaoMedicamentoDto.TerceiroTrimestre = dataInicial.Year.Equals(dataFinal.Year)
                                                                && dataInicial.Month >= 7 && dataFinal.Month <= 9;
            balancoAquisicaoMedicamentoDto.QuartoTrimestre = dataInicial.Year.Equals(dataFinal.Year)
                                                             && dataInicial.Month >= 10 && dataFinal.Month <= 12;

            // Anual is true whenever no quarter flag is set, which includes half-year ranges,
            // ranges spanning quarters and ranges crossing years.
            balancoAquisicaoMedicamentoDto.Anual = !balancoAquisicaoMedicamentoDto.PrimeiroTrimestre &&
                                                    !balancoAquisicaoMedicamentoDto.SegundoTrimestre
                                                    && !balancoAquisicaoMedicamentoDto.TerceiroTrimestre &&
                                                    !balancoAquisicaoMedicamentoDto.QuartoTrimestre;
        }

        /// <summary>
        /// Uses the shared header, but takes its items from the prescription repository's query of
        /// the same name as the movement-based sales balance.
        /// </summary>
        public async Task<BalancoVendaMedicamentoLivroDefinitivoDto> ObterRelacaoNotificacaoReceita(PesquisaBalancoAquisicaoMedicamentoDto pesquisaDto, 
                                                                    IUsuarioIdentity usuarioIdentity)
        {
            var balancoAquisicaoMedicamentoDto = new BalancoVendaMedicamentoLivroDefinitivoDto();

            GerarCabecalhoBalancoAquisicaoMedicamento(balancoAquisicaoMedicamentoDto, usuarioIdentity.IdEmpresa, pesquisaDto.DataInicial, 
                                                      pesquisaDto.DataFinal);

            balancoAquisicaoMedicamentoDto.Itens = await Task.Factory.StartNew(() => _receitaRepositoryRead.
                                                                              ObterItensBalancoVendaMedicamentoLivroDefinitivo(pesquisaDto, usuarioIdentity.IdEmpresa));
            return balancoAquisicaoMedicamentoDto;
        }
    }
}
