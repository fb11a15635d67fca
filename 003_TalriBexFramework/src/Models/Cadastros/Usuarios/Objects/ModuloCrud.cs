/*
 * Publishes reusable TipoDireito sets for modules that need only generic view, execute, add,
 * update and report rights. The sets range from view-only up to view, add, update and report.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Enums.Usuarios;

namespace TalriBex.Framework.Models.Cadastros.Usuarios.Objects
{
    public class ModuloCrud
    {
        /// <summary>
        /// These are public, mutable static lists shared by every caller. Adding to or removing
        /// from one changes it for every later reader.
        /// </summary>
        public static List<TipoDireito> DireitosVisualizar =
            new List<TipoDireito> {TipoDireito.Visualizar};

        public static List<TipoDireito> DireitosExecutar =
            new List<TipoDireito> {TipoDireito.Executar};

        public static List<TipoDireito> DireitosVisualizarExecutar =
            new List<TipoDireito> {TipoDireito.Visualizar, TipoDireito.Executar};

        public static List<TipoDireito> DireitosVisualizarAtualizar =
            new List<TipoDireito> {TipoDireito.Visualizar, TipoDireito.Atualizar};

        public static List<TipoDireito> DireitosVisualizarAdicionarAtualizar =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.Adicionar,
                TipoDireito.Atualizar
            };

        /// <summary>
        /// Matches the set above with VisualizarRelatorio appended, giving four rights in this
        /// order: view, add, update, report.
        /// </summary>
        public static List<TipoDireito> DireitosVisualizarAdicionarAtualizarVisualizarRelatorio =
            new List<TipoDireito>
            {
                TipoDireito.Visualizar,
                TipoDireito.Adicionar,
                TipoDireito.Atualizar,
                TipoDireito.VisualizarRelatorio
            };
    }
}
