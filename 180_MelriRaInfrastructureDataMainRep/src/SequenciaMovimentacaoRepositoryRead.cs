/*
 * Finds a company's numbering sequence document for one kind of movement. All kinds live in one
 * collection and are told apart by their concrete SequenciaMovimentacao subclass. The enum
 * overload maps each TipoSequenciaMovimentacao value to its subclass and calls the generic
 * overload, which filters by that type and by company.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using System;

    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Data.Core;

    using MongoDB.Bson;
    using MongoDB.Driver;

    public class SequenciaMovimentacaoRepositoryRead : RepositoryRead<SequenciaMovimentacao>, ISequenciaMovimentacaoRepositoryRead
    {
        public SequenciaMovimentacao ObterPorEmpresa<T>(ObjectId empresaReferencia) where T : SequenciaMovimentacao
        {
            // The MongoDB driver turns the `x is T` test into a match on the stored type
            // discriminator, so documents of other sequence kinds for the same company are
            // excluded. FirstOrDefault returns null when the company has no sequence of this kind
            // yet.
            return Collection.Find(x => (x is T) && x.EmpresaReferencia == empresaReferencia).FirstOrDefault();
        }

        public SequenciaMovimentacao ObterPorEmpresa(TipoSequenciaMovimentacao tipoSequenciaMovimentacao, ObjectId empresaReferencia)
        {
            // Each case maps one enum value to one subclass, so a new enum member needs a case
            // here or calls with it will throw.
            switch (tipoSequenciaMovimentacao)
            {
                // Case and class names do not always match: Orcamento reads SequenciaDav.
                case TipoSequenciaMovimentacao.Orcamento: return ObterPorEmpresa<SequenciaDav>(empresaReferencia);
                // NF-e documents and NF-e batches have separate sequences; the batch one is read
                // under LoteNFE.
                case TipoSequenciaMovimentacao.NFe: return ObterPorEmpresa<SequenciaNFe>(empresaReferencia);
                // NFCe and NFCeContingencia map to different subclasses, so contingency emissions
                // are numbered apart from normal ones.
                case TipoSequenciaMovimentacao.NFCe: return ObterPorEmpresa<SequenciaNFCe>(empresaReferencia);
                case TipoSequenciaMovimentacao.PedidoCompra: return ObterPorEmpresa<SequenciaPedidoCompra>(empresaReferencia);
                case TipoSequenciaMovimentacao.PreVenda: return ObterPorEmpresa<SequenciaPreVenda>(empresaReferencia);
                case TipoSequenciaMovimentacao.LoteNFE: return ObterPorEmpresa<SequenciaLoteNFe>(empresaReferencia);
                case TipoSequenciaMovimentacao.LoteManifestacaoDestinatario: return ObterPorEmpresa<SequenciaLoteManifestacaoDestinatario>(empresaReferencia);
                case TipoSequenciaMovimentacao.LoteCCe: return ObterPorEmpresa<SequenciaLoteCCe>(empresaReferencia);
                case TipoSequenciaMovimentacao.LoteCancelamentoNFe: return ObterPorEmpresa<SequenciaLoteCancelamentoNFe>(empresaReferencia);
                case TipoSequenciaMovimentacao.LoteCancelamentoNFCe: return ObterPorEmpresa<SequenciaLoteCancelamentoNFCe>(empresaReferencia);
                case TipoSequenciaMovimentacao.LoteConciliacaoFinanceira: return ObterPorEmpresa<SequenciaLoteConciliacaoFinanceira>(empresaReferencia);
                // UltimoNSU reads the NF-e variant, and the CT-e counterpart has its own case,
                // UltimoNSUCTe.
                case TipoSequenciaMovimentacao.UltimoNSU: return ObterPorEmpresa<SequenciaUltimoNSUNFe>(empresaReferencia);
                case TipoSequenciaMovimentacao.LoteNFCe: return ObterPorEmpresa<SequenciaLoteNFCe>(empresaReferencia);
                case TipoSequenciaMovimentacao.ControleEntrega: return ObterPorEmpresa<SequenciaControleEntrega>(empresaReferencia);
                case TipoSequenciaMovimentacao.CTe: return ObterPorEmpresa<SequenciaCTe>(empresaReferencia);
                case TipoSequenciaMovimentacao.MDFe: return ObterPorEmpresa<SequenciaMDFe>(empresaReferencia);
                // NFSe batches, NFSe documents and RPS documents each keep their own sequence.
                case TipoSequenciaMovimentacao.LoteNFSe: return ObterPorEmpresa<SequenciaLoteNFSe>(empresaReferencia);
                case TipoSequenciaMovimentacao.NFSe: return ObterPorEmpresa<SequenciaNFSe>(empresaReferencia);
                case TipoSequenciaMovimentacao.RomaneioCarga: return ObterPorEmpresa<SequenciaRomaneioCarga>(empresaReferencia);
                case TipoSequenciaMovimentacao.OrcamentoIndustria: return ObterPorEmpresa<SequenciaOrcamentoIndustria>(empresaReferencia);
                case TipoSequenciaMovimentacao.OrdemProducao: return ObterPorEmpresa<SequenciaOrdemProducao>(empresaReferencia);
                case TipoSequenciaMovimentacao.RegistroVenda: return ObterPorEmpresa<SequenciaRegistroVenda>(empresaReferencia);
                case TipoSequenciaMovimentacao.NFCeContingencia: return ObterPorEmpresa<SequenciaNFCeContingencia>(empresaReferencia);
                case TipoSequenciaMovimentacao.DeliveryRestaurante: return ObterPorEmpresa<SequenciaDeliveryRestaurante>(empresaReferencia);
                case TipoSequenciaMovimentacao.RpsNFSe: return ObterPorEmpresa<SequenciaRpsNFSe>(empresaReferencia);
                case TipoSequenciaMovimentacao.NotaManual: return ObterPorEmpresa<SequenciaNotaManual>(empresaReferencia);
                case TipoSequenciaMovimentacao.TotemAutoatendimento: return ObterPorEmpresa<SequenciaTotemAutoatendimento>(empresaReferencia);
                // MapaOcupacaoHospedagem reads the class SequenciaHospedagem.
                case TipoSequenciaMovimentacao.MapaOcupacaoHospedagem: return ObterPorEmpresa<SequenciaHospedagem>(empresaReferencia);
                case TipoSequenciaMovimentacao.Contrato: return ObterPorEmpresa<SequenciaContrato>(empresaReferencia);
                case TipoSequenciaMovimentacao.UltimoNSUCTe: return ObterPorEmpresa<SequenciaUltimoNSUCTe>(empresaReferencia);
                case TipoSequenciaMovimentacao.PedirMenu: return ObterPorEmpresa<SequenciaPedirMenu>(empresaReferencia);
                case TipoSequenciaMovimentacao.Locacao: return ObterPorEmpresa<SequenciaLocacao>(empresaReferencia);
                case TipoSequenciaMovimentacao.OrdemDesmontagem: return ObterPorEmpresa<SequenciaOrdemDesmontagem>(empresaReferencia);
                case TipoSequenciaMovimentacao.ComandaAutoatendimento: return ObterPorEmpresa<SequenciaComandaAutoatendimento>(empresaReferencia);
                // This enum value reads the sequence subclass of the same name, separate from
                // RomaneioCarga.
                case TipoSequenciaMovimentacao.RomaneioConhecimentoTransporteEletronico: return ObterPorEmpresa<SequenciaRomaneioConhecimentoTransporteEletronico>(empresaReferencia);
                case TipoSequenciaMovimentacao.Cotacao: return ObterPorEmpresa<SequenciaCotacao>(empresaReferencia);
                // Any value without a case, including an integer cast to the enum that names no
                // member, raises ArgumentOutOfRangeException carrying that value.
                default: throw new ArgumentOutOfRangeException(nameof(tipoSequenciaMovimentacao), tipoSequenciaMovimentacao, null);
            }
        }
    }
}
