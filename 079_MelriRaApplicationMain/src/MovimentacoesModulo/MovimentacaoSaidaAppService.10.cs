/*
 * Handles the sale-side movements: searching sale records, saving auxiliary sale documents (DAV)
 * and building the data needed to share a movement by WhatsApp. Both save methods treat a DTO with
 * number zero as new and give it the next number from the configured DAV sequence. Otherwise they
 * load the stored document and reconcile its items against the DTO. Every save then generates the
 * PAF-ECF D records before the document is written with Update. The WhatsApp method works out,
 * from the movement type, where the printable content or the XML comes from, reading XML files
 * from the company's folders on disk.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        /// <summary>
        /// Returns only the first page, at most 100 records. The filter combines the RegistroVenda
        /// type with the movements that are active for the user's company, and passes informacao as
        /// the search text and DataHoraEmissao as the property selector.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoDto>> PesquisarRegistroVenda(string informacao, IUsuarioIdentity usuarioIdentity)
        {
            var page = await _movimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.PorTipo<RegistroVenda>(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                informacao: informacao,
                property: movimentacao => movimentacao.DataHoraEmissao,
                registerPage: 100);

            // Only the page's Lista is projected, so any paging data returned by Find is dropped.
            var movimentacoesProjetadas = Application.Core.Projections.MovimentacoesProjection.MovimentacaoProjection.ProjectedAsCollectionDto(page.Lista);

            return movimentacoesProjetadas;
        }

        public async Task<InformacaoMovimentacaoDto> SalvarDav(MovimentacaoDto movimentacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            Movimentacao movimentacao;

            // Number zero marks a document that has not been saved yet; any other value is treated
            // as an existing document and loaded by Id.
            if (movimentacaoDto.Numero == 0)
            {
                movimentacao = MovimentacaoProjection.Morfar(movimentacaoDto, usuarioIdentity.NomeUsuario, configuracao);

                // ObjectId.Parse throws if the configured DAV sequence reference is not a valid
                // ObjectId, so a new DAV cannot be numbered without a valid one.
                movimentacao.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));
            }
            else
            {
                movimentacao = _movimentacaoRepositoryRead.GetById(movimentacaoDto.Id.TryParseReferencia());

                // When the enablement data lists at least one ECF, items flagged Cancelado stay on
                // the document and are marked cancelled. With no ECF they are removed outright.
                // Either way they are selected by item number.
                if (DadosHabilitacao.DadosArquivoHabilitacao.Matriz.Ecf.Count > 0)
                {
                    movimentacao.CancelarItens(movimentacaoDto.Itens.Where(x => x.Cancelado).Select(x => x.Numero));
                }
                else
                {
                    movimentacao.RemoverItens(movimentacaoDto.Itens.Where(x => x.Cancelado).Select(x => x.Numero));
                }

                // Every non-cancelled item in the DTO is morphed and passed to AdicionarItens. How
                // repeated item numbers are handled is left to the aggregate.
                movimentacao.AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).Where(x => !x.Cancelado));

                // Through the null-conditional, the partial-import item update runs only when the
                // movement converts to a DocumentoAuxiliarVenda.
                movimentacao.To<DocumentoAuxiliarVenda>()?.AtualizarItensImportacaoParcial();
            }

            // Runs for both new and existing documents and before Update, so the D records are
            // generated from the document as it stands after the item changes.
            await _registroPafEcfRepositoryWrite.GerarRegistrosD(movimentacao);

            // Update is used for new documents as well; no separate insert call is made.
            _movimentacaoRepositoryWrite.Update(movimentacao);

            // The returned Id is an empty string when the movement's Id still has its default
            // value.
            return new InformacaoMovimentacaoDto
            {
                Id = movimentacao.Id.ToStringEmptyWhenDefault(),
                Numero = movimentacao.Numero,
                Versao = movimentacao.Versao
            };
        }

        /// <summary>
        /// Follows the same path as SalvarDav, but without the partial-import item update. For an
        /// existing service-order DAV it also rebuilds the payment installments.
        /// </summary>
        public async Task<InformacaoMovimentacaoDto> SalvarDavOrdemServico(MovimentacaoDto movimentacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            Movimentacao movimentacao;

            if (movimentacaoDto.Numero == 0)
            {
                movimentacao = MovimentacaoProjection.Morfar(movimentacaoDto, usuarioIdentity.NomeUsuario, configuracao);

                movimentacao.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(configuracao.Saida.SequenciaMovimentacaoDav.Referencia)));
            }
            else
            {
                movimentacao = _movimentacaoRepositoryRead.GetById(movimentacaoDto.Id.TryParseReferencia());

                if (DadosHabilitacao.DadosArquivoHabilitacao.Matriz.Ecf.Count > 0)
                {
                    movimentacao.CancelarItens(movimentacaoDto.Itens.Where(x => x.Cancelado).Select(x => x.Numero));
                }
                else
                {
                    movimentacao.RemoverItens(movimentacaoDto.Itens.Where(x => x.Cancelado).Select(x => x.Numero));
                }

                movimentacao.AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).Where(x => !x.Cancelado));

                if (movimentacao.Is<DocumentoAuxiliarVendaOrdemServico>())
                {
                    // Only the first payment entry of the DTO is used and any further entries are
                    // ignored. The code below expects at least one entry to be present.
                    var primeiroPagamentoRecebimento = movimentacaoDto.PagamentosRecebimentos.FirstOrDefault();

                    // Builds exactly one installment with the fixed description "Gerado pelo
                    // sistema". Its order, accounts, payment kind, due date, parties and value are
                    // copied from that first entry, so the single installment carries that entry's
                    // full value.
                    var parcelas = new List<Parcela> { ParcelaFactory.Init()
                        .SetarOrdem(primeiroPagamentoRecebimento.Ordem)
                        .SetarCentroCusto(CentroCustoProjection.Morfar(primeiroPagamentoRecebimento.CentroCusto))
                        .SetarDescricao("Gerado pelo sistema")
                        .SetarConta(ContaProjection.Morfar(primeiroPagamentoRecebimento.Conta))
                        .SetarEspeciePagamento(EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(primeiroPagamentoRecebimento.EspeciePagamento.Codigo))
                        .SetarNomeUsuario(primeiroPagamentoRecebimento.NomeUsuario)
                        .SetarVencimento(primeiroPagamentoRecebimento.DataVencimento)
                        .SetarPlanoConta(PlanoContaProjection.Morfar(primeiroPagamentoRecebimento.PlanoConta))
                        .SetarDataEmissao(primeiroPagamentoRecebimento.DataInclusao)
                        .SetarEmpresa(PessoaProjection.Morfar(primeiroPagamentoRecebimento.Empresa, false))
                        .SetarPessoa(PessoaProjection.Morfar(primeiroPagamentoRecebimento.Pessoa, false))
                        .SetarValor(primeiroPagamentoRecebimento.Valor)
                        .Criar()};
                    // The installment list passed here holds only the one installment built above.
                    movimentacao.To<DocumentoAuxiliarVendaOrdemServico>().PagamentoRecebimento.SetarParcelas(parcelas);
                }
            }

            await _registroPafEcfRepositoryWrite.GerarRegistrosD(movimentacao);

            _movimentacaoRepositoryWrite.Update(movimentacao);

            return new InformacaoMovimentacaoDto
            {
                Id = movimentacao.Id.ToStringEmptyWhenDefault(),
                Numero = movimentacao.Numero,
                Versao = movimentacao.Versao
            };
        }

        public ConfiguracaoWhatsAppMovimentacaoDto ObterConfiguracaoWhatsAppAsync(string idMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            // The movement is loaded by the parsed Id; the DTO and the returned object are built
            // from it.
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, idMovimentacao.TryParseReferencia());

            var movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacao);

            var configuracaoWhatsApp = new ConfiguracaoWhatsAppMovimentacaoDto { MovimentacaoDto = movimentacaoDto };

            // The file generator is rooted on the company's CPF/CNPJ, so every folder looked up
            // below belongs to the movement's company.
            var geradorArquivos = new GeradorArquivos(movimentacao.Empresa.CpfCnpj);

            switch (movimentacao.Tipo)
            {
                case TipoMovimentacao.RegistroVenda:
                    // Sale records are shared as their printed content and no XML is loaded.
                    configuracaoWhatsApp.RegistroVendaImpresso = movimentacao.To<RegistroVenda>()?.ObterImpresso();
                    break;
                case TipoMovimentacao.NotaFiscalEletronica:
                case TipoMovimentacao.NotaFiscalEletronicaDevolucao:
                case TipoMovimentacao.NotaFiscalEletronicaDevolucaoConsumidorFinal:
                case TipoMovimentacao.CupomFiscalEletronico:
                    // For the NF-e and CF-e types the access key locates the XML file. Cancelled
                    // movements read from the cancellation folder and all others from the
                    // authorised folder, and a missing file becomes an empty string.
                    var chaveAcessoNfse = movimentacao.ObterChaveAcesso();

                    var conteudoXml = movimentacao.Situacao is Cancelado
                        ? geradorArquivos.ObterXmlPastaCancelamento(chaveAcessoNfse) ?? string.Empty
                        : geradorArquivos.ObterXmlPastaAutorizado(chaveAcessoNfse) ?? string.Empty;

                    // Only a CF-e falls back to the XML text stored on the document when no file
                    // content was found. The cancellation text is used for cancelled ones and the
                    // regular text otherwise.
                    if (string.IsNullOrEmpty(conteudoXml) && movimentacao.Tipo == TipoMovimentacao.CupomFiscalEletronico)
                    {
                        conteudoXml = movimentacao.Situacao is Cancelado ? movimentacao.To<CupomFiscalEletronico>().XmlTextoCancelamento : movimentacao.To<CupomFiscalEletronico>().XmlTexto;
                    }

                    configuracaoWhatsApp.Xml = conteudoXml;

                    break;
                case TipoMovimentacao.NotaFiscalServicoEletronica:
                    // The NFS-e pattern falls back to PadraoNacional when the server configuration
                    // or its NFS-e parameters are null.
                    var padraoNfse = _configuracaoServidorRepositoryRead.Get(usuarioIdentity)
                        ?.NFe.ParametrosNfse?.PadraoNfse ?? PadraoNfse.PadraoNacional;

                    // Issnet and Abrasf name their files by access key and every other pattern by
                    // movement number; for example, number 1532 gives the base name "1532".
                    var chaveAcessoNfseNacional = (padraoNfse == PadraoNfse.Issnet ||
                                                   padraoNfse == PadraoNfse.Abrasf)
                        ? movimentacaoDto.ChaveAcesso
                        : movimentacaoDto.Numero.ToString();

                    // The folder is selected by the emission year and month formatted as yyyyMM,
                    // under the ConhecimentoTransporteEletronico document type, and by whether the
                    // movement is cancelled.
                    var pastaMovimentacao = movimentacao.Situacao is Cancelado
                        ? geradorArquivos.ObterPastaCanceladasAnoMes(TipoDocumento.ConhecimentoTransporteEletronico,
                            movimentacaoDto.DataHoraEmissao.ToString("yyyyMM"))
                        : geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.ConhecimentoTransporteEletronico,
                            movimentacaoDto.DataHoraEmissao.ToString("yyyyMM"));

                    // For cancelled movements, the listed patterns keep the plain ".xml" name
                    // inside the cancellation folder, while all others add "-canc". For example, a
                    // cancelled Issnet note with key K becomes "K-canc.xml". Non-cancelled notes
                    // always use ".xml".
                    var nomeArquivoNfse = movimentacao.Situacao is Cancelado
                        ? padraoNfse switch
                        {
                            PadraoNfse.Publica or PadraoNfse.PontaGrossa or PadraoNfse.PadraoNacionalPrestadorNaoSimplesNacionalSemIss
                                or PadraoNfse.Ipm or PadraoNfse.AbrascPadraoNacionalSimplesNacional or PadraoNfse.PadraoNacionalPrestadorNaoSimplesNacional
                                or PadraoNfse.MataoGoverno or PadraoNfse.PortalFacil or PadraoNfse.FintelISS or PadraoNfse.Issone or PadraoNfse.InformarSe or PadraoNfse.Issintel
                                or PadraoNfse.Issweb or PadraoNfse.Selfsistemas => chaveAcessoNfseNacional + ".xml",
                            _ => chaveAcessoNfseNacional + "-canc.xml",
                        }
                        : chaveAcessoNfseNacional + ".xml";

                    var caminhoArquivoNfse = Path.Combine(pastaMovimentacao, nomeArquivoNfse);

                    // If the file does not exist, Xml is left unset and only the DTO is returned.
                    if (File.Exists(caminhoArquivoNfse))
                    {
                        configuracaoWhatsApp.Xml = File.ReadAllText(caminhoArquivoNfse);
                    }
                    break;
                default:
                    // Any other type keeps just the DTO already assigned at creation, with neither
                    // XML nor printed content.
                    configuracaoWhatsApp.MovimentacaoDto = movimentacaoDto;
                    break;
            }

            return configuracaoWhatsApp;
        }
    }
}
