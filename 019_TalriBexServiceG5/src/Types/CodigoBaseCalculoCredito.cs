/*
 * PIS/COFINS credit base calculation codes with explicit values 1 to 18 and no gaps.
 */
namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// No member has value 0, so default(CodigoBaseCalculoCredito) or an unset field holds an
    /// unnamed value; conversions from stored numbers should expect 1 to 18.
    /// </summary>
    public enum CodigoBaseCalculoCredito
    {
        AquisicaoDeBensParaRevenda = 1,
        AquisicaoDeBensUtilizadosComoInsumo = 2,
        AquisicaoDeServicosUtilizadosComoInsumo = 3,
        EnergiaEletricaETermicaInclusiveSobAFormaDeVapor = 4,
        AlugueisDePredios = 5,
        AlugueisDeMaquinasEEquipamentos = 6,
        ArmazenagemDeMercadoriaEFreteNaOperacaoDeVenda = 7,
        ContraprestacoesDeArrendamentoMercantil = 8,
        MaquinasEquipamentosEOutrosBensIncorporadosAoAtivoImobilizadoCreditoSobreEncargosDeDepreciacao = 9,
        MaquinasEquipamentosEOutrosBensIncorporadosAoAtivoImobilizadoCreditoComBaseNoValorDeAquisicao = 10,
        AmortizacaoEDepreciacaoDeEdificacoesEBenfeitoriasEmImoveis = 11,
        DevolucaoDeVendasSujeitasAIncidenciaNaoCumulativa = 12,
        OutrasOperacoesComDireitoACredito = 13,
        AtividadeDeTransporteDeCargasSubcontratacao = 14,
        AtividadeImobiliariaCustoIncorridoDeUnidadeImobiliaria = 15,
        AtividadeImobiliariaCustoOrcadoDeUnidadeNaoConcluida = 16,
        AtividadeDePrestacaoDeServicosDeLimpezaConservacaoEManutencaoValeTransporteValeRefeicaoOuValeAlimentacaoFardamentoOuUniforme = 17,
        EstoqueDeAberturaDeBens = 18
    }
}
