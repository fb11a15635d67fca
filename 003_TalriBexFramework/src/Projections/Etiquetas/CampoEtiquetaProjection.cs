/*
 * Turns label field models from the framework layer into domain CampoEtiqueta objects, one per
 * input, by feeding each model's values through the CampoEtiquetaFactory builder.
 * EtiquetaConfiguracaoProjection uses it to fill a configuration's field list.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Etiquetas
{
    public static class CampoEtiquetaProjection
    {
        /// <summary>
        /// Select followed by ToList maps every field at call time, so the result is a list that
        /// later changes to the source do not affect. An empty sequence gives an empty list, and a
        /// null one makes Select throw ArgumentNullException.
        /// </summary>
        public static IEnumerable<CampoEtiqueta> MorfarCollection(this
            IEnumerable<Models.Etiquetas.Objects.CampoEtiqueta> campos)
        {
            return campos.Select(Morfar).ToList();
        }

        private static CampoEtiqueta Morfar(Models.Etiquetas.Objects.CampoEtiqueta campo)
        {
            // The field type and alignment enums go in as their int values. The barcode pattern
            // goes through GetNameEnum and the barcode orientation through GetDescriptionEnum, so
            // these two enum properties are converted in different ways.
            var campoEtiqueta = FluentFactory<CampoEtiquetaFactory>
                               .Init()
                               .SetarCodigoCampo((int)campo.TipoDoCampo)
                               .SetarFonte(campo.Fonte)
                               .SetarTamanhoFonte(campo.TamanhoFonte)
                               .SetarCor(campo.Cor)
                               .SetarNegrito(campo.Negrito)
                               .SetarQuebraLinha(campo.QuebraLinha)
                               .SetarAngulo(campo.Angulo)
                               .SetarLargura(campo.Largura)
                               .SetarAltura(campo.Altura)
                               .SetarPosicaoX(campo.PosicaoX)
                               .SetarPosicaoY(campo.PosicaoY)
                               .SetarCodigoAlinhamento((int)campo.Alinhamento)
                               .SetarPadraoCodigoBarra(campo.PadraoBarras.GetNameEnum())
                               .SetarCasasDecimais(campo.CasasDecimais)
                               .SetarTexto(campo.Texto)
                               .SetarImagem(campo.Imagem)
                               .SetarOpacidade(campo.Opacidade)
                               .SetarOrientacaoCodigoBarras(campo.OrientacaoCodigoBarra.GetDescriptionEnum())
                               .Criar();

            return campoEtiqueta;
        }
    }
}
