using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    /// <summary>
    /// Classe de implementação de fabrica de grupos de configurações.
    /// </summary>
    public partial class GrupoConfiguracaoFactory
    {
        #region Entradas
        /// <summary>
        /// Fábrica que cria uma instância <see cref="NaturezaOperacaoPadraoCompra">NaturezaOperacaoPadraoCompra</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="naturezaOperacaoPadraoCompra">Objeto que contem a natureza de operação padrão para compra.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarNaturezaOperacaoPadraoCompra(Tipo naturezaOperacaoPadraoCompra)
        {
            // The "as" cast yields null both when the argument is null and when it is any Tipo
            // other than Texto. In either case the method skips the assignment without throwing,
            // so _naturezaOperacaoPadraoCompra keeps whatever value it held before, possibly none.
            var textoConfiguracao = naturezaOperacaoPadraoCompra as Texto;

            // Only Valor is carried over from the Texto. An empty string passes the null check and
            // is stored as it is, because this method tests the object's type, not its content.
            if (textoConfiguracao != null) _naturezaOperacaoPadraoCompra = new NaturezaOperacaoPadraoCompra(textoConfiguracao.Valor);

            // This returns the same factory instance so the setters can be chained. If this setter
            // is called twice with valid input, the later call replaces the earlier value.
            return this;
        }
        #endregion

        #region Saídas
        /// <summary>
        /// Fábrica que cria uma instância <see cref="NaturezaOperacaoPadrao">NaturezaOperacaoPadrao</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="naturezaOperacaoPadrao">Objeto que contem a natureza de operação padrão para venda.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarNaturezaOperacaoPadrao(Tipo naturezaOperacaoPadrao)
        {
            // This is the sale counterpart of the purchase setter and follows the same rule. A
            // null argument or one of another Tipo leaves _naturezaOperacaoPadrao unchanged
            // instead of clearing it.
            var textoConfiguracao = naturezaOperacaoPadrao as Texto;

            if (textoConfiguracao != null) _naturezaOperacaoPadrao = new NaturezaOperacaoPadrao(textoConfiguracao.Valor);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="ModalidadeFretePadrao">ModalidadeFretePadrao</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="modalidadeFretePadraoSaida">Objeto que contem a modalidade de frete padrão para saida.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarModalidadeFretePadraoSaida(Tipo modalidadeFretePadraoSaida)
        {
            // Outbound and inbound freight both build ModalidadeFretePadrao but store it in
            // separate fields. Passing a ComboBox to the wrong setter fills the other direction
            // and reports no error.
            var comboBoxConfiguracao = modalidadeFretePadraoSaida as ComboBox;

            // The ComboBox Id is passed on, not any displayed text, so the stored setting follows
            // the chosen item's key.
            if (comboBoxConfiguracao != null) _modalidadeFretePadraoSaida = new ModalidadeFretePadrao(comboBoxConfiguracao.Id);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="ModalidadeFretePadrao">ModalidadeFretePadrao</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="modalidadeFretePadraoEntrada">Objeto que contem a modalidade de frete padrão para entrada.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarModalidadeFretePadraoEntrada(Tipo modalidadeFretePadraoEntrada)
        {
            // This mirrors the outbound freight setter. A non-ComboBox argument leaves
            // _modalidadeFretePadraoEntrada as it was, so an earlier value survives a call with
            // mismatched input.
            var comboBoxConfiguracao = modalidadeFretePadraoEntrada as ComboBox;

            if (comboBoxConfiguracao != null) _modalidadeFretePadraoEntrada = new ModalidadeFretePadrao(comboBoxConfiguracao.Id);

            return this;
        }
        #endregion

        #region Financeiros
        /// <summary>
        /// Fábrica que cria uma instância <see cref="PlanoContaOrigemTransferencia">PlanoContaOrigemTransferencia</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="planoContaOrigemTransferencia">Objeto que contem as configurações de plano de contas de origem da transferência.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarPlanoContaOrigemTransferencia(Tipo planoContaOrigemTransferencia)
        {
            // A Selecao passes on both Valor and Texto. The two are taken from the same object in
            // one step, so the stored value and its text cannot come from different selections.
            var selecao = planoContaOrigemTransferencia as Selecao;

            if (selecao != null) _planoContaOrigemTransferencia = new PlanoContaOrigemTransferencia(selecao.Valor, selecao.Texto);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="CentroCustoOrigemTransferencia">CentroCustoOrigemTransferencia</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="centroCustoOrigemTransferencia">Objeto que contem as configurações de centro de custo de origem da transferência.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarCentroCustoOrigemTransferencia(Tipo centroCustoOrigemTransferencia)
        {
            // This setter accepts only a Selecao, the same as the chart-of-accounts setters. Any
            // other Tipo is ignored without an error.
            var selecao = centroCustoOrigemTransferencia as Selecao;

            if (selecao != null) _centroCustoOrigemTransferencia = new CentroCustoOrigemTransferencia(selecao.Valor, selecao.Texto);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="PlanoContaDestinoTransferencia">PlanoContaDestinoTransferencia</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="planoContaDestinoTransferencia">Objeto que contem as configurações de plano de contas de destino da transferência.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarPlanoContaDestinoTransferencia(Tipo planoContaDestinoTransferencia)
        {
            // The destination chart of accounts is stored apart from the origin. This factory does
            // not compare the two, so origin and destination may hold the same selection.
            var selecao = planoContaDestinoTransferencia as Selecao;

            if (selecao != null) _planoContaDestinoTransferencia = new PlanoContaDestinoTransferencia(selecao.Valor, selecao.Texto);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="CentroCustoDestinoTransferencia">CentroCustoDestinoTransferencia</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="centroCustoDestinoTransferencia">Objeto que contem as configurações de centro de custo de destino da transferência.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarCentroCustoDestinoTransferencia(Tipo centroCustoDestinoTransferencia)
        {
            // The destination cost centre follows the same rule as the origin one: a null argument
            // or one of another type keeps the previous value.
            var selecao = centroCustoDestinoTransferencia as Selecao;

            if (selecao != null) _centroCustoDestinoTransferencia = new CentroCustoDestinoTransferencia(selecao.Valor, selecao.Texto);

            return this;
        }
        #endregion

        #region Industrias
        /// <summary>
        /// Fábrica que cria uma instância <see cref="EstoqueFisicoPadraoEntrada">EstoqueFisicoPadraoEntrada</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="estoqueFisicoPadrao">Objeto que contem as configurações de estoque físico padrão de entrada.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarEstoqueFisicoPadraoEntrada(Tipo estoqueFisicoPadrao)
        {
            // The entry, exit and production stock setters share the parameter name
            // estoqueFisicoPadrao. Only the method called decides which of the three fields
            // receives the value.
            var selecao = estoqueFisicoPadrao as Selecao;

            if (selecao != null) _estoqueFisicoPadraoEntrada = new EstoqueFisicoPadraoEntrada(selecao.Valor, selecao.Texto);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="EstoqueFisicoPadraoSaida">EstoqueFisicoPadraoSaida</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="estoqueFisicoPadrao">Objeto que contem as configurações de estoque físico padrão de saída.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarEstoqueFisicoPadraoSaida(Tipo estoqueFisicoPadrao)
        {
            var selecao = estoqueFisicoPadrao as Selecao;

            if (selecao != null) _estoqueFisicoPadraoSaida = new EstoqueFisicoPadraoSaida(selecao.Valor, selecao.Texto);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="EstoqueFisicoPadraoProducao">EstoqueFisicoPadraoProducao</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="estoqueFisicoPadrao">Objeto que contem as configurações de estoque físico padrão de produção.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarEstoqueFisicoPadraoProducao(Tipo estoqueFisicoPadrao)
        {
            // Production stock is a third, independent field. Setting entry or exit stock never
            // fills it.
            var selecao = estoqueFisicoPadrao as Selecao;

            if (selecao != null) _estoqueFisicoPadraoProducao = new EstoqueFisicoPadraoProducao(selecao.Valor, selecao.Texto);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="PermitirProducaoSemMateriaPrima">PermitirProducaoSemMateriaPrima</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="permitirProducaoSemMateriaPrima">Objeto que contem as configurações da permissão de produção sem matéria prima.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarPermitirProducaoSemMateriaPrima(Tipo permitirProducaoSemMateriaPrima)
        {
            // The type checked is Boleano, spelled as the class is named. A Tipo that carries a
            // yes/no value under another class is ignored.
            var booleano = permitirProducaoSemMateriaPrima as Boleano;

            if (booleano != null) _permitirProducaoSemMateriaPrima = new PermitirProducaoSemMateriaPrima(booleano.Valor);

            return this;
        }
        #endregion

        #region Frente de Caixa
        /// <summary>
        /// Fábrica que cria uma instância <see cref="NumeroViasPreVenda">NumeroViasPreVenda</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="numeroViasPreVenda">Objeto que contem o número de vias da pré-venda.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarNumeroViasPreVenda(Tipo numeroViasPreVenda)
        {
            // The number of copies is passed through without a range check here. Zero or a
            // negative number reaches the NumeroViasPreVenda constructor unchanged.
            var inteiroConfiguracao = numeroViasPreVenda as Inteiro;

            if (inteiroConfiguracao != null) _numeroViasPreVenda = new NumeroViasPreVenda(inteiroConfiguracao.Valor);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="NumeroViasRegistroVenda">NumeroViasRegistroVenda</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="numeroViasRegistroVenda">Objeto que contem o número de vias do registro de venda.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarNumeroViasRegistroVenda(Tipo numeroViasRegistroVenda)
        {
            // This follows the same rule as the pre-sale copies. An Inteiro of any value is
            // accepted, and a non-Inteiro argument keeps the previous setting.
            var inteiroConfiguracao = numeroViasRegistroVenda as Inteiro;

            if (inteiroConfiguracao != null) _numeroViasRegistroVenda = new NumeroViasRegistroVenda(inteiroConfiguracao.Valor);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="AdicionarTotaisPisCofinsObservacaoNFe">AdicionarTotaisPisCofinsObservacaoNFe</see> a partir das informações fornecidas.
        /// </summary>
        /// <param name="adicionarTotaisPisCofinsObservacaoNFe">Objeto que contém a instrução de como deseja-se exibir os totais de PIS e COFINS na observação da NFe.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarAdicionarTotaisPisCofinsObservacaoNFe(
            Tipo adicionarTotaisPisCofinsObservacaoNFe)
        {
            // Only the Boleano Valor is used. A false value is still a valid input and replaces an
            // earlier true value, unlike a null argument, which changes nothing.
            var booleano = adicionarTotaisPisCofinsObservacaoNFe as Boleano;

            if (booleano != null) _adicionarTotaisPisCofinsObservacaoNFe = new AdicionarTotaisPisCofinsObservacaoNFe(booleano.Valor);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="IniciarDavComClienteConsumidor"/> a partir das informações fornecidas.
        /// </summary>
        /// <param name="iniciarDavComClienteConsumidor">Objeto que contém a instrução se deve ser iniciado Dav com cliente consumidor ou não.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarIniciarDavComClienteConsumidor(Tipo iniciarDavComClienteConsumidor)
        {
            // The three customer-default flags are set independently. Setting one does not change
            // the others.
            var booleano = iniciarDavComClienteConsumidor as Boleano;

            if (booleano != null) _iniciarDavComClienteConsumidor = new IniciarDavComClienteConsumidor(booleano.Valor);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="IniciarDavOsComClienteConsumidor"/> a partir das informações fornecidas.
        /// </summary>
        /// <param name="iniciarDavOsComClienteConsumidor">Objeto que contém a instrução se deve ser iniciado DavOs com cliente consumidor ou não.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarIniciarDavOsComClienteConsumidor(Tipo iniciarDavOsComClienteConsumidor)
        {
            // This is the DavOs counterpart of the Dav flag and is stored in its own field.
            var booleano = iniciarDavOsComClienteConsumidor as Boleano;

            if (booleano != null) _iniciarDavOsComClienteConsumidor = new IniciarDavOsComClienteConsumidor(booleano.Valor);

            return this;
        }

        /// <summary>
        /// Fábrica que cria uma instância <see cref="IniciarOrcamentoComClienteConsumidor"/> a partir das informações fornecidas.
        /// </summary>
        /// <param name="iniciarOrcamentoComClienteConsumidor">Objeto que contém a instrução se deve ser iniciado Orçamento com cliente consumidor ou não.</param>
        /// <returns>A instância atual de <see cref="GrupoConfiguracaoFactory"/>.</returns>
        public virtual GrupoConfiguracaoFactory SetarIniciarOrcamentoComClienteConsumidor(Tipo iniciarOrcamentoComClienteConsumidor)
        {
            // If no Boleano is given, the quote flag is never assigned and keeps its prior or
            // default state.
            var booleano = iniciarOrcamentoComClienteConsumidor as Boleano;

            if (booleano != null) _iniciarOrcamentoComClienteConsumidor = new IniciarOrcamentoComClienteConsumidor(booleano.Valor);

            return this;
        }
        #endregion
    }
}
