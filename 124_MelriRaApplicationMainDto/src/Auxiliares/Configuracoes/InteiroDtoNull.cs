/*
 * Defines an integer DTO built on TipoDto, plus a subclass whose Titulo starts as an empty string.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{

    using NullGuard;


    using System.Runtime.Serialization;

    /// <summary>
    /// KnownType lets data-contract serialization accept an InteiroDtoNull wherever an InteiroDto
    /// is declared.
    /// </summary>
    [KnownType(typeof(InteiroDtoNull))]
    public class InteiroDto : TipoDto
    {
        [AllowNull]
        public virtual int Valor { get; set; }
    }

	public class InteiroDtoNull : InteiroDto
    {

        /// <summary>
        /// Titulo reads as an empty string until it is set.
        /// </summary>
        private string _titulo = string.Empty;
        public override string Titulo { get { return _titulo; } set { _titulo = value; } }

        [AllowNull]
        public override int Valor { get; set; }
    }
}
