/*
 * Turns payment-and-receipt account models into domain Conta objects by two routes. Morfar looks
 * up an existing account by Id in the cached InformacaoPadrao.Contas and treats the ContaNull
 * marker as no account. RetornaObjetoConta builds a new account through the fluent ContaFactory.
 * It copies agency data as given and matches bank-specific codes against the bank found by the
 * agency's bank code. The enum fields go through Morfar extensions, such as those in the sibling
 * projection classes.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Crosscutting;
using TalriBex.Framework.Helpers;
using PagamentoRecebimento = TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    /// <summary>
    /// Extension methods that project the framework's account models onto the domain Conta type.
    /// </summary>
    public static class ContaProjection
    {
        /// <summary>
        /// Resolves a model account to the domain instance already held in InformacaoPadrao.Contas
        /// instead of building a new one.
        /// </summary>
        public static Conta Morfar(this PagamentoRecebimento.Objects.Conta conta)
        {
            // SingleOrDefault yields null when the entry for this Id is empty and throws if it
            // holds more than one account.
            if (!conta.Is<PagamentoRecebimento.Objects.ContaNull>())
                return InformacaoPadrao.Contas[conta.Id].SingleOrDefault();

            // A ContaNull marker maps to a null Conta, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Builds a fresh domain Conta from a conversion model, so nothing is read from the
        /// InformacaoPadrao cache.
        /// </summary>
        public static Conta RetornaObjetoConta(this PagamentoRecebimento.ContaConversao contaConversao)
        {
            // Resolves the bank once by its code. Every later bank-dependent setting uses the
            // null-conditional operator, so an unknown code gives null settings and a bank id of 0
            // instead of throwing.
            var banco = MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.BancoBoletoValueObjectService
                                     .ObterBancoBoletoPorCodigo(contaConversao.Agencia.CodigoBanco);

            // Each bank-dependent code picks the bank's matching entry, or else the bank's first
            // entry. For example, an instruction code absent from banco.Instrucoes still sets the
            // bank's first instruction. TipoCobranca uses LastOrDefault, so with duplicate codes
            // it takes the last match, while the other lookups take the first. Criar ends the
            // chain and returns the built Conta.
            return FluentFactory<ContaFactory>.Init()
                                              .SetarAtivo(contaConversao.Ativo)
                                              .SetarDescricao(contaConversao.Descricao)
                                              .SetarNumeroAgencia(contaConversao.Agencia.NumeroAgencia)
                                              .SetarDigitoAgencia(contaConversao.Agencia.DigitoAgencia)
                                              .SetarNumeroConta(contaConversao.Agencia.NumeroConta)
                                              .SetarDigitoConta(contaConversao.Agencia.DigitoConta)
                                              .SetarCodigoCedente(contaConversao.Agencia.CodigoCedente)
                                              .SetarDigitoCodigoCedente(contaConversao.Agencia.DigitoCodigoCedente)
                                              .SetarOperacao(contaConversao.Agencia.Operacao)
                                              .SetarConvenio(contaConversao.Agencia.Convenio)
                                              .SetarContrato(contaConversao.Agencia.Contrato)
                                              .SetarDiasIniciarCobrancaDeJuro(contaConversao.Agencia.DiasParaIniciarCobrancaDeJuro)
                                              .SetarPercentualJuroMensal(contaConversao.Agencia.PercentualJuroMensal)
                                              .SetarDiasIniciarCobrancaDaMulta(contaConversao.Agencia.DiasParaIniciarCobrancaMulta)
                                              .SetarPercentualMulta(contaConversao.Agencia.PercentualMulta)
                                              .SetarLocalPagamento(contaConversao.Agencia.LocalPagamento)
                                              .SetarIdentificacaoAceiteNaoAceite(contaConversao.Agencia.Aceite.Morfar())
                                              .SetarLayoutArquivoRemessaRetorno(contaConversao.Agencia.LayoutArquivoRemessaRetorno.Morfar())
                                              .SetarFinalidadeArquivoRemessaRetorno(contaConversao.Agencia.FinalidadeArquivoRemesseRetorno.Morfar())
                                              .SetarOutrasInstrucoes(contaConversao.Agencia.OutrasInstrucoes)
                                              .SetarPrimeiraInstrucao(banco?.Instrucoes?.FirstOrDefault(b => b.Codigo == contaConversao.Agencia.PrimeiraInstrucao) ?? banco?.Instrucoes?.FirstOrDefault())
                                              .SetarDiasPrimeiraInstrucao(contaConversao.Agencia.DiasPrimeiraInstrucao)
                                              .SetarSegundaInstrucao(banco?.Instrucoes?.FirstOrDefault(b => b.Codigo == contaConversao.Agencia.SegundaInstrucao) ?? banco?.Instrucoes?.FirstOrDefault())
                                              .SetarDiasSegundaInstrucao(contaConversao.Agencia.DiasSegundaInstrucao)
                                              .SetarTipoEmissao(banco?.TiposEmissao?.FirstOrDefault(b => b.Codigo == contaConversao.Agencia.TipoEmissao) ?? banco?.TiposEmissao?.FirstOrDefault())
                                              .SetarTipoDistribuicao(banco?.TiposDistribuicao?.FirstOrDefault(b => b.Codigo == contaConversao.Agencia.TipoDistribuicao) ?? banco?.TiposDistribuicao?.FirstOrDefault())
                                              .SetarTipoCobranca(banco?.TiposCobranca?.LastOrDefault(b => b.Codigo == contaConversao.Agencia.TipoCobranca) ?? banco?.TiposCobranca?.FirstOrDefault())
                                              .SetarFormaCadastramento(banco?.FormasCadastramento?.FirstOrDefault(b => b.Codigo == contaConversao.Agencia.FormaCadastramento) ?? banco?.FormasCadastramento?.FirstOrDefault())
                                              .SetarEspecieTitulo(banco?.EspeciesTitulo?.FirstOrDefault(b => b.Codigo == contaConversao.Agencia.EspecieTitulo) ?? banco?.EspeciesTitulo?.FirstOrDefault())
                                              .SetarCarteira(banco?.Carteiras?.FirstOrDefault(b => b.Codigo == contaConversao.Agencia.Carteira) ?? banco?.Carteiras?.FirstOrDefault())
                                              .SetarSolucao(contaConversao.Agencia.Solucao.Morfar())
                                              .SetarBanco(banco?.IdSequencial ?? 0)
                                              .SetarBoleto(contaConversao.EmiteBoleto)
                                              .SetarSequenciaInicialNossoNumero(contaConversao.Agencia.SequenciaNossoNumero)
                                              .SetarDiretorioArquivoRemessa(contaConversao.Agencia.DiretorioArquivoRemessa)
                                              .SetarDiretorioArquivoRetorno(contaConversao.Agencia.DiretorioArquivoRetorno)
                                              .SetarNumeroSequencialArquivo(contaConversao.Agencia.SequenciaArquivoRemessa)
                                              .Criar();
        }        
    }
}
