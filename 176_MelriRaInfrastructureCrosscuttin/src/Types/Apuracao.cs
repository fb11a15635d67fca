using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    /// <summary>
    /// Credit base codes, with explicit values from 1 to 18. No member has the value 0, so
    /// default(CodigoBaseCalculoCredito) does not match any named code. Renumbering a member
    /// changes the code that gets written.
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

#if REPETICOES_FORA_DO_BUILD
    // TipoDeOperacaoRegistroF100 and OrigemDoCredito stand in their own files with the codes of
    // records F100 and A170; these repeats stay here out of the build.
    /// <summary>
    /// No values are given, so Credito is 0 and Debito is 1. Reordering the two members swaps their
    /// numbers.
    /// </summary>
    public enum TipoDeOperacaoRegistroF100
    {
        Credito,
        Debito
    }

    /// <summary>
    /// The values have gaps, with nothing from 6 to 8, from 12 to 18 or from 21 to 98. Convert from
    /// a number with Enum.IsDefined, not by position.
    /// </summary>
    public enum OrigemDoCredito
    {
        Custo = 0,
        Despesa = 1,
        ContraprestacoesDeArrendamentoMercantil = 2,
        CreditoPresumidoSobreOProdutoAgricolaAdquiridoDePessoaFisicaOuRecebidoDaCooperativa = 3,
        CreditoPresumidoDeOutrasEmpresasOuEntidadesTributadasPELOLucroPresumido = 4,
        DevolucaoDeVendas = 5,
        PorOperacoesDeVenda = 9,
        PorBensEServicosUtilizadosComoInsumo = 10,
        Importacao = 11,
        NaoAdministrativo = 19,
        Administrativo = 20,
        RateioProporcional = 99
    }
#endif

    /// <summary>
    /// Values 1 to 3 are explicit, and each Descricao text is the label shown for its option.
    /// </summary>
    public enum IndicadorDeIncidenciaTributaria
    {
        [DescricaoAttribute("Escrituração de operações com incidência exclusivamente no regime não-cumulativo (Lucro Real)")]
        ExclusivamenteNoRegimeNaoCumulativo = 1,
        [DescricaoAttribute("Escrituração de operações com incidência exclusivamente no regime cumulativo (Lucro Presumido)")]
        ExclusivamenteNoRegimeCumulativo = 2,
        [DescricaoAttribute("Escrituração de operações com incidência nos regimes cumulativo e não-cumulativo")]
        NosRegimesCumulativosENaoCumulativos = 3
    }

    /// <summary>
    /// Nenhum is -1, outside the coded values 1 and 2. It marks that no method applies, so it is
    /// not a code for the file.
    /// </summary>
    public enum IndicadorDeMetodoDeApropriacaoDeCreditos
    {
        [DescricaoAttribute("Método de apropriação direta")]
        Direta = 1,
        [DescricaoAttribute("Método de rateio proporcional (Receita bruta)")]
        RateioProporcional = 2,
        Nenhum = -1
    }

    /// <summary>
    /// Explicit values 1 and 2. The value 0 is not a defined member.
    /// </summary>
    public enum IndicadorDaApuracaoDasContribuicoesECreditos
    {
        Consolidacao = 1,
        Individualizado = 2
    }

    /// <summary>
    /// No values are given, so ArquivoOriginal is 0 and ArquivoRetificador is 1. Inserting or
    /// reordering members changes these numbers.
    /// </summary>
    public enum Finalidade
    {
        [DescricaoAttribute("Remessa de arquivo original")]
        ArquivoOriginal,
        [DescricaoAttribute("Remessa de arquivo retificador")]
        ArquivoRetificador
    }

    /// <summary>
    /// The values are explicit, and 5 to 8 are skipped, so Outros is 9 and not 5.
    /// </summary>
    public enum AtividadePreponderante
    {
        [DescricaoAttribute("Industrial ou equiparado a industrial")]
        IndustrialOuEquiparadoAIndustrial = 0,
        [DescricaoAttribute("Prestador de serviços")]
        PrestadorDeServicos = 1,
        [DescricaoAttribute("Atividade de comércio")]
        AtividadeDeComercio = 2,
        [DescricaoAttribute("Pessoas jurídicas referidas nos §§ 6º, 8º e 9º do art. 3º da Lei nº 9.718, de 1998")]
        PessoasJuridicasReferidas = 3,
        [DescricaoAttribute("Atividade imobiliária")]
        AtividadeImobiliaria = 4,
        [DescricaoAttribute("Outros")]
        Outros = 9
    }

    /// <summary>
    /// The only member is 9. Every other number, 0 included, is undefined for this enum.
    /// </summary>
    public enum IndicadorCriterioEscrituracaoApuracao
    {
        [DescricaoAttribute("Regime de competência (Escrituração detalhada)")]
        RegimeDeCompetenciaEscrituracaoDetalhada = 9
    }
}
