/*
 * Defines a Boolean setting for copying the cost price into the sale price when a product is
 * registered; the valued constructor passes the flag and label to Boleano.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UsarPrecoCustoComoPrecoVendaImportacaoXml : Boleano
    {
        public UsarPrecoCustoComoPrecoVendaImportacaoXml(Boolean valor)
            : base(valor, "Usar preço de custo no preço de venda ao cadastrar um produto")
        {
        }

        /// <summary>
        /// The parameterless constructor enables the setting, while the recorded factory default is
        /// false.
        /// </summary>
        public UsarPrecoCustoComoPrecoVendaImportacaoXml()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
