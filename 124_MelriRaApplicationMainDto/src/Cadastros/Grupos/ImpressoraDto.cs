/*
 * Holds a described EntityDto with the strings Caminho, MensagemRodapeEtiquetaConsumo and
 * SobreporFechamentoHoje, the int AvancoPapel, two bool flags and a DiasFuncionamento sequence of
 * DiaFuncionamentoDto. String and sequence setters reject null through Guard.ArgumentNotNull,
 * while the int and the bools are plain auto-properties. ImpressoraDtoNull overrides most getters
 * to fixed empty values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.Grupos
{
    [KnownType(typeof(ImpressoraDtoNull))]
    public class ImpressoraDto : EntityDto
    {
        private string _descricao = string.Empty;
        private string _mensagemRodapeEtiquetaConsumo = string.Empty;
        /// <summary>
        /// Starts as Enumerable.Empty&lt;DiaFuncionamentoDto&gt;(), an empty sequence of the base
        /// type, unlike the Null-typed lists used by the other DTOs here.
        /// </summary>
        private IEnumerable<DiaFuncionamentoDto> _diasFuncionamento = Enumerable.Empty<DiaFuncionamentoDto>();
        private string _caminho = string.Empty;
        private string _sobreporFechamentoHoje = string.Empty;

        public virtual string Descricao
        {
            get { return _descricao; }
            set { Guard.ArgumentNotNull(value,"value"); _descricao = value; }
        }

        public virtual string Caminho
        {
            get { return _caminho; }
            set { Guard.ArgumentNotNull(value, "value"); _caminho = value; }
        }

        /// <summary>
        /// There is no range check, so negative values are accepted as set.
        /// </summary>
        public virtual int AvancoPapel { get; set; }

        public virtual bool ImprimirEmFormadoDeEtiquetaDeConsumo { get; set; }

        public virtual string MensagemRodapeEtiquetaConsumo
        {
            get { return _mensagemRodapeEtiquetaConsumo; }
            set { Guard.ArgumentNotNull(value,"value"); _mensagemRodapeEtiquetaConsumo = value; }
        }

        public virtual bool ImprimirSenhaEtiquetaConsumo { get; set; }

        public virtual IEnumerable<DiaFuncionamentoDto> DiasFuncionamento
        {
            get { return _diasFuncionamento; }
            set { Guard.ArgumentNotNull(value,"value"); _diasFuncionamento = value; }
        }

        /// <summary>
        /// Stored as free text. Nothing here checks its format, and an empty string is the default.
        /// </summary>
        public virtual string SobreporFechamentoHoje
        {
            get { return _sobreporFechamentoHoje; }
            set { Guard.ArgumentNotNull(value,"value"); _sobreporFechamentoHoje = value; }

        }
    }

    /// <summary>
    /// DiasFuncionamento and SobreporFechamentoHoje are not overridden, so a null instance still
    /// returns whatever was set on them, starting from the empty defaults.
    /// </summary>
    public class ImpressoraDtoNull : ImpressoraDto
    {
        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override string Caminho
        {
            get { return string.Empty; }
        }

        public override int AvancoPapel
        {
            // This override reads 0 even after a value has been assigned to AvancoPapel.
            get { return 0; }
        }

        public override bool ImprimirEmFormadoDeEtiquetaDeConsumo
        {
            get { return false; }
        }

        public override string MensagemRodapeEtiquetaConsumo
        {
            get { return string.Empty; }
        }

        public override bool ImprimirSenhaEtiquetaConsumo
        {
            get { return false; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override TimeSpan Versao
        {
            get { return TimeSpan.Zero; }
        }
    }
}
