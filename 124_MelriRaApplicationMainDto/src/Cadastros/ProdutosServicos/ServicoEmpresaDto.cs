/*
 * Holds a company-specific municipal tax code and the related municipal taxation description. Both
 * start non-null, and both setters reject null with ArgumentNullException. The KnownType
 * registration lets ServicoEmpresaDtoNull be serialized where this type is declared.
 */
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(ServicoEmpresaDtoNull))]
    public class ServicoEmpresaDto
    {
        [AllowNull]
        public virtual string CodigoTributacaoMunicipio
        {
            get { return _codigoTributacaoMunicipio; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));

                _codigoTributacaoMunicipio = value;
            }
        }

        [AllowNull]
        public virtual EntityDescricaoDto TributacaoMunicipal
        {
            get { return _tributacaoMunicipal; }
            set
            {
                // An absent taxation description is represented by an EntityDescricaoDtoNull, not
                // by null.
                if (value == null)
                    throw new System.ArgumentNullException(nameof(value));

                _tributacaoMunicipal = value;
            }
        }

        private string _codigoTributacaoMunicipio = string.Empty;
        private EntityDescricaoDto _tributacaoMunicipal = new EntityDescricaoDtoNull();
    }
}
