/*
 * Fills the factory's configuration settings from loosely typed Tipo values through a chain of
 * setter methods. Each setter tries to view its argument as one concrete Tipo subtype (Boleano,
 * Inteiro, ComboBox, Texto, Senha or Selecao). It wraps that value's Valor in the matching setting
 * object, stores it on the factory, and returns the same factory so calls can be chained. The
 * setters share no state beyond the property each one writes, so they can be called in any order.
 * A later successful call for the same setting replaces the earlier value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// Only a Boleano argument changes the setting. A null argument, or any other Tipo subtype,
        /// makes the as cast yield null, so the previous UtilizarPainelMenuRapidoComoPadrao value
        /// stays. The call still returns this and raises no error.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarUtilizarPainelMenuRapidoComoPadrao(Tipo utilizarPainelMenuRapidoComoPadrao)
        {
            Boleano utilizarPainelMenuRapidoComoPadraoRef = utilizarPainelMenuRapidoComoPadrao as Boleano;
            if(utilizarPainelMenuRapidoComoPadraoRef != null)
            {
                UtilizarPainelMenuRapidoComoPadrao = new UtilizarPainelMenuRapidoComoPadrao(utilizarPainelMenuRapidoComoPadraoRef.Valor);
            };
            // Returning the factory itself lets callers chain setters, for example
            // factory.SetarUtilizarPainelMenuRapidoComoPadrao(a).SetarExibirImagemProduto(b),
            // where each step acts on the same instance.
            return this;
        }

        /// <summary>
        /// The parameter is named atualizarPrecoVendaFiliais, but its value is stored in
        /// AtualizarPrecoVendaTodasEmpresas. Only a Boleano is accepted, and anything else leaves
        /// that property as it was.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarAtualizarPrecoVendaTodasEmpresas(Tipo atualizarPrecoVendaFiliais)
        {
            Boleano atualizarPrecoVendaFiliaisRef = atualizarPrecoVendaFiliais as Boleano;
            if(atualizarPrecoVendaFiliaisRef != null)
            {
                AtualizarPrecoVendaTodasEmpresas = new AtualizarPrecoVendaTodasEmpresas(atualizarPrecoVendaFiliaisRef.Valor);
            };
            return this;
        }

        /// <summary>
        /// The method name speaks only of the registration sheet's printing, but the property it
        /// writes is ImprimirFichaCadastral40Colunas, built from the Boleano's Valor.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarImpressaoFichaCadastral(Tipo imprimir40Colunas)
        {
            Boleano imprimir40ColunasRef = imprimir40Colunas as Boleano;
            if(imprimir40ColunasRef != null)
            {
                ImprimirFichaCadastral40Colunas = new ImprimirFichaCadastral40Colunas(imprimir40ColunasRef.Valor);
            };
            return this;
        }

        /// <summary>
        /// Page-size settings expect an Inteiro. A Boleano or Texto passed here is silently ignored
        /// rather than converted, so the caller must pick the subtype that matches each setting.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarRegistrosPorPaginaProdutoServico(Tipo registrosPorPaginaProdutoServico)
        {
            Inteiro registrosPorPaginaProdutoServicoRef = registrosPorPaginaProdutoServico as Inteiro;
            if(registrosPorPaginaProdutoServicoRef != null)
            {
                RegistrosPorPaginaProdutoServico = new RegistrosPorPaginaProdutoServico(registrosPorPaginaProdutoServicoRef.Valor);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarRegistrosPorPaginaPessoa(Tipo registrosPorPaginaPessoa)
        {
            Inteiro registrosPorPaginaPessoaRef = registrosPorPaginaPessoa as Inteiro;
            if(registrosPorPaginaPessoaRef != null)
            {
                RegistrosPorPaginaPessoa = new RegistrosPorPaginaPessoa(registrosPorPaginaPessoaRef.Valor);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarImprimirNotaPromissoria40Colunas(Tipo imprimirNotaPromissoria40Colunas)
        {
            Boleano imprimirNotaPromissoria40ColunasRef = imprimirNotaPromissoria40Colunas as Boleano;
            if(imprimirNotaPromissoria40ColunasRef != null)
            {
                ImprimirNotaPromissoria40Colunas = new ImprimirNotaPromissoria40Colunas(imprimirNotaPromissoria40ColunasRef.Valor);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarImprimirItemResumidoEm40Colunas(Tipo imprimirItemResumidoEm40Colunas)
        {
            Boleano imprimirItemResumidoEm40ColunasRef = imprimirItemResumidoEm40Colunas as Boleano;
            if(imprimirItemResumidoEm40ColunasRef != null)
            {
                ImprimirItemResumidoEm40Colunas = new ImprimirItemResumidoEm40Colunas(imprimirItemResumidoEm40ColunasRef.Valor);
            };
            return this;
        }

        /// <summary>
        /// The method and parameter names put Cest before Ncm, while the stored property is
        /// AtualizarNcmCestImportarXml. This setter writes that property from a Boleano.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarAtualizarCestNcmImportarXml(Tipo atualizarCestNcmImportarXml)
        {
            Boleano atualizarCestNcmImportarXmlRef = atualizarCestNcmImportarXml as Boleano;
            if(atualizarCestNcmImportarXmlRef != null)
            {
                AtualizarNcmCestImportarXml = new AtualizarNcmCestImportarXml(atualizarCestNcmImportarXmlRef.Valor);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarValidarDestinarioImportarXml(Tipo validarDestinarioImportarXml)
        {
            Boleano validarDestinarioImportarXmlRef = validarDestinarioImportarXml as Boleano;
            if(validarDestinarioImportarXmlRef != null)
            {
                ValidarDestinatarioImportarXml = new ValidarDestinatarioImportarXml(validarDestinarioImportarXmlRef.Valor);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarAtualizarCodigoBarrasImportarXml(Tipo atualizarCodigoBarrasImportarXml)
        {
            Boleano atualizarCodigoBarrasImportarXmlRef = atualizarCodigoBarrasImportarXml as Boleano;
            if(atualizarCodigoBarrasImportarXmlRef != null)
            {
                AtualizarCodigoBarrasImportarXml = new AtualizarCodigoBarrasImportarXml(atualizarCodigoBarrasImportarXmlRef.Valor);
            };
            return this;
        }

        /// <summary>
        /// This setting takes a ComboBox rather than a Boleano or Texto, and only the ComboBox's
        /// Valor is carried into TipoAmbienteConsultaServicoCredito.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarTipoAmbienteConsultaServicoCredito(Tipo tipoAmbienteConsultaServicoCredito)
        {
            ComboBox tipoAmbienteConsultaServicoCreditoRef = tipoAmbienteConsultaServicoCredito as ComboBox;
            if(tipoAmbienteConsultaServicoCreditoRef != null)
            {
                TipoAmbienteConsultaServicoCredito = new TipoAmbienteConsultaServicoCredito(tipoAmbienteConsultaServicoCreditoRef.Valor);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarLoginConsultaServicoCredito(Tipo loginConsultaServicoCredito)
        {
            Texto loginConsultaServicoCreditoRef = loginConsultaServicoCredito as Texto;
            if(loginConsultaServicoCreditoRef != null)
            {
                LoginConsultaServicoCredito = new LoginConsultaServicoCredito(loginConsultaServicoCreditoRef.Valor);
            };
            return this;
        }

        /// <summary>
        /// The credential is accepted only as a Senha. Passing it as a plain Texto makes the cast
        /// fail and leaves SenhaConsultaServicoCredito unchanged.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSenhaConsultaServicoCredito(Tipo senhaConsultaServicoCredito)
        {
            Senha senhaConsultaServicoCreditoRef = senhaConsultaServicoCredito as Senha;
            if(senhaConsultaServicoCreditoRef != null)
            {
                SenhaConsultaServicoCredito = new SenhaConsultaServicoCredito(senhaConsultaServicoCreditoRef.Valor);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarIdentificadorClienteConsultaServicoCredito(Tipo identificadorClienteConsultaServicoCredito)
        {
            Texto identificadorClienteConsultaServicoCreditoRef = identificadorClienteConsultaServicoCredito as Texto;
            if(identificadorClienteConsultaServicoCreditoRef != null)
            {
                IdentificadorClienteConsultaServicoCredito = new IdentificadorClienteConsultaServicoCredito(identificadorClienteConsultaServicoCreditoRef.Valor);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarMensagemWhatsApp(Tipo mensagemWhatsApp)
        {
            Texto mensagemWhatsAppRef = mensagemWhatsApp as Texto;
            if(mensagemWhatsAppRef != null)
            {
                MensagemWhatsApp = new MensagemWhatsApp(mensagemWhatsAppRef.Valor);
            };
            return this;
        }

        /// <summary>
        /// Unlike the other setters, a Selecao supplies both its chosen Valor and its Valores. Both
        /// are handed to the SequenciaDeliveryRestaurante constructor in that order.
        /// </summary>
        public virtual GrupoConfiguracaoFactory SetarSequenciaDeliveryRestaurante(Tipo sequenciaDeliveryRestaurante)
        {
            Selecao sequenciaDeliveryRestauranteRef = sequenciaDeliveryRestaurante as Selecao;
            if(sequenciaDeliveryRestauranteRef != null)
            {
                SequenciaDeliveryRestaurante = new SequenciaDeliveryRestaurante(sequenciaDeliveryRestauranteRef.Valor, sequenciaDeliveryRestauranteRef.Valores);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarMensagemRodapeTicketTroca(Tipo mensagemRodapeTicketTroca)
        {
            Texto mensagemRodapeTicketTrocaRef = mensagemRodapeTicketTroca as Texto;
            if(mensagemRodapeTicketTrocaRef != null)
            {
                MensagemRodapeTicketTroca = new MensagemRodapeTicketTroca(mensagemRodapeTicketTrocaRef.Valor);
            };
            return this;
        }

        public virtual GrupoConfiguracaoFactory SetarExibirImagemProduto(Tipo exibirImagemProduto)
        {
            // ExibirImagemProduto follows the same pattern: a non-Boleano or null argument has no
            // effect apart from returning the factory.
            Boleano exibirImagemProdutoRef = exibirImagemProduto as Boleano;
            if(exibirImagemProdutoRef != null)
            {
                ExibirImagemProduto = new ExibirImagemProduto(exibirImagemProdutoRef.Valor);
            };
            return this;
        }
    }
}
