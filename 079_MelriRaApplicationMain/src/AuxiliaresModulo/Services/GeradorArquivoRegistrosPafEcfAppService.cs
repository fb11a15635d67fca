/*
 * Gathers the data behind PAF-ECF fiscal file generation, always scoped to the signed-in user's
 * company through usuarioIdentity.IdEmpresa. One method hands the whole line generation to a
 * domain service; the others read movements or external requisitions through read repositories and
 * shape them into record DTOs, Z4 totals per CPF/CNPJ and W4 requisitions through
 * RequisicaoExternaProjection. Calls that run synchronously are wrapped in Task.Factory.StartNew
 * so callers can await them. Nothing is shared between calls except the injected dependencies, so
 * the methods can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.RequisicoesExternas;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Movimentacoes.RequisicoesExternas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class GeradorArquivoRegistrosPafEcfAppService : IGeradorArquivoRegistrosPafEcfAppService
    {
        private readonly IRegistrosPafEcfService _registrosPafEcfService;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<RequisicaoExterna> _requisicaoExternaRepositoryRead;

        public GeradorArquivoRegistrosPafEcfAppService(IRegistrosPafEcfService registrosPafEcfService,
                                                       IMovimentacaoRepositoryRead movimentacaoRepositoryRead, 
                                                       IRepositoryRead<RequisicaoExterna> requisicaoExternaRepositoryRead)
        {
            _registrosPafEcfService = registrosPafEcfService;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _requisicaoExternaRepositoryRead = requisicaoExternaRepositoryRead;
        }

        public async Task<IEnumerable<string>> ObterLinhasParaGeracaoDoArquivo(GeradorArquivoRegistrosPafEcfDto parametrosGeracaoArquivoFiscal, IUsuarioIdentity usuarioIdentity)
        {
            // The start date loses its time part through .Date, and the end date goes through
            // .Date and then ToFinalDia before the service builds the lines; every other parameter
            // is passed on unchanged.
            return await Task.Factory.StartNew(() => _registrosPafEcfService.GerarRegistrosPafEcf(parametrosGeracaoArquivoFiscal.DataInicial.Date, parametrosGeracaoArquivoFiscal.DataFinal.Date.ToFinalDia(), parametrosGeracaoArquivoFiscal.NumeroFabricacao, parametrosGeracaoArquivoFiscal.ProdutoServicoReferencias, parametrosGeracaoArquivoFiscal.Completo, parametrosGeracaoArquivoFiscal.IsPafNfce, usuarioIdentity));
        }

        public Task<IEnumerable<RegistroZ4Dto>> ObterRegistrosZ4ArquivoVendasIdentificasCpfCnpj(GeradorArquivoVendasIdentificadasCpfCnpjPafEcfDto parametrosGeracaoArquivoFiscal, IUsuarioIdentity usuarioIdentity)
        {
            // Keeps finalized movements of the company emitted between the two dates whose type is
            // any of the five listed fiscal documents. The text filter passed to Find is empty
            // when Completo is set and Documento otherwise. Movements whose person has a blank
            // CpfCnpj are dropped, and the rest are grouped per CpfCnpj. Example: sales of 10.00
            // on day 3 and 5.50 on day 1 for one CPF give Total 15.50, DataInicial day 1 and
            // DataFinal day 3.
            return Task.Factory.StartNew(() =>
                _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorDataEmissao(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa), parametrosGeracaoArquivoFiscal.DataInicial, parametrosGeracaoArquivoFiscal.DataFinal)
                                                           .PorSituacao(SituacaoMovimentacao.Finalizada)
                                                           .And(MovimentacaoSpecification.PorTipo<CupomFiscal>()
                                                                                         .OrPorTipo<NotaFiscalEletronicaSaida>()
                                                                                         .OrPorTipo<NotaFiscalConsumidorEletronica>()
                                                                                         .OrPorTipo<CupomFiscalEletronico>()
                                                                                         .OrPorTipo<NotaFiscalManual>()), 
                                                       parametrosGeracaoArquivoFiscal.Completo ? string.Empty : parametrosGeracaoArquivoFiscal.Documento)
                         .Where(x => !string.IsNullOrWhiteSpace(x.Pessoa.CpfCnpj))
                         .GroupBy(x => x.Pessoa.CpfCnpj, (cpfCnpj, lista) => new RegistroZ4Dto 
                                                                                {
                                                                                    CpfCnpj = cpfCnpj,
                                                                                    Total = lista.Sum(x => x.Total),
                                                                                    DataInicial = lista.OrderBy(x => x.DataHoraEmissao).First().DataHoraEmissao,
                                                                                    DataFinal = lista.OrderBy(x => x.DataHoraEmissao).Last().DataHoraEmissao
                                                                                }));
        }

        public async Task<IEnumerable<RegistroW4Dto>> ObterRegistrosW4ArquivoRequisicaoExterna(GeradorArquivoRequisicaoExternaDto parametrosGeracaoArquivoFiscal, IUsuarioIdentity usuarioIdentity)
        {
            // Loads the company's requisitions whose date and time fall between the two dates,
            // then projects each one into a W4 record.
            var listaRequisicaoExterna = await _requisicaoExternaRepositoryRead.FindAsync(RequisicaoExternaSpecification.PorDataHora(EntityBaseEmpresaSpecification<RequisicaoExterna>.PorEmpresa(usuarioIdentity.IdEmpresa), parametrosGeracaoArquivoFiscal.DataInicial, parametrosGeracaoArquivoFiscal.DataFinal));
            return RequisicaoExternaProjection.ProjectedAsCollectionRegistroW4Dto(listaRequisicaoExterna);
        }

        public async Task<IEnumerable<RequisicaoExternaDto>> ObterRegistrosW4(string informacao, IUsuarioIdentity usuarioIdentity)
        {
            // Reads only the first page, at most 1000 requisitions, matching the informacao text
            // and ordered by Numero descending; any further matches are not returned.
            var pageRequisicoes = await this._requisicaoExternaRepositoryRead.Find(EntityBaseEmpresaSpecification<RequisicaoExterna>.PorEmpresa(usuarioIdentity.IdEmpresa), informacao, 1, 1000, SortType.Descending, re => re.Numero);
            var listaRequisicoes = pageRequisicoes.Lista;
            // Only requisitions that have not yet issued a fiscal coupon contribute their
            // referenced movement id. Those movements are then loaded in a single GetIn lookup by
            // Id. The projection receives every requisition on the page together with these
            // movements.
            var idsMovimentacoes = listaRequisicoes.Where(x => x.EmitiuCupomFiscal == false).Select(x => x.MovimentacaoReferencia).ToList();
            var listaMovimentacoes = this._movimentacaoRepositoryRead.GetIn(x => x.Id, idsMovimentacoes);
            return RequisicaoExternaProjection.ProjectedAsCollectionDto(listaRequisicoes, listaMovimentacoes);
        }
    }
}
