/*
 * Defines the message kinds, the timestamped Mensagem record and a catalogue of ready-made
 * progress, warning and error messages for a database conversion. Each factory call builds a new
 * Mensagem, so its timestamp is the moment of the call. Most catalogue entries come in pairs: a
 * Projecao method for the preparation step and a Conversao method for the conversion itself, both
 * at Informacao level. The start, finish and failure messages use Aviso or Erro instead.
 */
using System;

namespace TalriBex.Module.Util
{
    /// <summary>
    /// String constants rather than an enum, so a message's TipoMensagem can hold any text; these
    /// three are the values the factories below assign.
    /// </summary>
    public class TipoMensagem
    {
        public const string Erro = "Erro";
        public const string Informacao = "Informacao";
        public const string Aviso = "Aviso";
    }

    /// <summary>
    /// Placeholder message with empty text and type; its Texto still gets the timestamp and " - "
    /// from the base constructor, and its empty TipoMensagem equals none of the TipoMensagem
    /// constants.
    /// </summary>
    public class MensagemNull : Mensagem
    {
        public MensagemNull() : base(string.Empty, string.Empty) { }
    }

    public class Mensagem
    {
        /// <summary>
        /// Texto becomes the current local date and time, formatted by the current culture, then "
        /// - " and the given text; a null texto interpolates as empty.
        /// </summary>
        public Mensagem(string texto, string tipoMensagem)
        {
            this.Texto = $"{DateTime.Now} - {texto}";
            TipoMensagem = tipoMensagem;
        }
        /// <summary>
        /// Public setter: assigning Texto later replaces the whole value, timestamp included, and
        /// adds no new timestamp.
        /// </summary>
        public string Texto { get; set; }
        public string TipoMensagem { get; set; }
    }

    public class MensagemPersonalizada
    {
        #region Mensagens
        /// <summary>
        /// Uses the innermost exception's message when there is a chain: for "A" wrapping "B"
        /// wrapping "C" the text is "C"; with no inner exception it is the exception's own message.
        /// Always Erro level.
        /// </summary>
        public static Mensagem Excecao(Exception excecao)
        {
            return new Mensagem(excecao.InnerException != null ? excecao.GetBaseException().Message : excecao.Message, TipoMensagem.Erro);
        }

        /// <summary>
        /// Aviso level, shared only with ConversaoIniciada and ConversaoFinalizada, which mark the
        /// start and end of the run rather than a step.
        /// </summary>
        public static Mensagem ConversaoAguarde()
        {
            return new Mensagem("Aguarde, a conversão será iniciada em instantes!", TipoMensagem.Aviso);
        }

        public static Mensagem ConversaoIniciada()
        {
            return new Mensagem("Iniciando conversão...", TipoMensagem.Aviso);
        }

        /// <summary>
        /// Informacao step for preparing the source database; it stands alone, with no Projecao
        /// counterpart.
        /// </summary>
        public static Mensagem ConversaoExecutarScript()
        {
            return new Mensagem("Preparando banco de dados de origem...", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Stand-alone Informacao step, with no Projecao/Conversao pair.
        /// </summary>
        public static Mensagem AtualizarEmitente()
        {
            return new Mensagem("Atualizando emitente", TipoMensagem.Informacao);
        }

        /// <summary>
        /// First of the Projecao/Conversao pairs: the Projecao text announces preparing the entity
        /// and the matching Conversao text announces converting it, both at Informacao level.
        /// </summary>
        public static Mensagem ProjecaoOperacaoFiscal()
        {
            return new Mensagem("Preparando operação fiscal", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Conversao half of the pair above; each call returns a new Mensagem stamped with the time
        /// of the call.
        /// </summary>
        public static Mensagem ConversaoOperacaoFiscal()
        {
            return new Mensagem("Convertendo operação fiscal", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoTipoPersonalizado()
        {
            return new Mensagem("Preparando cadastro de tipo personalizado", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoTipoPersonalizado()
        {
            return new Mensagem("Convertendo tipo personalizado", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Five tax pairs follow in this order: municipal, state, IPI, PIS/COFINS and federal, each
        /// a Projecao then a Conversao factory.
        /// </summary>
        public static Mensagem ProjecaoTributacaoMunicipal()
        {
            return new Mensagem("Preparando cadastro da tributação municipal", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoTributacaoMunicipal()
        {
            return new Mensagem("Convertendo tributação municipal", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoTributacaoEstadual()
        {
            return new Mensagem("Preparando cadastro da tributação estadual", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoTributacaoEstadual()
        {
            return new Mensagem("Convertendo tributação estadual", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoTributacaoIpi()
        {
            return new Mensagem("Preparando cadastro da tributação IPI", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoTributacaoIpi()
        {
            return new Mensagem("Convertendo tributação IPI", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoTributacaoPisCofins()
        {
            return new Mensagem("Preparando cadastro da tributação PIS/COFINS", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoTributacaoPisCofins()
        {
            return new Mensagem("Convertendo tributação PIS/COFINS", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoTributacaoFederal()
        {
            return new Mensagem("Preparando cadastro da tributação federal", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoTributacaoFederal()
        {
            return new Mensagem("Convertendo tributação federal", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Brand, unit of measure, sub-group and group registration pairs follow, each Projecao
        /// text using "Preparando cadastro".
        /// </summary>
        public static Mensagem ProjecaoMarca()
        {
            return new Mensagem("Preparando cadastro da marca", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoMarca()
        {
            return new Mensagem("Convertendo marca", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoUnidadeMedida()
        {
            return new Mensagem("Preparando cadastro da unidade de medida", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoUnidadeMedida()
        {
            return new Mensagem("Convertendo unidade de medida", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Its Conversao text uses the longer "Realizando a conversão de" phrasing, which also
        /// appears for grid rows and columns, payment methods, accounts, commissions, payments and
        /// receipts, and kits.
        /// </summary>
        public static Mensagem ProjecaoSubGrupo()
        {
            return new Mensagem("Preparando cadastro de sub grupo", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoSubGrupo()
        {
            return new Mensagem("Realizando a conversão de sub grupo", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoGrupo()
        {
            return new Mensagem("Preparando cadastro do grupo", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoGrupo()
        {
            return new Mensagem("Convertendo grupo", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Grid row and column pair, kept separate from the ProjecaoGrade/ConversaoGrade pair that
        /// follows.
        /// </summary>
        public static Mensagem ProjecaoLinhaColunaGrade()
        {
            return new Mensagem("Preparando cadastro de linha e coluna da grade", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoLinhaColunaGrade()
        {
            return new Mensagem("Realizando a conversão de linha e coluna da grade", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoGrade()
        {
            return new Mensagem("Preparando cadastro da grade", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoGrade()
        {
            return new Mensagem("Convertendo grade", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Printer, sector and the two price index pairs follow, each a registration preparation
        /// then a conversion.
        /// </summary>
        public static Mensagem ProjecaoImpressora()
        {
            return new Mensagem("Preparando cadastro da impressora", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoImpressora()
        {
            return new Mensagem("Convertendo impressora", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoSetor()
        {
            return new Mensagem("Preparando cadastro do setor", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoSetor()
        {
            return new Mensagem("Convertendo setor", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Cost-price index pair; the sale-price index pair after it uses the same wording with
        /// "venda" in place of "custo".
        /// </summary>
        public static Mensagem ProjecaoIndicesCalculosPrecoCusto()
        {
            return new Mensagem("Preparando cadastro do  indice de calculo preço de custo", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoIndicesCalculosPrecoCusto()
        {
            return new Mensagem("Convertendo indice de calculo preço de custo", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoIndicesCalculosPrecoVenda()
        {
            return new Mensagem("Preparando cadastro do  indice de calculo preço de venda", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoIndicesCalculosPrecoVenda()
        {
            return new Mensagem("Convertendo indice de calculo preço de venda", TipoMensagem.Informacao);
        }

        /// <summary>
        /// People, profiles and users follow as three consecutive Projecao/Conversao pairs.
        /// </summary>
        public static Mensagem ProjecaoPessoa()
        {
            return new Mensagem("Preparando cadastro de pessoas", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoPessoa()
        {
            return new Mensagem("Convertendo cadastro de pessoas", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoPerfil()
        {
            return new Mensagem("Preparando cadastro de perfis", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoPerfil()
        {
            return new Mensagem("Convertendo cadastro de perfis", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoUsuario()
        {
            return new Mensagem("Preparando cadastro de usuários", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoUsuario()
        {
            return new Mensagem("Convertendo cadastro de usuários", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Financial pairs follow: chart of accounts, cost centres, payment methods and accounts,
        /// then account movements and commissions.
        /// </summary>
        public static Mensagem ProjecaoPlanoConta()
        {
            return new Mensagem("Preparando cadastro de plano de contas", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoPlanoConta()
        {
            return new Mensagem("Convertendo plano de contas", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoCentroCusto()
        {
            return new Mensagem("Preparando cadastro de centro de custos", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoCentroCusto()
        {
            return new Mensagem("Convertendo centro de custos", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoFormaPagamento()
        {
            return new Mensagem("Preparando cadastro de formas de pagamento", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoFormaPagamento()
        {
            return new Mensagem("Realizando a conversão de formas de pagamento", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoConta()
        {
            return new Mensagem("Preparando cadastro de contas", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoConta()
        {
            return new Mensagem("Realizando a conversão de contas", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Account movement pair; its Projecao text drops the "cadastro" wording used by the
        /// registration pairs above.
        /// </summary>
        public static Mensagem ProjecaoMovimentoConta()
        {
            return new Mensagem("Preparando movimentos da contas", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoMovimentoConta()
        {
            return new Mensagem("Convertendos movimentos da conta", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoComissoes()
        {
            return new Mensagem("Preparando comissões", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoComissoes()
        {
            return new Mensagem("Realizando a conversão de comissões", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Objects pair, followed by the movement sequence pair, both without the "cadastro"
        /// wording.
        /// </summary>
        public static Mensagem ProjecaoObjetos()
        {
            return new Mensagem("Preparando objetos", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoObjetos()
        {
            return new Mensagem("Convertendos objetos", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoSequenciaMovimentacao()
        {
            return new Mensagem("Preparando sequência movimentação", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoSequenciaMovimentacao()
        {
            return new Mensagem("Convertendo sequência movimentação", TipoMensagem.Informacao);
        }

        /// <summary>
        /// One message for both preparing and converting movements: there is no separate Conversao
        /// factory for this step.
        /// </summary>
        public static Mensagem ProjecaoConversaoMovimentacoes()
        {
            return new Mensagem("Preparando e convertendo as movimentações", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoRegistroRz()
        {
            return new Mensagem("Preparando registro da redução Z", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoRegistroRz()
        {
            return new Mensagem("Convertendo redução Z", TipoMensagem.Informacao);
        }

        /// <summary>
        /// The next four pairs (movimentações farmácia popular, receitas, inutilizações, etiquetas)
        /// use the short "Preparando" wording without "cadastro".
        /// </summary>
        public static Mensagem ProjecaoMovimentacoesFarmaciaPopular()
        {
            return new Mensagem("Preparando movimentações farmácia popular", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoMovimentacoesFarmaciaPopular()
        {
            return new Mensagem("Convertendos movimentações farmácia popular", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoReceitas()
        {
            return new Mensagem("Preparando receitas", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoReceitas()
        {
            return new Mensagem("Convertendos receitas", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoInutilizacao()
        {
            return new Mensagem("Preparando inutilizações", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoInutilizacao()
        {
            return new Mensagem("Convertendos inutilizações", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoEtiquetas()
        {
            return new Mensagem("Preparando etiquetas", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoEtiquetas()
        {
            return new Mensagem("Convertendos etiquetas", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Payments and receipts pair, then boletos; both Projecao texts still omit "cadastro".
        /// </summary>
        public static Mensagem ProjecaoPagamentoRecebimento()
        {
            return new Mensagem("Preparando pagamentos e recebimentos", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoPagamentoRecebimento()
        {
            return new Mensagem("Realizando a conversão de pagamentos e recebimentos", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoBoleto()
        {
            return new Mensagem("Preparando boletos", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoBoleto()
        {
            return new Mensagem("Convertendos boletos", TipoMensagem.Informacao);
        }

        /// <summary>
        /// From here to the configuration pair, Projecao texts again say "Preparando cadastro" for
        /// registrations, except jornada, turno and configuração.
        /// </summary>
        public static Mensagem ProjecaoProdutoServicoEmpresa()
        {
            return new Mensagem("Preparando cadastro de produto e serviço empresa", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoProdutoServicoEmpresa()
        {
            return new Mensagem("Convertendo produto e serviço empresa", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoPromocao()
        {
            return new Mensagem("Preparando cadastro de promoção", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoPromocao()
        {
            return new Mensagem("Convertendo promoção", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoTabelaPreco()
        {
            return new Mensagem("Preparando cadastro de tabela de preço", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoTabelaPreco()
        {
            return new Mensagem("Convertendo tabela de preço", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Like the sub-group pair, its Conversao text uses "Realizando a conversão de".
        /// </summary>
        public static Mensagem ProjecaoKit()
        {
            return new Mensagem("Preparando cadastro de kit", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoKit()
        {
            return new Mensagem("Realizando a conversão de kit", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoFatorConversao()
        {
            return new Mensagem("Preparando cadastro de fator de conversão", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoFatorConversao()
        {
            return new Mensagem("Convertendo fator de conversão", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoBico()
        {
            return new Mensagem("Preparando cadastro de bico", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoBico()
        {
            return new Mensagem("Convertendo bico", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoTanque()
        {
            return new Mensagem("Preparando cadastro de tanque", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoTanque()
        {
            return new Mensagem("Convertendo tanque", TipoMensagem.Informacao);
        }

        /// <summary>
        /// The Conversao text of this pair says "produto fornecedor" without the "relação" wording
        /// of its Projecao text.
        /// </summary>
        public static Mensagem ProjecaoRelacaoProdutoFornecedor()
        {
            return new Mensagem("Preparando cadastro de relação produto fornecedor", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoRelacaoProdutoFornecedor()
        {
            return new Mensagem("Convertendo produto fornecedor", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoEmailModelo()
        {
            return new Mensagem("Preparando cadastro de modelo de email", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoEmailModelo()
        {
            return new Mensagem("Convertendo modelo de email", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Jornada and turno pairs use the short "Preparando" wording without "cadastro".
        /// </summary>
        public static Mensagem ProjecaoJornada()
        {
            return new Mensagem("Preparando jornada", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoJornada()
        {
            return new Mensagem("Convertendo jornada", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoTurno()
        {
            return new Mensagem("Preparando turno", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoTurno()
        {
            return new Mensagem("Convertendo turno", TipoMensagem.Informacao);
        }

        public static Mensagem ProjecaoProfissao()
        {
            return new Mensagem("Preparando cadastro de profissão", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoProfissao()
        {
            return new Mensagem("Convertendo profissão", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Last of the step pairs; the finish messages below are not paired.
        /// </summary>
        public static Mensagem ProjecaoConfiguracao()
        {
            return new Mensagem("Preparando configuração", TipoMensagem.Informacao);
        }

        public static Mensagem ConversaoConfiguracao()
        {
            return new Mensagem("Convertendo configuração", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Aviso-level success message; its partial-failure sibling below uses Erro instead.
        /// </summary>
        public static Mensagem ConversaoFinalizada()
        {
            return new Mensagem("Conversão da base de dados realizada com sucesso ;-)", TipoMensagem.Aviso);
        }

        /// <summary>
        /// Erro level although the run completed, so anything that treats Erro messages as failures
        /// also shows this; the text points the user to the logs.
        /// </summary>
        public static Mensagem ConversaoFinalizadaComErros()
        {
            return new Mensagem("Conversão da base de dados foi realizada, porém alguns registros não foram convertidos :(, consulte os logs!", TipoMensagem.Erro);
        }

        /// <summary>
        /// Informacao-level notice about the passwords of converted users, advising a change after
        /// the first login.
        /// </summary>
        public static Mensagem ConversaoOberservacao()
        {
            return new Mensagem("Atenção: Devido ao fato do conversor não descriptografar as senhas dos usuários do G5, todas as senhas serão (admin). Por questões de segurança, aconselhamos que a senha seja modificada após o primeiro login", TipoMensagem.Informacao);
        }

        /// <summary>
        /// Prefixes the caller's text; with the constructor's timestamp, ConversaoErro("x") gives
        /// the current date and time, then " - Falha na conversão: x". A null erro interpolates as
        /// empty, leaving only the prefix.
        /// </summary>
        public static Mensagem ConversaoErro(string erro)
        {
            return new Mensagem($"Falha na conversão: {erro}", TipoMensagem.Erro);
        }

        #endregion
    }
}
