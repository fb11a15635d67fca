/*
 * Application-service operations for outgoing stock movements. Paged searches turn the codes in
 * the request DTO into domain lookups, choose a sort expression with RetornarOrdenacao, and pass a
 * specification, search text and page size to the read repository's Find. The results are then
 * projected to DTOs. Fiscal XML is retrieved by loading the movement, casting its Empresa to
 * PessoaHistorico to get the CpfCnpj for GeradorArquivos, and reading the file by access key.
 * Other methods reserve the next per-company sequence number and reset partial-import quantities.
 * Most queries are scoped to usuarioIdentity.IdEmpresa.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.EnderecosProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.EnderecosAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.OpcoesAuxiliar;
using MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Dto.ProdutosModulo;
using MelriRa.Infrastructure.Crosscutting.Model.Produto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Aliquotas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Servicos;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {

        public async Task<PaginaEntityDto> PesquisarMovimentacaoAsync(PesquisaDto pesquisaDto,
            IUsuarioIdentity usuarioIdentity)
        {
            // The `as` cast gives null when Informacao is another DTO type, and the next line then
            // throws NullReferenceException on pesquisa.Situacao.
            PesquisaMovimentacaoDto pesquisa = pesquisaDto.Informacao as PesquisaMovimentacaoDto;
            SituacaoMovimentacao situacaoMovimentacao = SituacoesMovimentacao.ObterPorCodigo(pesquisa.Situacao.Codigo);
            OrigemPesquisaMovimentacao origemPesquisaMovimentacao = OrigensPesquisaMovimentacao.ObterPorCodigo(pesquisa.Origem.Codigo);
            // The user is looked up by login name only when FiltrarPorVendedor is set. The vendor
            // filter is that user's PessoaReferencia; otherwise it stays null and reaches the
            // specification through ToStringOrEmpty.
            var usuario = pesquisa.FiltrarPorVendedor ? _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario) : null;
            var idVendedor = usuario == null ? (ObjectId?)null : usuario.PessoaReferencia;
            TipoStatusDocumentoAuxiliarOrdemServico statusDavOs = StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(pesquisa.StatusDavOs.Codigo);

            // This picks only the field to sort by. The direction comes separately from
            // pesquisa.Ordenacao.SortType in the Find call.
            var movimentacaoOrdenacao = RetornarOrdenacao(pesquisa.Ordenacao);

            var specification = MovimentacaoSpecification.ObterSpecification(situacaoMovimentacao, origemPesquisaMovimentacao, statusDavOs, usuarioIdentity.IdEmpresa, idVendedor.ToStringOrEmpty());

            // Informacao is passed as the free-text term, and the nullable-free page size is cast
            // to int for the repository.
            var pageMovimentacaoEntidade = await _movimentacaoRepositoryRead.Find(specification, pesquisa.Informacao, pesquisaDto.Pagina, (int)pesquisaDto.Tamanho,
                pesquisa.Ordenacao.SortType, movimentacaoOrdenacao);

            // The page metadata comes from the entity page, while its list is replaced by the
            // projected DTOs.
            return PaginaProjection.ProjectedAsDto(pageMovimentacaoEntidade, MovimentacaoProjection.ProjectedAsCollectionBaseDto(pageMovimentacaoEntidade.Lista).ToListEmptyWhenNull());
        }

        public async Task<PaginaEntityDto> PesquisarAvancadaMovimentacaoAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            PesquisaAvancadaMovimentacaoDto pesquisa = pesquisaDto.Informacao as PesquisaAvancadaMovimentacaoDto;
            SituacaoMovimentacao situacaoMovimentacao = SituacoesMovimentacao.ObterPorCodigo(pesquisa.Situacao.Codigo);
            OrigemPesquisaMovimentacao origemPesquisaMovimentacao = OrigensPesquisaMovimentacao.ObterPorCodigo(pesquisa.Origem.Codigo);
            TipoStatusDocumentoAuxiliarOrdemServico statusDavOs = StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(pesquisa.StatusDavOs.Codigo);
            TipoBuscaNumero tipoBuscaNumero = TiposBuscaNumero.ObterPorCodigo(pesquisa.TipoBuscaNumero.Codigo);
            var movimentacaoOrdenacao = RetornarOrdenacao(pesquisa.Ordenacao);
            var idPessoas = new List<string>();
            var usuario = pesquisa.FiltrarPorVendedor ? _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario) : null;
            var idVendedor = usuario == null ? (ObjectId?)null : usuario.PessoaReferencia;

            // When a segmentation is chosen, the ids of every person with that segmentation are
            // collected as strings for the specification. Otherwise idPessoas stays an empty list.
            if (!pesquisa.TipoSegmentacao.Id.IsObjectIdDefaultOrEmpty())
            {
                idPessoas.AddRange(_pessoaRepositoryRead.Find(PessoaSpecifications.TipoSegmentacao(pesquisa.TipoSegmentacao.Id)).Select(x => x.Id.ToString()));
            }

            // Unlike the simple search, this passes pesquisa.Numero as the text term for Find. The
            // date range, person, number, series and segmentation ids all go into the advanced
            // specification.
            var pageMovimentacaoEntidade = await _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.ObterAvancadoSpecification(situacaoMovimentacao, origemPesquisaMovimentacao,
                statusDavOs, tipoBuscaNumero, pesquisa.DataInicial, pesquisa.DataFinal, pesquisa.PessoaDto.Id, usuarioIdentity.IdEmpresa, pesquisa.Numero, pesquisa.Serie,
                idPessoas, idVendedor.ToStringOrEmpty()), pesquisa.Numero, pesquisaDto.Pagina, (int)pesquisaDto.Tamanho, pesquisa.Ordenacao.SortType, movimentacaoOrdenacao);

            return PaginaProjection.ProjectedAsDto(pageMovimentacaoEntidade, MovimentacaoProjection.ProjectedAsCollectionBaseDto(pageMovimentacaoEntidade.Lista));

        }

        /// <summary>
        /// Maps the ordering code to a sort key. Codes 1 and 2 sort by emission date, and 5 and 6
        /// by the person's name. Any other code, such as 3 or 0, falls back to Numero; for example,
        /// code 6 yields x =&gt; x.Pessoa.Nome.
        /// </summary>
        private static Expression<Func<Movimentacao, object>> RetornarOrdenacao(OrdenacaoDto ordenacao)
        {
            switch (ordenacao.Codigo)
            {
                case 1:
                case 2:
                    return x => x.DataHoraEmissao;
                case 5:
                case 6:
                    return x => x.Pessoa.Nome;
                default:
                    return x => x.Numero;
            }
        }

        public async Task<ImpressaoDFeDto> ObterDanfeParaImpressao(string id, IUsuarioIdentity usuarioIdentity)
        {
            // ObjectId.Parse throws FormatException when IdEmpresa or id is not a valid ObjectId
            // string.
            var empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var documentoFiscal = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(id));

            // The cast throws InvalidCastException if Empresa is not a PessoaHistorico. The
            // CpfCnpj decides which company's stored files GeradorArquivos reads.
            var gerenciadorArquivos = new GeradorArquivos(((PessoaHistorico)documentoFiscal.Empresa).CpfCnpj);
            string dfe;
            string xmlEventoCancelamento = null;
            // A cancelled document needs both the cancelled processed NF-e and its cancellation
            // event XML. Any other situation loads only the processed NF-e and leaves the event
            // null, which becomes an empty string below. A missing file also ends up as an empty
            // string.
            if (documentoFiscal.Situacao.Is<Cancelado>())
            {
                dfe = gerenciadorArquivos.ObterProcNfeCancelada(documentoFiscal.To<IDocumentoFiscalEletronico>().ChaveAcesso) ?? string.Empty;
                xmlEventoCancelamento = gerenciadorArquivos.ObterXmlEventoCancelamento(documentoFiscal.To<IDocumentoFiscalEletronico>().ChaveAcesso) ?? string.Empty;
            }
            else
            {
                dfe = gerenciadorArquivos.ObterProcNfe(documentoFiscal.To<IDocumentoFiscalEletronico>().ChaveAcesso) ?? string.Empty;
            }

            ImpressaoDFeDto impressao = new ImpressaoDFeDto()
            {
                EmpresaDto = PessoaProjection.ProjectedAsDto(empresa),
                DFe = dfe,
                XmlEventoCancelamento = xmlEventoCancelamento ?? string.Empty
            };

            // Everything above runs synchronously. StartNew only wraps the finished DTO so the
            // method can be awaited.
            var danfeEstaTask = Task.Factory.StartNew(() => impressao);
            return await danfeEstaTask;
        }

        public async Task<string> ObterXmlNFeCancelamentoAsync(string id, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(id));
            // The file read runs inside StartNew on the thread pool, and a null result is turned
            // into an empty string.
            var xmlCancelamentoEsta = await Task.Factory.StartNew(() => new GeradorArquivos(((PessoaHistorico)movimentacao.Empresa).CpfCnpj).ObterXmlEventoCancelamento(movimentacao.To<IDocumentoFiscalEletronico>().ChaveAcesso) ?? string.Empty);
            return xmlCancelamentoEsta;
        }

        public string ObterXmlTextoSatImpressao(string id, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = _movimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(id));

            // The CF-e access key is first passed through HelperString.ExtrairChaveDfe. The
            // emission time and the Convertida flag are also handed to ObterXmlSat, and a null XML
            // comes back as an empty string.
            return new GeradorArquivos(((PessoaHistorico)movimentacao.Empresa).CpfCnpj).ObterXmlSat(HelperString.ExtrairChaveDfe(
                movimentacao.To<CupomFiscalEletronico>().ChaveAcesso), movimentacao.DataHoraEmissao, movimentacao.Convertida).ToStringEmptyWhenNull();
        }

        public long ObterNumero(TipoSequenciaMovimentacao tipo, IUsuarioIdentity usuarioIdentity)
        {
            // Finds the sequence row for this movement type and company, then asks the write
            // repository to advance it by Id. If no sequence is found, accessing .Id throws.
            var sequenciaMovimentacao = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa(tipo, HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
            return _sequenciaMovimentacaoRepositoryWrite.Proximo(sequenciaMovimentacao.Id);
        }

        public IEnumerable<MovimentacaoImportacaoParcialDto> ReiniciarQuantidadeImportacaoParcial(List<MovimentacaoImportacaoParcialDto> movimentacoesImportacaoParcial,
           IUsuarioIdentity usuarioIdentity)
        {
            // This is a lazy projection of the ids. It is only enumerated when GetIn runs.
            var idsMovimentacoesImportacaoParcial = movimentacoesImportacaoParcial.Select(x => x.Id);

            // Only movements that are DocumentoAuxiliarVenda survive OfType. For each one, its
            // partial-import item quantities are reset and the result is persisted with Update,
            // and then its ItensImportacaoParcial are flattened into one sequence. ToList forces
            // those updates to happen before the projection runs.
            return MovimentacaoImportacaoParcialProjection.ProjectedAsCollectionDto(_movimentacaoRepositoryRead.GetIn(x => x.Id, idsMovimentacoesImportacaoParcial.Select(x => x.TryParseReferencia())).OfType<DocumentoAuxiliarVenda>()
           .SelectMany(documentoAuxiliarVenda =>
           {
               _movimentacaoRepositoryWrite.Update(documentoAuxiliarVenda.ReiniciarQuantidadeItensImportacaoParcial());
               return documentoAuxiliarVenda.ItensImportacaoParcial;
           }).ToList());
        }

        public async Task<IEnumerable<ResumoMovimentacaoDto>> PesquisarDocumentoAuxiliarVendaPorSituacaoAguardando(string informacao, IUsuarioIdentity usuarioIdentity)
        {
            // The specification is built inside out: active for the company, then the waiting
            // situation, then OR Aprovado, then restricted to DAV documents. The fixed page 1,
            // size 100 and ascending emission date return at most the 100 oldest matches.
            var page = await
                _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorDocumentoAuxiliarVenda(
                    MovimentacaoSpecification.OrPorSituacao<Aprovado>(MovimentacaoSpecification.PorSituacaoAguardando(
                        EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)))), informacao, 1, 100,
                     SortType.Ascending, movimentacao => movimentacao.DataHoraEmissao);
            return MovimentacaoProjection.ProjectedAsResumoCollectionDto(page.Lista);
        }

        /// <summary>
        /// Unlike the other searches, this one has no company filter and no paging. It returns
        /// every active CF-e in the waiting situation that matches the text.
        /// </summary>
        public IEnumerable<MovimentacaoDto> PesquisarCupomFiscalEletronicoPorSituacaoAguardando(string informacao)
        {
            return MovimentacaoProjection.ProjectedAsCollectionDto(
                _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorSituacaoAguardando(
                    MovimentacaoSpecification.PorCupomFiscalEletronico(EntitySpecification<Movimentacao>.Ativo())),
                    informacao));
        }

        /// <summary>
        /// Returns the first 100 active NFC-e of the company that match the text, oldest emission
        /// first.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoDto>> PesquisarNotaFiscalConsumidorEletronica(string informacao, IUsuarioIdentity usuarioIdentity)
        {
            var page = await
                _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorNotaFiscalConsumidorEletronica(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), informacao, 1, 100,
                     SortType.Ascending, movimentacao => movimentacao.DataHoraEmissao);

            return MovimentacaoProjection.ProjectedAsCollectionDto(page.Lista);
        }

        /// <summary>
        /// This filters by the NotaFiscalEletronicaSaida type rather than a dedicated
        /// specification, with the same company scope, 100-item cap and oldest-first order.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoDto>> PesquisarNotaFiscalEletronica(string informacao, IUsuarioIdentity usuarioIdentity)
        {
            var page = await
                _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaSaida>(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), informacao, 1, 100,
                     SortType.Ascending, movimentacao => movimentacao.DataHoraEmissao);

            return MovimentacaoProjection.ProjectedAsCollectionDto(page.Lista);
        }
    }
}
