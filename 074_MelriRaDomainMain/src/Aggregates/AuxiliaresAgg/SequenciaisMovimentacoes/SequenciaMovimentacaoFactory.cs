/*
 * Builder that collects a company reference, counter, series and sequence type through chained
 * setters and turns them into the matching SequenciaMovimentacao subclass. Each setter stores one
 * field and returns the same factory, so calls can come in any order before Criar. Criar switches
 * on the stored type, passes the counter and company reference to every constructor, the series
 * only to series-bearing types, and the Ativo, Versao and Id inherited from FactoryEntityBase. The
 * entity constructors do the validation, and a type with no case yields null.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public class SequenciaMovimentacaoFactory : FactoryEntityBase<SequenciaMovimentacaoFactory>
    {
        /// <summary>
        /// Stays the empty ObjectId when the given string is not a valid id.
        /// </summary>
        private ObjectId _empresaReferencia;
        private long _contador;
        private string _serie;
        /// <summary>
        /// Until set, holds the enum's zero value, so Criar builds whichever type that value
        /// selects, or returns null.
        /// </summary>
        private TipoSequenciaMovimentacao _tipoSequenciaMovimentacao;

        public virtual SequenciaMovimentacaoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The TryParse result is ignored: for input such as "abc" or null the field becomes
            // the empty ObjectId, which then meets the entity constructor's empty-reference check
            // at Criar.
            ObjectId.TryParse(empresaReferencia, out _empresaReferencia);
            return this;
        }

        public virtual SequenciaMovimentacaoFactory SetarContador(long contador)
        {
            // Not range-checked here; a negative value is caught only when Criar reaches the base
            // constructor's non-negative check.
            _contador = contador;
            return this;
        }

        public virtual SequenciaMovimentacaoFactory SetarSerie(string serie)
        {
            // Null or empty is kept as given; types without a series ignore it.
            _serie = serie;
            return this;
        }

        public virtual SequenciaMovimentacaoFactory SetarTipoSequenciaMovimentacao(TipoSequenciaMovimentacao tipoSequenciaMovimentacao)
        {
            _tipoSequenciaMovimentacao = tipoSequenciaMovimentacao;
            return this;
        }

        /// <summary>
        /// Any failure comes from the entity constructors' checks; an unmatched type returns null
        /// rather than throwing.
        /// </summary>
        public virtual SequenciaMovimentacao Criar()
        {
            switch (_tipoSequenciaMovimentacao)
            {
                case TipoSequenciaMovimentacao.Dav:
                    // Types without a series drop _serie; only the counter, company reference and
                    // base-factory values are passed.
                    return new SequenciaDav(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.NFe:
                    // Series-bearing types receive _serie right after the counter; if SetarSerie
                    // was never called it arrives as null.
                    return new SequenciaNFe(_contador, _serie, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.NFCe:
                    return new SequenciaNFCe(_contador, _serie, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.PedidoCompra:
                    return new SequenciaPedidoCompra(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.Cotacao:
                    return new SequenciaCotacao(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.PreVenda:
                    return new SequenciaPreVenda(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.LoteNFe:
                    // LoteNFe and LoteNFCe build separate classes, so each keeps its own Tipo.
                    return new SequenciaLoteNFe(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.LoteManifestacaoDestinatario:
                    return new SequenciaLoteManifestacaoDestinatario(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.LoteCCe:
                    return new SequenciaLoteCCe(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.LoteCancelamentoNFe:
                    return new SequenciaLoteCancelamentoNFe(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.LoteCancelamentoNFCe:
                    return new SequenciaLoteCancelamentoNFCe(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.UltimoNSUNFe:
                    return new SequenciaUltimoNSUNFe(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.LoteNFCe:
                    return new SequenciaLoteNFCe(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.ControleEntrega:
                    return new SequenciaControleEntrega(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.CTe:
                    return new SequenciaCTe(_contador, _serie, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.MDFe:
                    return new SequenciaMDFe(_contador, _serie, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.LoteNFSe:
                    // LoteNFSe takes no series, while the NFSe case below does.
                    return new SequenciaLoteNFSe(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.NFSe:
                    return new SequenciaNFSe(_contador, _serie, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.OrcamentoIndustria:
                    return new SequenciaOrcamentoIndustria(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.OrdemProducao:
                    return new SequenciaOrdemProducao(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.RomaneioCarga:
                    return new SequenciaRomaneioCarga(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.RegistroVenda:
                    return new SequenciaRegistroVenda(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.NFCeContingencia:
                    // NFCeContingencia has its own class apart from NFCe and also receives the
                    // series.
                    return new SequenciaNFCeContingencia(_contador, _serie, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.DeliveryRestaurante:
                    return new SequenciaDeliveryRestaurante(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.RpsNFSE:
                    // The enum member is spelled RpsNFSE but builds SequenciaRpsNFSe, which takes
                    // no series.
                    return new SequenciaRpsNFSe(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.NotaManual:
                    return new SequenciaNotaManual(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.TotemAutoatendimento:
                    return new SequenciaTotemAutoatendimento(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.Hospedagem:
                    return new SequenciaHospedagem(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.Contrato:
                    return new SequenciaContrato(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.UltimoNSUCTe:
                    return new SequenciaUltimoNSUCTe(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.PedirMenu:
                    return new SequenciaPedirMenu(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.Locacao:
                    return new SequenciaLocacao(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.OrdemDesmontagem:
                    return new SequenciaOrdemDesmontagem(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.ComandaAutoatendimento:
                    return new SequenciaComandaAutoatendimento(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.RomaneioConhecimentoTransporteEletronico:
                    return new SequenciaRomaneioConhecimentoTransporteEletronico(_contador, _empresaReferencia, Ativo, Versao, Id);

                case TipoSequenciaMovimentacao.LoteConciliacaoFinanceira:
                    // Last mapped type; a new enum member needs a case here, or Criar returns null
                    // for it.
                    return new SequenciaLoteConciliacaoFinanceira(_contador, _empresaReferencia, Ativo, Versao, Id);
            }

            // Reached for any type without a case above, including a value outside the enum's
            // defined members; callers get null, not an exception.
            return null;
        }
    }
}
