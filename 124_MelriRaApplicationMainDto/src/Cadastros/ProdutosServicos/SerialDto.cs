/*
 * Represents one serial of a product with its code, its id and a selection flag, and formats the
 * code for display through ToText. SerialDtoNull returns an empty Codigo and Id from its getters.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    /// <summary>
    /// DTO de um Serial do produto
    /// </summary>
    public class SerialDto : BaseDto
    {
        #region Propriedades
        public virtual string Codigo { get; set; }
        public virtual string Id { get; set; }
        [AllowNull]
        public virtual bool Selecionado { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// Codigo and Id start empty rather than null, and Selecionado keeps the bool default of
        /// false.
        /// </summary>
        public SerialDto()
        {
            Codigo = string.Empty;
            Id = string.Empty;
        }
        #endregion

        /// <summary>
        /// A Codigo of "A1" yields "Serial - A1". SerialDtoNull inherits this getter, so it yields
        /// "Serial - ".
        /// </summary>
        public override string ToText
        {
            get
            {
                return string.Format("Serial - {0}", Codigo);
            }
        }
    }

    /// <summary>
    /// DTO Nula de um Serial do produto
    /// </summary>
    public class SerialDtoNull : SerialDto
    {
        public override string Codigo
        {
            get { return string.Empty; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }
    }
}
