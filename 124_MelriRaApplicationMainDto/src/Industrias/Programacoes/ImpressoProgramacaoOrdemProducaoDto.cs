/*
 * Describes one production order on a printed schedule: its description, the product made and its
 * quantity, three date-time marks, a duration text, its stages, the identifier of the schedule it
 * belongs to, its own identifier and a numeric label. String and collection properties start empty
 * and throw ArgumentNullException when set to null. ToolTip builds a one-line hover text from the
 * start, end and description; everything else is plain storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Industrias.Programacoes
{
    public class ImpressoProgramacaoOrdemProducaoDto
    {
        public DateTime DataHoraInicial { get; set; } = DateTime.MinValue;
        public DateTime DataHoraFinal { get; set; } = DateTime.MinValue;
        /// <summary>
        /// A third time mark kept apart from DataHoraFinal; the class neither computes it nor
        /// checks how it relates to the other two, and ToolTip leaves it out.
        /// </summary>
        public DateTime DataHoraFinalSemIntervalo { get; set; } = DateTime.MinValue;

        private string _Descricao = string.Empty;
        public string Descricao
        {
            get
            {
                return _Descricao;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoOrdemProducaoDto::Descricao()' to null.");
                _Descricao = value;
            }
        }

        private string _ProdutoProduzido = string.Empty;
        public string ProdutoProduzido
        {
            get
            {
                return _ProdutoProduzido;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoOrdemProducaoDto::ProdutoProduzido()' to null.");
                _ProdutoProduzido = value;
            }
        }

        /// <summary>
        /// No initializer, so Quantidade starts at 0m; negative or fractional amounts are accepted
        /// as set.
        /// </summary>
        public decimal Quantidade { get; set; }
        private string _Duracao = string.Empty;
        public string Duracao
        {
            get
            {
                return _Duracao;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoOrdemProducaoDto::Duracao()' to null.");
                _Duracao = value;
            }
        }

        /// <summary>
        /// The class does not sort the stages; callers see them in the order the assigned sequence
        /// yields them.
        /// </summary>
        private IEnumerable<ImpressoProgramacaoEtapaProducaoDto> _Etapas = Enumerable.Empty<ImpressoProgramacaoEtapaProducaoDto>();
        public IEnumerable<ImpressoProgramacaoEtapaProducaoDto> Etapas
        {
            get
            {
                return _Etapas;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoEtapaProducaoDto> MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoOrdemProducaoDto::Etapas()' to null.");
                _Etapas = value;
            }
        }

        /// <summary>
        /// Plain string link to a schedule identifier; nothing here checks that it matches the Id
        /// of any ImpressoProgramacaoDto.
        /// </summary>
        private string _IdProgramacao = string.Empty;
        public string IdProgramacao
        {
            get
            {
                return _IdProgramacao;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoOrdemProducaoDto::IdProgramacao()' to null.");
                _IdProgramacao = value;
            }
        }

        private string _Id = string.Empty;
        public string Id
        {
            get
            {
                return _Id;
            }

            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value), "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.Programacoes.ImpressoProgramacaoOrdemProducaoDto::Id()' to null.");
                _Id = value;
            }
        }

        /// <summary>
        /// Starts at 0 and is never read inside this class.
        /// </summary>
        public int LabelId { get; set; } = 0;
        public string ToolTip
        {
            get
            {
                // Unlike ImpressoProgramacaoDto.ToText this includes seconds and stays on one
                // line, with the description last. With default times and Descricao "OP 7" it
                // yields "01/01/0001 00:00:00 - 01/01/0001 00:00:00 OP 7".
                return $"{DataHoraInicial:dd/MM/yyyy HH:mm:ss} - {DataHoraFinal:dd/MM/yyyy HH:mm:ss} {Descricao}";
            }
        }
    }
}
