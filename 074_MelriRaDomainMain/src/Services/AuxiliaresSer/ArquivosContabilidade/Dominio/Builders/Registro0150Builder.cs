/*
 * Adds a Registro0150 unit-of-measure record, built from a unit's abbreviation and description,
 * directly to the accounting file held by the shared ArquivoDominioBuilder instance. The unit is
 * supplied through ComUnidadeMedida, which returns a new builder carrying it.
 * AdicionarRegistro0150 must then be called on that returned builder.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0150Builder
    {

        private UnidadeMedida unidadeMedida;

        private Registro0150Builder()
        {

        }

        private Registro0150Builder(
            UnidadeMedida unidademedida)
        {
            UnidadeMedida = unidademedida; ;
        }

        protected virtual Registro0150Builder Build()
        {
            return new Registro0150Builder(
                unidadeMedida);
        }

        public static Registro0150Builder Criar()
        {
            return new Registro0150Builder();
        }


        public virtual Registro0150Builder ComUnidadeMedida(
            UnidadeMedida unidademedida)
        {
            UnidadeMedida = unidademedida;
            return this.Build();
        }



        public virtual UnidadeMedida UnidadeMedida
        {
            get
            {
                return this.unidadeMedida;
            }
            protected set
            {
                this.unidadeMedida = value;
            }
        }



        /// <summary>
        /// Returns nothing. Its only effect is the record added to the shared file, and a null unit
        /// adds nothing at all.
        /// </summary>
        public virtual void AdicionarRegistro0150()
        {
             Registro0150 registro0150;

            if (UnidadeMedida.IsNull())
            {
                return;
            }

            
            registro0150 = Registro0150.Criar().ComSigla(UnidadeMedida.Sigla).ComDescricao(UnidadeMedida.Descricao);

            // Adds to whatever file ArquivoDominioBuilder.GetInstance currently exposes, so that
            // file must already exist before this method runs.
            ArquivoDominioBuilder.GetInstance().GetArquivo().
                AdicionarRegistro0150(registro0150);
        }

    }

}
