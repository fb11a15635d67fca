/*
 * Each Setar method of the partial GrupoConfiguracaoFactory takes a loosely typed Tipo value and,
 * only when it is the expected Tipo subtype and NaoInformado() is false, converts it and stores it
 * as a value object on the matching property. The properties written here are the factory's shared
 * state. Any unmatched input leaves a property at whatever an earlier call or other code put
 * there. Each method returns the same instance, so calls can be chained in any order, and a later
 * call for the same property replaces the earlier value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Infrastructure.BuscarIpsPc;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Main.Extenssions.Type;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public partial class GrupoConfiguracaoFactory
    {
        /// <summary>
        /// NoInlining keeps the JIT from inlining this call. The method is virtual, so a subclass
        /// can replace how this setting is built.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarDescontarValorIcmsDesonerado(Tipo descontarValorIcmsDesonerado)
        {
            // The pattern match fails for null and for any other Tipo subtype, so a wrong kind of
            // value is ignored without an exception. NaoInformado() additionally skips a matching
            // value that reports itself as not informed, which keeps the property unchanged.
            if (descontarValorIcmsDesonerado is Boleano tipo && !tipo.NaoInformado())
                DescontarValorIcmsDesonerado = new DescontarValorIcmsDesonerado(tipo.ToBoolean());
             // Returning the factory itself lets the caller chain the next Setar call. This holds
             // whether or not the property was assigned.
             return this;
           
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAlertarUsuarioTrocoAcimaEstipulado(Tipo alertarUsuarioTrocoAcimaEstipulado)
        {
            // This follows the same rule as the other boolean setters: a Boleano that is informed
            // becomes a bool through ToBoolean().
            if (alertarUsuarioTrocoAcimaEstipulado is Boleano tipo && !tipo.NaoInformado())
                AlertarUsuarioTrocoAcimaEstipulado = new AlertarUsuarioTrocoAcimaEstipulado(tipo.ToBoolean());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTrocoEstipuladoAlertar(Tipo trocoEstipuladoAlertar)
        {
            // This setting needs the Decimal subtype, whose ToDecimal() supplies the amount
            // wrapped in TrocoEstipuladoAlertar. A Boleano or Texto passed here is silently
            // ignored.
            if (trocoEstipuladoAlertar is Decimal tipo && !tipo.NaoInformado())
                TrocoEstipuladoAlertar = new TrocoEstipuladoAlertar(tipo.ToDecimal());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUtilizarPainelPedidos(Tipo utilizarPainelPedidos)
        {
            if (utilizarPainelPedidos is Boleano tipo && !tipo.NaoInformado())
                UtilizarPainelPedidos = new UtilizarPainelPedidos(tipo.ToBoolean());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarMensagemRodapeConferenciaMesaConta(Tipo mensagemRodapeConferenciaMesaConta)
        {
            // For text settings, ToString() on the Texto supplies the stored content.
            if (mensagemRodapeConferenciaMesaConta is Texto tipo && !tipo.NaoInformado())
                MensagemRodapeConferenciaMesaConta = new MensagemRodapeConferenciaMesaConta(tipo.ToString());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarNomeImagemTelaInicial(Tipo nomeImagemTelaInicial)
        {
            if (nomeImagemTelaInicial is Texto tipo && !tipo.NaoInformado())
                NomeImagemTelaInicial = new NomeImagemTelaInicial(tipo.ToString());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarImagemTelaInicial(Tipo imagemTelaInicial)
        {
            // The image arrives as the Byte subtype, and ToBytes() supplies the data kept in
            // ImagemTelaInicial, separate from the file name set in SetarNomeImagemTelaInicial.
            if (imagemTelaInicial is Byte tipo && !tipo.NaoInformado())
                ImagemTelaInicial = new ImagemTelaInicial(tipo.ToBytes());
            return this;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTextoTelaInicial(Tipo textoTelaInicial)
        {
            if (textoTelaInicial is Texto tipo && !tipo.NaoInformado())
                TextoTelaInicial = new TextoTelaInicial(tipo.ToString());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTextoTelaInicialAutoatendimento(Tipo textoTelaInicial)
        {
            // The parameter shares its name with the previous method, but the value is written
            // only to TextoTelaInicialAutoatendimento. TextoTelaInicial is left as it was.
            if (textoTelaInicial is Texto tipo && !tipo.NaoInformado())
                TextoTelaInicialAutoatendimento = new TextoTelaInicialAutoatendimento(tipo.ToString());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTipoFinalizacaoAutoatendimentoBalanca(Tipo tipoFinalizacaoAutoatendimentoBalanca)
        {
            // A ComboBox input yields its value through ToInt32(), and that integer is what
            // TipoFinalizacaoAutoatendimentoBalanca holds.
            if (tipoFinalizacaoAutoatendimentoBalanca is ComboBox tipo && !tipo.NaoInformado())
                TipoFinalizacaoAutoatendimentoBalanca = new TipoFinalizacaoAutoatendimentoBalanca(tipo.ToInt32());
            return this;
        }       

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarListaProdutosImpressaoComanda(Tipo listaProdutosImpressaoComanda)
        {
            // List-valued settings accept only the Lista subtype, and the result of ToList() is
            // handed to the ListaProdutosImpressaoComanda constructor.
            if (listaProdutosImpressaoComanda is Lista tipo && !tipo.NaoInformado())
                ListaProdutosImpressaoComanda = new ListaProdutosImpressaoComanda(tipo.ToList());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarListaProdutos(Tipo listaProdutos)
        {
            // This method matches the previous one in shape but fills ListaProdutos, so each of
            // the two lists is set only by its own method.
            if (listaProdutos is Lista tipo && !tipo.NaoInformado())
                ListaProdutos = new ListaProdutos(tipo.ToList());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarLicencaParametrizaSoft(Tipo licencaParametrizaSoft)
        {
            // The licence text is stored exactly as ToString() returns it.
            if (licencaParametrizaSoft is Texto tipo && !tipo.NaoInformado())
                LicencaParametrizaSoft = new LicencaParametrizaSoft(tipo.ToString());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarTokenParametrizaSoft(Tipo tokenParametrizaSoft)
        {
            // The token is handled the same way as the licence: any Texto that is informed
            // replaces the stored value.
            if (tokenParametrizaSoft is Texto tipo && !tipo.NaoInformado())
                TokenParametrizaSoft = new TokenParametrizaSoft(tipo.ToString());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarUsarCodigoFornecedorImportarXml(Tipo usarCodigoFornecedorImportarXml)
        {
            if (usarCodigoFornecedorImportarXml is Boleano tipo && !tipo.NaoInformado())
                UsarCodigoFornecedorImportarXml = new UsarCodigoFornecedorImportarXml(tipo.ToBoolean());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAbrirPreVendaAutomaticamenteAoInformarCodigoBarras(Tipo abrirPreVendaAutomaticamenteAoInformarCodigoBarras)
        {
            if (abrirPreVendaAutomaticamenteAoInformarCodigoBarras is Boleano tipo && !tipo.NaoInformado())
                AbrirPreVendaAutomaticamenteAoInformarCodigoBarras = new AbrirPreVendaAutomaticamenteAoInformarCodigoBarras(tipo.ToBoolean());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarAbrirNotaManualAutomaticamenteAoInformarCodigoBarras(Tipo abrirNotaManualAutomaticamenteAoLancarItem)
        {
            // Despite the method's name, the property assigned is
            // AbrirNotaManualAutomaticamenteAoLancarItem. Callers searching by property name will
            // not find a method with that name.
            if (abrirNotaManualAutomaticamenteAoLancarItem is Boleano tipo && !tipo.NaoInformado())
                AbrirNotaManualAutomaticamenteAoLancarItem = new AbrirNotaManualAutomaticamenteAoLancarItem(tipo.ToBoolean());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual GrupoConfiguracaoFactory SetarExigirConferenciaPagamentoNotaManual(Tipo exigirConferenciaPagamentoNotaManual)
        {
            // This is the last setter in this part of the class and follows the same pattern: only
            // an informed Boleano changes ExigirConferenciaPagamentoNotaManual.
            if (exigirConferenciaPagamentoNotaManual is Boleano tipo && !tipo.NaoInformado())
                ExigirConferenciaPagamentoNotaManual = new ExigirConferenciaPagamentoNotaManual(tipo.ToBoolean());
            return this;
        }


    }
}
