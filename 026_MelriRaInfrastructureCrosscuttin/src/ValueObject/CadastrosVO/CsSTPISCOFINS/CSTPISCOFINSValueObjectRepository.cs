/*
 * Lists the CSTs of PIS and COFINS, one instance of its own class per code, 33 in all. The
 * incoming and outgoing search services read them through CSTPISCOFINSValueObjectService.Dados.
 * Each of those services picks from this single list by the interface a class implements, not by
 * the Entradas or Saidas namespace the class lives in.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS
{
    /// <summary>
    /// The CSTs of PIS and COFINS, of outgoing (01 to 49) and incoming (50 to 99) operations.
    /// </summary>
    public class CSTPISCOFINSValueObjectRepository : ValueObjectRepository<CSTPISCOFINS>
    {
        /// <summary>
        /// The expression body builds a new list of new instances on every read, so no instance is
        /// shared between callers. A new code shows in the incoming or outgoing search only if its
        /// class implements ICSTPISCOFINSEntrada or ICSTPISCOFINSSaida, because those two services
        /// filter this list with an is check.
        /// </summary>
        public override IReadOnlyCollection<CSTPISCOFINS> Dados => new List<CSTPISCOFINS>
        {
            new OperacaoTributavelComAliquotaBasica(), new OperacaoTributavelComAliquotaDiferenciada(),
            new OperacaoTributavelComAliquotaPorUnidadeDeMedidaDoProduto(),
            new OperacaoTributavelMonofasicaRevendaAliquotaZero(),
            new OperacaoTributavelPorSubstituicaoTributaria(), new OperacaoTributavelAliquotaZero(),
            new OperacaoIsentaDaContribuicao(), new OperacaoSemIncidenciaDaContribuicao(),
            new OperacaoComSuspensaoDaContribuicao(), new OutrasOperacoesDeSaida(),
            new OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno(),
            new OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno(),
            new OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaDeExportacao(),
            new OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno(),
            new OperacaoComDireitoACreditoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao(),
            new OperacaoComDireitoACreditoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao(),
            new OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao(),
            new CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno(),
            new CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno(),
            new CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaDeExportacao(),
            new CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno(),
            new CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao(),
            new CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao(),
            new CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao(),
            new CreditoPresumidoOutrasOperacoes(), new OperacaoDeAquisicaoSemDireitoACredito(),
            new OperacaoDeAquisicaoComIsencao(), new OperacaoDeAquisicaoComSuspensao(),
            new OperacaoDeAquisicaoAliquotaZero(), new OperacaoDeAquisicaoSemIncidenciaDaContribuicao(),
            new OperacaoDeAquisicaoPorSubstituicaoTributaria(), new OutrasOperacoesDeEntrada(),
            new OutrasOperacoes()
        };
    }
}
