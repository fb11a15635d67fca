/*
 * Builds default configuration objects for an issuer, identified by a reference string. One helper
 * creates a movement sequence, and the other assembles a configuration that ties the issuer to
 * sequence references, the accounts used for installments created by inflows and outflows, and a
 * cost center for sale items. Both helpers only fill factory properties from their arguments and
 * return the result of the factory's Init.
 */
using MongoDB.Bson;

using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Infrastructure.Crosscutting;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        /// <summary>
        /// The attribute tells the JIT compiler never to inline this method, so each call keeps its
        /// own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SequenciaMovimentacao ObterSequencia(string emitenteReferencia, TipoSequenciaMovimentacao tipoSequenciaMovimentacao, string serie = null, long numero = 0)
        {
            // When the optional arguments are omitted, a null series and the number 0 go to the
            // factory unchanged.
            return new SequenciaMovimentacaoFactory
            {
                EmitenteReferencia = emitenteReferencia,
                TipoSequenciaMovimentacao = tipoSequenciaMovimentacao,
                SerieDocumento = serie,
                Numero = numero
            }.Init();
        }

        /// <summary>
        /// Most sequences arrive as ObjectId references, but the NFSe sequence arrives as a full
        /// object, and the accounts and cost center are passed as objects rather than ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Configuracao ObterConfiguracaoPadrao(
            string emitenteReferencia,
            ObjectId sequenciaPedidoCompra,
            ObjectId sequenciaDav,
            PlanoConta planoContaParaParcelaGeradaPelaSaida,
            PlanoConta planoContaParaParcelaGeradaPelaEntrada,
            CentroCusto centroCusto,
            ObjectId sequenciaControleEntrega,
            ObjectId sequenciaLoteNfse,
            SequenciaNFSe sequenciaNfse,
            ObjectId sequenciaRpsNfse,
            ObjectId sequenciaHospedagem,
            ObjectId sequenciaContrato,
            ObjectId sequenciaLocacao,
            ObjectId sequenciaCotacao)
        {
            // The NFSe sequence is stored only by its Id, so a null sequenciaNfse throws
            // NullReferenceException here before Init runs.
            return new ConfiguracaoFactory
            {
                EmitenteReferencia = emitenteReferencia,
                SequenciaHospedagemReferencia = sequenciaHospedagem,
                SequenciaLocacaoReferencia = sequenciaLocacao,
                SequenciaControleEntregaReferencia = sequenciaControleEntrega,
                CentroCustoParaArtigoVenda = centroCusto,
                PlanoContaParaParcelaGeradaPelaSaida = planoContaParaParcelaGeradaPelaSaida,
                PlanoContaParaParcelaGeradaPelaEntrada = planoContaParaParcelaGeradaPelaEntrada,
                SequenciaContratoReferencia = sequenciaContrato,
                //Sequências 
                SequenciaDavReferencia = sequenciaDav,
                SequenciaNFSeReferencia = sequenciaNfse.Id,
                SequenciaPedidoCompraReferencia = sequenciaPedidoCompra,
                //sequências NFSe
                SequenciaLoteNFSeReferencia = sequenciaLoteNfse,
                SequenciaRpsNFSeReferencia = sequenciaRpsNfse,
                SequenciaCotacaoCompraReferencia = sequenciaCotacao
            }.Init();
        }
    }
}
