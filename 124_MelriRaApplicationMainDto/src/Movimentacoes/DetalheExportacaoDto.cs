/*
 * Holds one export detail as overridable properties; KnownType lets data contract serialization
 * carry the null-object subclass in its place.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(DetalheExportacaoDtoNull))]
    public class DetalheExportacaoDto
    {
        /// <summary>
        /// Backs ChaveAcessoNfeExportacao and starts empty, so that property reads empty, not null,
        /// until set.
        /// </summary>
        private string drawback = string.Empty;

        public virtual int NumeroDrawback { get; set; }
        public virtual int NumeroRegistroExportacao { get; set; }
        public virtual string ChaveAcessoNfeExportacao { get => drawback; set => drawback = value; }
        public virtual decimal QuantidadeExportacao { get; set; }
    }
}
