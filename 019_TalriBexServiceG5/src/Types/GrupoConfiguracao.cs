/*
 * Groups configuration settings by area.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum GrupoConfiguracao
    {
        Cadastro,
        Saida,
        Entrada,
        Financeiro,
        Geral,
        BaseDados,
        Nfe,
        Sngpc,
        TerminalConsulta,
        Email,
        Restaurante,
        AbcFarma,
        Posto,
        RevendaAutorizada,
        /// <summary>
        /// The implicit members above run from Cadastro at 0 to RevendaAutorizada at 13, so the
        /// explicit values from 14 to 22 continue without a gap.
        /// </summary>
        AplicacoesRegrasTabelas = 14,
        AssociacaoBico = 15,
        Auxiliar = 16,
        ConfiguracaoDiversas = 17,
        ConfiguracoesServidor = 18,
        EntradaECO = 19,
        Identificacao = 20,
        Servicos = 21,
        Servidor = 22
    }
}
