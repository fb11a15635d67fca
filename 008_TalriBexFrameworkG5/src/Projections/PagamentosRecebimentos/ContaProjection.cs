/*
 * Converts a collection of G5 Conta objects into G4 ContaConversao objects, one for each input and
 * in the same order. Each account first goes through ValidarConta, which may replace its
 * Descricao. Its basic fields are then copied with SetarConta. Agency and boleto settings are
 * added with SetarAgencia only when the account has a ContaAgencia and emits boletos.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceG5.Objects;
using TalriBex.ServiceG5.Objects.Contas;

namespace TalriBex.FrameworkG5.Projections.PagamentosRecebimentos
{
    /// <summary>
    /// Classe responsavel por fazer a conversao do G5 de contas para o G4
    /// </summary>
    public static class ContaProjection
    {
        /// <summary>
        /// Retorna uma lista de ContaConversao com todos os dados convertidos do G5
        /// </summary>
        /// <param name="contas">IEnumerable de Conta </param>
        /// <returns>IEnumerable de ContaConverso </returns>
        public static IEnumerable<ContaConversao> ProjectListModelAsConversao(this IEnumerable<Conta> contas)
        {
            // ToList runs the projection right away, so the Descricao changes made by ValidarConta
            // happen during this call and not later when the result is enumerated.
            return contas.Select(conta => ProjectModelAsConversao(conta)).ToList();
        }

        private static void ValidarConta(Conta conta)
        {
            // The fixed description is set when the Id is 1 or any ContaAgencia is present, even
            // if the account does not emit boletos.
            if (conta.Id == 1 || conta.ContaAgencia != null)
                conta.Descricao = "Livro Caixa Conta Boleto";
        }

        /// <summary>
        /// Converte Conta do G5 para o ContaConverso do G4
        /// </summary>
        /// <param name="conta">Conta</param>
        /// <returns> ContaConverso </returns>
        private static ContaConversao ProjectModelAsConversao(Conta conta)
        {
            var contaConversao = new ContaConversao();

            // Runs before SetarConta so that the replaced description is the one copied into the
            // result.
            ValidarConta(conta);
            contaConversao.SetarConta(
                conta.Id,
                conta.Ativo,
                conta.Descricao,
                conta.EmiteBoletoBancario);

            // An account with no ContaAgencia, or with EmiteBoletoBancario false, keeps only the
            // SetarConta fields. This check also stops the ContaAgencia reads below from running
            // on null.
            if (conta.ContaAgencia == null || !conta.EmiteBoletoBancario) return contaConversao;

            // Null text fields become an empty string and missing lookup objects become code 0;
            // for example, a null Banco gives 0. The Carteira code goes through ToInt first and
            // enums are passed by name. Numeric fields and both file paths are passed as they are.
            contaConversao.SetarAgencia(
                conta.ContaAgencia.NumeroDaAgencia ?? "",
                conta.ContaAgencia.DigitoDaAgencia ?? "",
                conta.ContaAgencia.NumeroDaConta ?? "",
                conta.ContaAgencia.DigitoDaConta ?? "",
                conta.ContaAgencia.CodigoDoCedente ?? "",
                conta.ContaAgencia.DigitoCodigoDoCedente ?? "",
                conta.ContaAgencia.Operacao ?? "",
                conta.ContaAgencia.Convenio ?? "",
                conta.ContaAgencia.Contrato ?? "",
                conta.ContaAgencia.DiasIniciarCobrancaDeJuro,
                conta.ContaAgencia.PercentualJuroMensal,
                conta.ContaAgencia.DiasIniciarCobrancaDaMulta,
                conta.ContaAgencia.PercentualMulta,
                conta.ContaAgencia.LocalPagamento ?? "",
                conta.ContaAgencia.Aceite.GetNameEnum(),
                conta.ContaAgencia.LeiauteArquivoRemessaRetorno.GetNameEnum(),
                conta.ContaAgencia.FinalidadeArquivoRemessaRetorno.GetNameEnum(),
                conta.ContaAgencia.Instrucoes ?? "",
                conta.ContaAgencia.PrimeiraInstrucao?.Codigo ?? 0,
                conta.ContaAgencia.DiasPrimeiraInstrucao,
                conta.ContaAgencia.SegundaInstrucao?.Codigo ?? 0,
                conta.ContaAgencia.DiasSegundaInstrucao,
                conta.ContaAgencia.TipoEmissao?.Codigo ?? 0,
                conta.ContaAgencia.TipoDistribuicao?.Codigo ?? 0,
                conta.ContaAgencia.TipoCobranca?.Codigo ?? 0,
                conta.ContaAgencia.FormaCadastramento?.Codigo ?? 0,
                conta.ContaAgencia.EspecieTitulo?.Codigo ?? 0,
                conta.ContaAgencia.Carteira?.Codigo.ToInt() ?? 0,
                conta.ContaAgencia.SolucaoCef.GetNameEnum(),
                conta.ContaAgencia.Banco?.Codigo ?? 0,
                conta.ContaAgencia.NumeroSequenciaNossoNumero,
                conta.ContaAgencia.NumeroSequenciaArquivoRemessa,
                conta.ContaAgencia.CaminhoArquivoRemessa,
                conta.ContaAgencia.CaminhoArquivoRetorno);
            return contaConversao;
        }
    }
}
