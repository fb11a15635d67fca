/*
 * Boolean setting for starting production without raw materials in stock.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Industrias
{
    public class PermitirProducaoSemMateriaPrima : Boleano
    {
        public PermitirProducaoSemMateriaPrima(bool valor) : base(valor, "Permitir iniciar produção sem matérias-primas em estoque")
        {
        }

        /// <summary>
        /// Unlike ConfirmarAutomaticamente, this defaults to true, so a new Industria permits it.
        /// </summary>
        public PermitirProducaoSemMateriaPrima()
        {
            this.Valor = this.Valor = true; 
        }
    }   
}
