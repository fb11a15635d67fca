/*
 * Turns a sequence of CentroCusto into Registro0240 entries and adds them to the archive returned
 * by ArquivoDominioBuilder.GetInstance().GetArquivo(). Callers go Criar, then ComCentrosCusto,
 * then CriarRegistro0240 on the builder that ComCentrosCusto returned. The cost centers are the
 * builder's only state.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0240Builder
    {
        private Registro0240Builder()
        {

        }

        private Registro0240Builder(IEnumerable<CentroCusto> centroscusto)
        {
            this.CentrosCusto = centroscusto;
        }

        protected virtual Registro0240Builder Build()
        {
            return new Registro0240Builder(this.CentrosCusto);
        }
        
        /// <summary>
        /// Este método inicia a criação da classe
        /// </summary>
        public static Registro0240Builder Criar()
        {
            return new Registro0240Builder();
        }

        public virtual Registro0240Builder ComCentrosCusto(IEnumerable<CentroCusto> centroscusto)
        {
            // The collection is stored on this instance before Build copies it into a new one, so
            // the receiver and the returned builder hold the same reference.
            this.CentrosCusto = centroscusto;
            return this.Build();
        }

        public virtual IEnumerable<CentroCusto> CentrosCusto { get; protected set; }

        public virtual void CriarRegistro0240()
        {
            // CentrosCusto must be set first, since Select throws on a null source; an empty
            // sequence yields an empty list. The department code is always passed as null.
            List<Registro0240> indicadoresfiliais = this.CentrosCusto.Select(
                centroCusto =>
                    Registro0240.Criar()
                        .ComCodigo(centroCusto.CodigoUnico)
                        .ComDescricao(centroCusto.Descricao)
                        .ComCodigoDepartamento(null)
                        .ComDataCadastro(centroCusto.DataInclusao)).ToList();
            ArquivoDominioBuilder.GetInstance().GetArquivo().ComRegistro0240(indicadoresfiliais);
        }
    }
}
