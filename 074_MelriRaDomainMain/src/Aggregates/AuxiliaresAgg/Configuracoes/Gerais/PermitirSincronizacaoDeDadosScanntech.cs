/*
 * Boolean setting enabling data synchronisation, with a Valido property that simply mirrors the
 * stored flag.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class PermitirSincronizacaoDeDadosScanntech : Boleano
    {
        public PermitirSincronizacaoDeDadosScanntech(bool valor)
            : base(valor, "Permitir a sincronicação de dados")
        {
        }

        /// <summary>
        /// True means enabled, so false reads as not valid.
        /// </summary>
        public virtual bool Valido => Valor;

        public PermitirSincronizacaoDeDadosScanntech()
        {
        }
    }
}
