/*
 * Maps an integer type code to a new instance of the matching TipoConhecimentoEmbarque subclass,
 * using the constants in TiposConhecimentoEmbarque as case labels. Each call builds a fresh object
 * instead of returning one of those held in TiposConhecimentoEmbarque.Dados, so two calls with the
 * same code give two distinct instances. Codes without a case give null, so callers must check the
 * result.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DeclaracoesExportacao.TiposConhecimentoEmbarque
{
    public class TipoConhecimentoEmbarqueFactory
    {
        /// <summary>
        /// NoInlining keeps every call a real call into this method, and because Criar is virtual a
        /// subclass can override the whole mapping.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        public virtual TipoConhecimentoEmbarque Criar (int codigo)
        {
            // Case labels must be compile-time constants, which the const ints in
            // TiposConhecimentoEmbarque provide; a new type needs a constant, a case here and an
            // entry in Dados to stay consistent.
            switch (codigo)
            {
                case TiposConhecimentoEmbarque.Awb:
                    return new Awb();

                case TiposConhecimentoEmbarque.Mawb:
                    return new Mawb();

                case TiposConhecimentoEmbarque.Hawb:
                    return new Hawb();

                case TiposConhecimentoEmbarque.Comat:
                    return new Comat();

                case TiposConhecimentoEmbarque.RExpressas:
                    return new RExpressas();

                case TiposConhecimentoEmbarque.EtiqRexpressas:
                    return new EtiqRexpressas();

                case TiposConhecimentoEmbarque.HrExpressas:
                    return new HrExpressas();

                case TiposConhecimentoEmbarque.Av7:
                    return new Av7();

                case TiposConhecimentoEmbarque.Bl:
                    return new Bl();

                case TiposConhecimentoEmbarque.Mbl:
                    return new Mbl();

                case TiposConhecimentoEmbarque.Hbl:
                    return new Hbl();

                case TiposConhecimentoEmbarque.Crt:
                    return new Crt();

                case TiposConhecimentoEmbarque.Dsic:
                    return new Dsic();
                    
                case TiposConhecimentoEmbarque.ComatBl:
                    return new ComatBl();

                case TiposConhecimentoEmbarque.Rwb:
                    return new Rwb();
                
                case TiposConhecimentoEmbarque.Hrwb:
                    return new Hrwb();

                case TiposConhecimentoEmbarque.TifDta:
                    return new TifDta();

                case TiposConhecimentoEmbarque.Cp2:
                    return new Cp2();

                case TiposConhecimentoEmbarque.NaoIata:
                    return new NaoIata();
                
                case TiposConhecimentoEmbarque.MnaoIata:
                    return new MnaoIata();

                case TiposConhecimentoEmbarque.HnaoIata:
                    return new HnaoIata();

                case TiposConhecimentoEmbarque.Outros:
                    return new Outros();

            }

            // Reached for any code with no case, for example 5, 15, 0 or 100, since the constant
            // list skips those values.
            return null;
        }
    }
}
