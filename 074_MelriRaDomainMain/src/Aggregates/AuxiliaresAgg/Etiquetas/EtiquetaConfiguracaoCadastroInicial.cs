/*
 * Builds the two label configurations offered at a company's first registration, given the company
 * reference as a string. Each configuration is assembled through FluentFactory chains: a
 * PaginaFactory for the sheet, an EtiquetaFactory for the label size and one CampoEtiquetaFactory
 * per printed field. All of these feed an EtiquetaConfiguracaoFactory, whose Criar closes the
 * chain. Every call builds fresh objects and returns them in a new list, gôndola first and then
 * padrão.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensDadosEtiqueta;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas
{
    public static class EtiquetaConfiguracaoCadastroInicial
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<EtiquetaConfiguracao> Obter(string empresaReferencia)
        {
            // Gôndola uses a one-column page exactly the size of its 7 by 3 label. The description
            // takes the top band from Y 0 to 1 across the full width of 7, since its position is
            // never set. Below it, from Y 1 to 2.75, the EAN13 barcode spans X 0.1 to 3.6, and the
            // bold price spans X 3.65 to 6.65 with two decimal places. That leaves 0.05 between
            // the two and 0.35 before the right edge.
            var gondola = FluentFactory<EtiquetaConfiguracaoFactory>.Init()
                .SetarDescricao("Gôndola")
                .SetarCodigoOrigemDado((int)OrigemDadosEtiqueta.EntradaComprasItensProdutos)
                .SetarPagina(
                    FluentFactory<PaginaFactory>.Init()
                        .SetarColunas(1)
                        .SetarLargura(7)
                        .SetarAltura(3)
                        .Criar()
                    )
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarEtiqueta(FluentFactory<EtiquetaFactory>.Init()
                    .SetarLargura(7)
                    .SetarAltura(3)
                    .Criar())
                .AdicionarCampo(FluentFactory<CampoEtiquetaFactory>.Init()
                    .SetarCodigoCampo((int)CampoEtiquetaConfiguracao.DescricaoProduto)
                    .SetarFonte("Arial")
                    .SetarTamanhoFonte(10)
                    .SetarCor("Black")
                    .SetarNegrito(true)
                    .SetarLargura(7)
                    .SetarAltura(1)
                    .SetarCodigoAlinhamento((int)HorizontalAlignment.Strecth)
                    .Criar())
                .AdicionarCampo(FluentFactory<CampoEtiquetaFactory>.Init()
                    .SetarLargura(3.5m)
                    .SetarAltura(1.75m)
                    .SetarFonte("Arial")
                    .SetarTamanhoFonte(8)
                    .SetarCor("Black")
                    .SetarCodigoAlinhamento((int)HorizontalAlignment.Left)
                    .SetarPadraoCodigoBarra("EAN13")
                    .SetarOrientacaoCodigoBarras("Normal")
                    .SetarCodigoCampo((int)CampoEtiquetaConfiguracao.BarraGtin)
                    .SetarPosicaoX(0.1m)
                    .SetarPosicaoY(1)
                    .Criar())
                .AdicionarCampo(FluentFactory<CampoEtiquetaFactory>.Init()
                    .SetarLargura(3)
                    .SetarAltura(1.75m)
                    .SetarFonte("Arial")
                    .SetarTamanhoFonte(20)
                    .SetarCor("Black")
                    .SetarNegrito(true)
                    .SetarCodigoAlinhamento((int)HorizontalAlignment.Strecth)
                    .SetarCodigoCampo((int)CampoEtiquetaConfiguracao.PrecoEtiqueta)
                    .SetarPosicaoX(3.65m)
                    .SetarPosicaoY(1)
                    .SetarCasasDecimais(2)
                    .Criar())
                .Criar();

            // Padrão's sizes line up with its page. Five 4-wide labels use the full 21 width once
            // the 0.5 left and right margins are taken off (21 − 1 = 20 = 5 × 4). Vertically, 29
            // minus the two margins of 1 leaves 27, room for nine rows of height 3. Inside each
            // label both fields sit at X 0.25 with width 3.5, ending at 3.75 of 4. The description
            // covers Y 0.25 to 1.25, and the price covers Y 1.5 to 2.75 with two decimals.
            var padrao = FluentFactory<EtiquetaConfiguracaoFactory>.Init()
                .SetarDescricao("Padrão")
                .SetarCodigoOrigemDado((int)OrigemDadosEtiqueta.EntradaComprasItensProdutos)
                .SetarPagina(
                    FluentFactory<PaginaFactory>.Init()
                        .SetarColunas(5)
                        .SetarLargura(21)
                        .SetarAltura(29)
                        .SetarMargemDireita(0.5m)
                        .SetarMargemEsquerda(0.5m)
                        .SetarMargemInferior(1)
                        .SetarMargemSuperior(1)
                        .Criar()
                    )
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarEtiqueta(FluentFactory<EtiquetaFactory>.Init()
                    .SetarLargura(4)
                    .SetarAltura(3)
                    .Criar())
                .AdicionarCampo(FluentFactory<CampoEtiquetaFactory>.Init()
                    .SetarCodigoCampo((int)CampoEtiquetaConfiguracao.DescricaoProduto)
                    .SetarFonte("Arial")
                    .SetarTamanhoFonte(12)
                    .SetarCor("Black")
                    .SetarNegrito(true)
                    .SetarLargura(3.5m)
                    .SetarAltura(1)
                    .SetarPosicaoX(0.25m)
                    .SetarPosicaoY(0.25m)
                    .SetarCodigoAlinhamento((int)HorizontalAlignment.Strecth)
                    .Criar())
                .AdicionarCampo(FluentFactory<CampoEtiquetaFactory>.Init()
                    .SetarCodigoCampo((int)CampoEtiquetaConfiguracao.PrecoEtiqueta)
                    .SetarFonte("Arial")
                    .SetarTamanhoFonte(16)
                    .SetarCor("Black")
                    .SetarNegrito(true)
                    .SetarLargura(3.5m)
                    .SetarAltura(1.25m)
                    .SetarPosicaoX(0.25m)
                    .SetarPosicaoY(1.5m)
                    .SetarCasasDecimais(2)
                    .SetarCodigoAlinhamento((int)HorizontalAlignment.Strecth)
                    .Criar())
                .Criar();

            // A new list is created on each call, so a caller that changes it does not affect
            // later calls. Both configurations carry the same empresaReferencia.
            return new List<EtiquetaConfiguracao>
            {
                gondola,
                padrao
            };
        }
    }
}
