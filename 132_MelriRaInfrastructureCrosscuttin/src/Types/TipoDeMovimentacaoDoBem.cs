#region

using MelriRa.Infrastructure.Crosscutting.Attribute;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Informar o tipo de movimentação que incide sobre o bem
    /// </summary>
    public enum TipoDeMovimentacaoDoBem
    {
        /// <summary>
        /// Saldo inicial de bens imobilizados
        /// </summary>
        [Descricao("SI")]
        SaldoInicialDeBensImobilizados = 0,

        /// <summary>
        /// Imobilização de bem individual
        /// </summary>
        [Descricao("IM")]
        ImobilizacaoDeBemIndividual = 1,

        /// <summary>
        /// Imobilização em andamento (componente)
        /// </summary>
        [Descricao("IA")]
        ImobilizacaoEmAndamentoComponente = 2,

        /// <summary>
        /// Conclusão de imobilização em andamento (bem resultante)
        /// </summary>
        [Descricao("CI")]
        ConclusaoDeImobilizacaoEmAndamento = 3,

        /// <summary>
        /// Imobilização oriunda do Ativo Circulante
        /// </summary>
        [Descricao("MC")]
        ImobilizacaoOriundaDoAtivoCirculante = 4,

        /// <summary>
        /// Baixa do bem
        /// </summary>
        [Descricao("BA")]
        BaixaDoBem = 5,

        /// <summary>
        /// Alienação ou transferência
        /// </summary>
        [Descricao("AT")]
        AlienacaoOuTransferencia = 6,

        /// <summary>
        /// Perecimento, extravio ou deterioração
        /// </summary>
        [Descricao("PE")]
        PerecimentoExtravioOuDeterioracao = 7,

        /// <summary>
        /// Outras saídas de Imobilizado
        /// </summary>
        [Descricao("OT")]
        OutrasSaidasDeImobilizado = 8
    }
}
