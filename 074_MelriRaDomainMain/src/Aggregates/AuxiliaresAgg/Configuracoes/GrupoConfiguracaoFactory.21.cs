/*
 * Fills a configuration factory through chained setter calls. Each Setar method takes a loosely
 * typed Tipo and uses pattern matching to check that it is the expected concrete kind (Lista,
 * Boleano, Inteiro, ComboBox, DataHora, Texto or Selecao). On a match, it wraps that value's
 * payload in a dedicated configuration value object and stores it in a private field. On a
 * mismatch or null, the field is left as it was, with no exception. Every method returns the same
 * instance, so calls chain in any order, and a later call for the same setting replaces the
 * earlier object.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// ToList builds a new list from whatever the Lista enumerates at this moment, so the
        /// stored ListaEspeciePagamentoVisivel is based on that list, not on the Lista itself.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarListaEspeciePagamentoVisivel(Tipo listaEspeciePagamentoVisivel)
        {
            // The type pattern fails for null as well as for any other Tipo kind, so a Boleano or
            // Inteiro passed here is silently ignored and the previous value is kept.
            if ((listaEspeciePagamentoVisivel is Lista lista))
                if (lista!= null)
                    _listaEspeciePagamentoVisivel = new ListaEspeciePagamentoVisivel(lista.ToList());
            // Returning this on every path, match or not, keeps a chain of Setar calls going even
            // when one argument is rejected.
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarEnviarBoletoCTeNoMesmoEmail(Tipo enviarBoletoCTeNoMesmoEmail)
        {
            // Only the Boleano's Valor is copied into the value object; the Boleano instance
            // itself is not kept.
            if ((enviarBoletoCTeNoMesmoEmail is Boleano boleano))
                if (boleano!= null)
                    _enviarBoletoCTeNoMesmoEmail = new EnviarBoletoCTeNoMesmoEmail(boleano.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarQuantidadeObjetosExibirMapaLocacoes(Tipo quantidadeObjetosExibirMapaLocacoes)
        {
            // Valor is passed on unchanged, so 0 or a negative count reaches
            // QuantidadeObjetosExibirMapaLocacoes as is; for example, an Inteiro with Valor 20
            // yields QuantidadeObjetosExibirMapaLocacoes(20).
            if ((quantidadeObjetosExibirMapaLocacoes is Inteiro inteiro))
                if (inteiro!= null)
                    _quantidadeObjetosExibirMapaLocacoes = new QuantidadeObjetosExibirMapaLocacoes(inteiro.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarQuantidadeDiasExibirMapaLocacoes(Tipo quantidadeDiasExibirMapaLocacoes)
        {
            // Same handling as the object count above, but it fills the separate days setting, so
            // the two limits are set independently.
            if ((quantidadeDiasExibirMapaLocacoes is Inteiro inteiro))
                if (inteiro!= null)
                    _quantidadeDiasExibirMapaLocacoes = new QuantidadeDiasExibirMapaLocacoes(inteiro.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarTiposLimiteValorCashback(Tipo tiposLimiteValorCashback)
        {
            // For a ComboBox, the stored value is its Name string, not a numeric value. Any lookup
            // by this setting must therefore match on that name.
            if ((tiposLimiteValorCashback is ComboBox comboBox))
                if (comboBox!= null)
                    _tiposLimiteValorCashback = new TiposLimiteValorCashback(comboBox.Name);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarHorarioPadraoCheckInHunit(Tipo horarioPadraoCheckIn)
        {
            // The DataHora's Valor is stored as the default check-in time. This method fills
            // _horarioPadraoCheckInHunit, whatever its parameter is named.
            if ((horarioPadraoCheckIn is DataHora dataHora))
                if (dataHora!= null)
                    _horarioPadraoCheckInHunit = new HorarioPadraoCheckInHunit(dataHora.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarListaPessoasAutorizadasAcessarXml(Tipo listaPessoasAutorizadasAcessarXml)
        {
            if ((listaPessoasAutorizadasAcessarXml is Lista lista))
                if (lista!= null)
                    _listaPessoasAutorizadasAcessarXml = new ListaPessoasAutorizadasAcessarXml(lista.ToList());
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarContaEntradaPadrao(Tipo contaEntradaPadrao)
        {
            // The entry account is wrapped in the general ContaPadrao type rather than a type of
            // its own, holding the Texto's Valor.
            if ((contaEntradaPadrao is Texto texto))
                if (texto != null)
                    _contaEntradaPadrao = new ContaPadrao(texto.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarQuitarParcelaAVistaAutomaticamente(Tipo quitarParcelaAVistaAutomaticamente)
        {
            if ((quitarParcelaAVistaAutomaticamente is Boleano boleano))
                if (boleano!= null)
                    _quitarParcelaAVistaAutomaticamente = new QuitarParcelaAVistaAutomaticamente(boleano.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarGerarMovimentacaoFinanceiraCreditoLoja(Tipo gerarMovimentacaoFinanceiraCreditoLoja)
        {
            if ((gerarMovimentacaoFinanceiraCreditoLoja is Boleano boleano))
                if (boleano!= null)
                    _gerarMovimentacaoFinanceiraCreditoLoja = new GerarMovimentacaoFinanceiraCreditoLoja(boleano.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarUtilizarPagamentoNaPreVenda(Tipo utilizarPagamentoNaPreVenda)
        {
            if ((utilizarPagamentoNaPreVenda is Boleano boleano))
                if (boleano!= null)
                    _utilizarPagamentoNaPreVenda = new UtilizarPagamentoNaPreVenda(boleano.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarSequenciaLocacao(Tipo sequenciaLocacao)
        {
            // Selecao contributes two parts, Valor and Nome, which are passed to SequenciaLocacao
            // in that order.
            if ((sequenciaLocacao is Selecao selecao))
                if (selecao!= null)
                    _sequenciaLocacao = new SequenciaLocacao(selecao.Valor,selecao.Nome);
            return this;
        }
        public virtual GrupoConfiguracaoFactory SetarProtegerPdfExportadoComSenha(Tipo protegerPdfExportadoComSenha)
        {
            if ((protegerPdfExportadoComSenha is Boleano boleano))
                if (boleano!= null)
                    _protegerPdfExportadoComSenha = new ProtegerPdfExportadoComSenha(boleano.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarTipoConsultaServicoCredito(Tipo tipoConsultaServicoCredito)
        {
            // Like TiposLimiteValorCashback, this keeps only the ComboBox Name, so the credit
            // query type is identified by that string.
            if ((tipoConsultaServicoCredito is ComboBox comboBox))
                if (comboBox!= null)
                    _tipoConsultaServicoCredito = new TipoConsultaServicoCredito(comboBox.Name);
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarTipoTomadorPadraoCte(Tipo tipoTomadorPadraoCte)
        {
            // The default CT-e payer type is stored as free text from the Texto's Valor. Nothing
            // here restricts which strings are accepted.
            if ((tipoTomadorPadraoCte is Texto texto))
                if (texto != null)
                    _tipoTomadorPadraoCte = new TipoTomadorPadraoCte(texto.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarEfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado(Tipo efetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado)
        {
            if ((efetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado is Boleano boleano))
                if (boleano!= null)
                    _efetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado = new EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado(boleano.Valor);
            return this;
        }

        #region[Restaurante]
        
        public virtual GrupoConfiguracaoFactory SetarImprimirComprovanteComanda(Tipo imprimirComprovanteComanda)
        {
            // Only a Boleano is accepted; its Valor decides whether a ticket receipt is printed.
            if ((imprimirComprovanteComanda is Boleano boleano))
                if (boleano!= null)
                    _imprimirComprovanteComanda = new ImprimirComprovanteComanda(boleano.Valor);
            return this;
        }
        
        public virtual GrupoConfiguracaoFactory SetarGerarNumeracaoComandaAutoatendimentoAutomaticamente(Tipo imprimirComprovanteComanda)
        {
            // Despite the parameter name, this sets only
            // _gerarNumeracaoComandaAutoatendimentoAutomaticamente and leaves
            // _imprimirComprovanteComanda untouched.
            if ((imprimirComprovanteComanda is Boleano boleano))
                if (boleano!= null)
                    _gerarNumeracaoComandaAutoatendimentoAutomaticamente = new GerarNumeracaoComandaAutoatendimentoAutomaticamente(boleano.Valor);
            return this;
        }
        
        #endregion
    }
}
