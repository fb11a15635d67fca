/*
 * Defines a Boolean setting for using the supplier's internal code when a product is registered;
 * the valued constructor forwards the flag and that label to Boleano.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UsarCodigoFornecedorImportarXml : Boleano
    {
        public UsarCodigoFornecedorImportarXml(Boolean valor)
            : base(valor, "Usar código interno do fornecedor ao cadastrar um produto")
        {
        }

        /// <summary>
        /// The parameterless constructor enables the setting, while the factory default stays
        /// false.
        /// </summary>
        public UsarCodigoFornecedorImportarXml()
        {
            Valor = true;
            ValorPadraoDeFabrica = false;
        }
    }
}
