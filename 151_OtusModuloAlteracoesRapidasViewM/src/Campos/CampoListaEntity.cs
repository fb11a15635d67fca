/*
 * Variant of the entity field that carries a collection of references instead of one. ObterDto
 * sends Referencias in a CampoListaReferenciaDto and ignores the single Referencia.
 */
using System.Collections.ObjectModel;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Campos
{
    public abstract class CampoListaEntity : CampoEntity
    {
        protected CampoListaEntity(int codigo, string descricao, bool obrigatorio = false)
         : base(codigo, descricao, obrigatorio)
        {

        }

        protected override void Remover()
        {
            // A new empty collection is assigned instead of clearing the old one, and then the
            // base clears Informacao and Referencia.
            Referencias = new ObservableCollection<string>();

            base.Remover();
        }

        public ObservableCollection<string> Referencias
        {
            get { return GetProperty(() => Referencias); }
            set { SetProperty(() => Referencias, value); }
        }

        public override CampoDto ObterDto()
        {
            return new CampoListaReferenciaDto
            {
                Campo = (OpcaoCampoAlteracaoRapida)Codigo,
                Referencias = Referencias
            };
        }
    }
}
