/*
 * Builds fresh default configuration groups for three kinds of setup. Each method starts a new
 * GrupoConfiguracaoFactory through FluentFactory and chains setter calls on it. Each setter gets a
 * typed value made by its own new TipoFactory (SetarValor, then Criar<T> picks the wrapper, such
 * as Selecao, Texto or Boleano). The chain ends with Criar<T> of the concrete group type, returned
 * as GrupoConfiguracao. The methods share no state, so each call yields a separate object.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public static partial class ConfiguracaoPadrao
    {
        /// <summary>
        /// Returns an Industria group whose four selection settings start as empty strings and
        /// whose financial-movement-only-with-open-shift flag starts false.
        /// </summary>
        private static GrupoConfiguracao ConfigurarIndustria()
        {
            // Each nested FluentFactory<TipoFactory>.Init() makes a new factory, so no value
            // wrapper is shared between settings.
            return FluentFactory<GrupoConfiguracaoFactory>.Init().SetarTipoLivroMovimentacaoCombustivel(
                    FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Selecao>())
                .SetarTipoAgendamento(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Selecao>())
                .SetarImpressaoFichaCadastral(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Selecao>())
                .SetarPermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto(
                    FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                .SetarRegistrosPorPaginaProdutoServico(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty)
                    .Criar<Selecao>()).Criar<Industria>();
        }

        /// <summary>
        /// Returns an AutoatendimentoRestaurante group: text and selection settings start empty,
        /// the wallpaper starts as a zero-length byte array, both lists start empty, every boolean
        /// starts false, and three settings get non-empty values (scale message text, one document
        /// copy, start-up record limit 0).
        /// </summary>
        private static GrupoConfiguracao ConfigurarRestaurante()
        {
            // The value passed to SetarValor must match the wrapper named in Criar<T>, for example
            // a string for Texto, byte[] for Byte and an int for ComboBox or Inteiro.
            return FluentFactory<GrupoConfiguracaoFactory>.Init().SetarCaminhoSalvarFoto(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty)
                    .Criar<Texto>())
                .SetarWallpaper(FluentFactory<TipoFactory>.Init().SetarValor(new byte[0])
                    .Criar<Byte>())
                .SetarCaminhoGravarArquivoBalanca(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty)
                    .Criar<Texto>())
                .SetarMensagemBalanca(FluentFactory<TipoFactory>.Init().SetarValor("COLOQUE O PRATO NA BALANÇA")
                    .Criar<Texto>())
                .SetarCopiasImpressoesDocumentos(FluentFactory<TipoFactory>.Init().SetarValor(1)
                    .Criar<ComboBox>())
                .SetarTransferenciaProdutosColegiada(FluentFactory<TipoFactory>.Init().SetarValor(Enumerable.Empty<object>())
                    .Criar<Lista>())
                .SetarTransferenciaSetorColegiada(FluentFactory<TipoFactory>.Init().SetarValor(Enumerable.Empty<object>())
                    .Criar<Lista>())
                .SetarLimiteRegistrosInicioSistema(FluentFactory<TipoFactory>.Init().SetarValor(0)
                    .Criar<Inteiro>())
                .SetarFeedBack(FluentFactory<TipoFactory>.Init().SetarValor(false)
                    .Criar<Boleano>())
                .SetarBonificacaoPresenteFolha(FluentFactory<TipoFactory>.Init().SetarValor(false)
                    .Criar<Boleano>())
                .SetarVendaSemEstoque(FluentFactory<TipoFactory>.Init().SetarValor(false)
                    .Criar<Boleano>())
                .SetarIntegrarDadosMovimento(FluentFactory<TipoFactory>.Init().SetarValor(false)
                    .Criar<Boleano>())
                .SetarRotateForm(FluentFactory<TipoFactory>.Init().SetarValor(false)
                    .Criar<Boleano>())
                .SetarCFOPSaida(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty)
                    .Criar<Selecao>())
                .SetarBloquearNFCeContingencia(FluentFactory<TipoFactory>.Init().SetarValor(false)
                    .Criar<Boleano>())
                .SetarBloquearNFeContingencia(FluentFactory<TipoFactory>.Init().SetarValor(false)
                    .Criar<Boleano>())
                .Criar<AutoatendimentoRestaurante>();
        }

        /// <summary>
        /// Returns an Ecommerce group whose two text settings start as "" and whose two form flags
        /// start false.
        /// </summary>
        private static GrupoConfiguracao ConigurarEcommerce()
        {
            // The only non-empty default here is the call-waiter message limit, which starts at 5
            // as an Inteiro.
            return FluentFactory<GrupoConfiguracaoFactory>.Init().SetarApelidoLoja(FluentFactory<TipoFactory>.Init().SetarValor("")
                    .Criar<Texto>())
                .SetarCaminhoWallpaper(FluentFactory<TipoFactory>.Init().SetarValor("")
                    .Criar<Texto>())
                .SetarRoltaForm(FluentFactory<TipoFactory>.Init().SetarValor(false)
                    .Criar<Boleano>())
                .SetarRotateForm(FluentFactory<TipoFactory>.Init().SetarValor(false)
                    .Criar<Boleano>())
                .SetarLimiteMensagensLigarGarcom(FluentFactory<TipoFactory>.Init().SetarValor(5)
                    .Criar<Inteiro>())
                .Criar<Ecommerce>();
        }
    }
}
