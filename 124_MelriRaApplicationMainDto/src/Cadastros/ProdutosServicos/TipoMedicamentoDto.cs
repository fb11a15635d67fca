/*
 * Pairs an integer code with a description for a medicine type. Descricao starts empty and rejects
 * null. The KnownType registration allows TipoMedicamentoDtoNull in its place.
 */
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(TipoMedicamentoDtoNull))]
    public class TipoMedicamentoDto
    {
        public virtual int Codigo { get; set; }

        [AllowNull]
        public virtual string Descricao
        {
            get { return _descricao; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));
                _descricao = value;
            }
        }

        private string _descricao = string.Empty;
    }
}
