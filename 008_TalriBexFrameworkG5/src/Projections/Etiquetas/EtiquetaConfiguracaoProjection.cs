/*
 * Turns service-layer label objects into EtiquetaConfiguracaoConversao models. Each label's
 * configuration, label size and page layout are set first, then one field entry is added per item
 * in CamposEtiqueta. Any failure logs the source label and is rethrown as a new exception whose
 * message ends with the label Id.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Etiquetas;
using System;
using System.Collections.Generic;
using System.Linq;
using Etiqueta = TalriBex.ServiceG5.Objects.Etiquetas.Etiqueta;

namespace TalriBex.FrameworkG5.Projections.Etiquetas
{
    public static class EtiquetaConfiguracaoProjection
    {
        /// <summary>
        /// ToList runs every projection right away, so a failing label throws here rather than
        /// later when the result is enumerated.
        /// </summary>
        public static IEnumerable<EtiquetaConfiguracaoConversao> ProjectListModelAsConversao(this IEnumerable<Etiqueta> etiquetas)
            => etiquetas.Select(ProjectModelAsConversao).ToList();

        static EtiquetaConfiguracaoConversao ProjectModelAsConversao(Etiqueta etiqueta)
        {
            try
            {
                var configuracao = new EtiquetaConfiguracaoConversao();
                configuracao.SetarEtiquetaConfiguracao(etiqueta.Id, true, etiqueta.Descricao, (int)etiqueta.OrigemDeDados);
                configuracao.SetarEtiqueta(etiqueta.AlturaDaEtiqueta, etiqueta.LarguraDaEtiqueta);
                configuracao.SetarPagina(etiqueta.AlturaDaPagina, etiqueta.LarguraDaPagina, etiqueta.NumeroDeColunas, etiqueta.MargemDireita, etiqueta.MargemEsquerda, etiqueta.MargemInferior, etiqueta.MargemSuperior);

                foreach (var campo in etiqueta.CamposEtiqueta)
                {
                    // Passes an empty byte array and 0.00f for arguments that no field value
                    // feeds, turns enum values into their names with GetNameEnum, and casts Campo
                    // to int.
                    configuracao.AdicionarCampo(new byte[0], campo.Descricao, campo.Fonte, campo.TamanhoFonte, campo.Cor, campo.Negrito, campo.MultiLinha,
                        campo.Angulo, campo.Alinhamento.GetNameEnum(), campo.Largura, campo.Altura, campo.PosicaoX, campo.PosicaoY, (int)campo.Campo,
                        campo.PadraoBarras.GetNameEnum(), campo.CasasDecimais, 0.00f, campo.RotacaoCodigoBarra.GetNameEnum());
                }

                return configuracao;
            }
            catch (Exception ex)
            {
                // Logs the whole source object before throwing; the new exception carries the
                // original message and the original's inner exception.
                ErrorInfo.GerarLog(etiqueta);
                throw new Exception($"{ex.Message} - Id Etiqueta - {etiqueta.Id}", ex.InnerException);
            }
        }
    }
}
