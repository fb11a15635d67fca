/*
 * Holds one receita record: its TipoReceituario and subdivision, its dates, the movement it
 * belongs to, the prescriber, buyer, client and patient data, and its ReceitaMedicamentoDto items.
 * Every reference-typed member starts non-null: strings start empty, nested DTOs start as their
 * ...DtoNull placeholders, and Itens starts as an empty sequence. A freshly built instance can
 * therefore be read without null checks. Each setter stores its value as given, with no validation
 * and no update of related members.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Sngpcs
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using NullGuard;

    public class ReceitaDto : EntityDto
    {
        [AllowNull] private string notificacao = string.Empty;
        public string Notificacao
        {
            get => notificacao;
            set => notificacao = value;
        }

        /// <summary>
        /// Defaults to NotificacaoB2, while SubdivisaoTipoReceituario below has no initializer and
        /// so starts at its enum's zero value.
        /// </summary>
        public TipoReceituario TipoReceituario { get; set; } = TipoReceituario.NotificacaoB2;
        public SubdivisaoTipoReceituario SubdivisaoTipoReceituario { get; set; }
        /// <summary>
        /// DataPrescricao and PacienteDataNascimento both default to the local clock at
        /// construction, so an unset birth date reads as the moment the DTO was created rather than
        /// as an empty date.
        /// </summary>
        public DateTime DataPrescricao { get; set; } = DateTime.Now;
        public DateTime PacienteDataNascimento { get; set; } = DateTime.Now;
        public TipoUsoMedicamento TipoUsoMedicamento { get; set; } = TipoUsoMedicamento.Humano;

        [AllowNull] private string movimentacaoReferencia = string.Empty;
        public string MovimentacaoReferencia
        {
            get => movimentacaoReferencia;
            set => movimentacaoReferencia = value;
        }

        [AllowNull] private string movimentacaoDescricao = string.Empty;
        public string MovimentacaoDescricao
        {
            get => movimentacaoDescricao;
            set => movimentacaoDescricao = value;
        }

        /// <summary>
        /// Unlike the two dates above, MovimentacaoData defaults to DateTime.MinValue, so an unset
        /// movement date can be told apart only by comparing it with MinValue.
        /// </summary>
        public DateTime MovimentacaoData { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Typed as IEnumerable, so an assigned value may be a lazy query that runs again on each
        /// enumeration; the default is an empty sequence, not null.
        /// </summary>
        [AllowNull] private IEnumerable<ReceitaMedicamentoDto> itens = Enumerable.Empty<ReceitaMedicamentoDto>();
        public IEnumerable<ReceitaMedicamentoDto> Itens
        {
            get => itens;
            set => itens = value;
        }

        /// <summary>
        /// The Prescritor object and the PrescritorReferencia and PrescritorNome strings below are
        /// separate fields, and setting one never updates the others.
        /// </summary>
        [AllowNull] private PrescritorDto prescritor = new PrescritorDtoNull();
        public PrescritorDto Prescritor
        {
            get => prescritor;
            set => prescritor = value;
        }

        [AllowNull] private string prescritorReferencia = string.Empty;
        public string PrescritorReferencia
        {
            get => prescritorReferencia;
            set => prescritorReferencia = value;
        }

        [AllowNull] private string prescritorNome = string.Empty;
        public string PrescritorNome
        {
            get => prescritorNome;
            set => prescritorNome = value;
        }
        
        /// <summary>
        /// ClienteRg and PacienteGenero start as RGDtoNull and GeneroDtoNull placeholders instead
        /// of null, in the same way as Prescritor.
        /// </summary>
        [AllowNull] private RGDto clienteRg = new RGDtoNull();
        public RGDto ClienteRg
        {
            get => clienteRg;
            set => clienteRg = value;
        }

        [AllowNull] private string compradorCnpj = string.Empty;
        public string CompradorCnpj
        {
            get => compradorCnpj;
            set => compradorCnpj = value;
        }
        
        [AllowNull] private string clienteReferencia = string.Empty;
        public string ClienteReferencia
        {
            get => clienteReferencia;
            set => clienteReferencia = value;
        }

        [AllowNull] private string clienteNome = string.Empty;
        public string ClienteNome
        {
            get => clienteNome;
            set => clienteNome = value;
        }

        [AllowNull] private GeneroDto pacienteGenero = new GeneroDtoNull();
        public GeneroDto PacienteGenero
        {
            get => pacienteGenero;
            set => pacienteGenero = value;
        }

        [AllowNull] private string pacienteReferencia = string.Empty;
        public string PacienteReferencia
        {
            get => pacienteReferencia;
            set => pacienteReferencia = value;
        }

        [AllowNull] private string pacienteNome = string.Empty;
        public string PacienteNome
        {
            get => pacienteNome;
            set => pacienteNome = value;
        }

        [AllowNull] private string pacienteCodigoInternacionalDoencas = string.Empty;
        public string PacienteCodigoInternacionalDoencas
        {
            get => pacienteCodigoInternacionalDoencas;
            set => pacienteCodigoInternacionalDoencas = value;
        }
    }
}
