/*
 * Represents one line of an industry schedule, naming a production order by reference and
 * description with its time, held both as a TimeSpan and as text.
 */
using System;

namespace MelriRa.Application.Main.Dto.Industrias.Programacoes
{
    public class ItemProgramacaoIndustriaDto
    {
        /// <summary>
        /// Defaults to an empty string, so an item built without a reference still reads non-null.
        /// </summary>
        private string _OrdemProducaoReferencia = string.Empty;
        public string OrdemProducaoReferencia
        {
            get
            {
                return _OrdemProducaoReferencia;
            }

            set
            {
                // Only null throws; empty strings, the default, pass.
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ItemProgramacaoIndustriaDto::OrdemProducaoReferencia()' to null.");
                _OrdemProducaoReferencia = value;
            }
        }

        private string _OrdemProducaoDescricao = string.Empty;
        public string OrdemProducaoDescricao
        {
            get
            {
                return _OrdemProducaoDescricao;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ItemProgramacaoIndustriaDto::OrdemProducaoDescricao()' to null.");
                _OrdemProducaoDescricao = value;
            }
        }

        /// <summary>
        /// OrdemProducaoTempo starts at TimeSpan.Zero and Tempo at an empty string; no code here
        /// converts one into the other, so the two can disagree unless the caller sets both.
        /// </summary>
        public TimeSpan OrdemProducaoTempo { get; set; } = TimeSpan.Zero;
        private string _Tempo = string.Empty;
        public string Tempo
        {
            get
            {
                return _Tempo;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ItemProgramacaoIndustriaDto::Tempo()' to null.");
                _Tempo = value;
            }
        }
    }
}
